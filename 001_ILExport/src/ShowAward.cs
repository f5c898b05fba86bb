/*
 * Shows a reward popup that lays out icons, plays a grow-and-settle animation, then flies the
 * icons into a bag and destroys itself. Every static Show overload calls Create, which bumps the
 * static counter, destroys the previous popup and instantiates a fresh prefab, then feeds data in
 * through Awards, Props, SetBaseSource or SetIcons. SetIcons is where all data ends up: props with
 * Sid at or above 65000 go to sourceIcon, and the rest fill rows of three. Start runs Open, whose
 * end schedules Close, which leads to Dispose, the callback and a "CloseShowAward" dispatch.
 */
using UnityEngine;
using System.Collections.Generic;
using Core;
using System.Linq;
using DG.Tweening;
using UnityEngine.UI;
public class ShowAward : TimerComponent
{
    [SerializeField]
    ShowAwardSourceIcon sourceIcon = null;
    [SerializeField]//分割条
    GameObject lineObj = null;
    [SerializeField]//背景
    CanvasGroup bg = null;
    [SerializeField]
    CanvasGroup group = null;
    [SerializeField]
    CanvasGroup bag = null;
    [SerializeField]//声音
    string SoundUrl = "Audio/Award/ReciveAward.wav"; 

    AwardData[] _awards;
    Prop[] _props;
    /// <summary>
    /// Holds only the grid icons built in SetIcons, not the sourceIcon copies, so Close animates
    /// only the grid. It stays null until SetIcons runs.
    /// </summary>
    List<ActivityAwardIcon> items = null;

    public AwardData[] Awards
    {
        get { return _awards; }
        // Private, so only the Show overloads set it; each assignment rebuilds the icons through
        // UpdateAward.
        private set
        {
            _awards = value;
            UpdateAward();
        }
    }
    public Prop[] Props
    {
        get { return _props; }
        // Each assignment merges duplicate Sids and builds the icons through UpdateProp.
        set
        {
            _props = value;
            UpdateProp();
        }
    }

    void SetIcons<T>(List<T> awardDatas) where T:IDataDisplayIcon
    {
        items = new List<ActivityAwardIcon>();
        List<IDataDisplayIcon> ss = new List<IDataDisplayIcon>();
        // Walks backwards so that RemoveAt does not shift entries that have not been visited yet.
        for (int i = awardDatas.Count-1; i >=0; i--)
        {
            if (awardDatas[i] is Prop)
            {
                if ((awardDatas[i] as Prop).Sid >= 65000)
                {
                    ss.Add(awardDatas[i]);
                    // Removes the entry from the list that was passed in, so a list given to
                    // Show<T> loses these entries for the caller too.
                    awardDatas.RemoveAt(i);
                }
            }
        }

        if (ss.Count > 0 )
        {
            foreach (var item in ss)
            {
                // Sid 65000 is dropped here; it has already left the grid list, so it gets no icon
                // at all.
                if(item is Prop&& (item as Prop).Sid == 65000)
                {
                   
                }
                else
                sourceIcon.InsIcon(group.transform, item);
            }
        }

        // Builds at most four rows of three, so only the first 12 grid entries are shown. For 7
        // entries: row 0 takes 0 to 2, row 1 takes 3 to 5, row 2 takes 6 alone, then 7 < 9 ends
        // the loop.
        for (int b = 0; b < 4; b++)
        {
            int baseIndex = b * 3;
            // Stops before making an empty row; for example, 6 entries reach b = 2 with baseIndex
            // 6.
            if (awardDatas.Count <= baseIndex)
            {
                break;
            }

            Transform line = GameObject.Instantiate(lineObj).transform;
            line.gameObject.SetActive(true);
            line.SetParent(group.transform, false);
            // The number of entries left for this row, capped at 3.
            int count = awardDatas.Count > baseIndex + 3 ? 3 : awardDatas.Count - baseIndex;

            for (int i = baseIndex; i < baseIndex + count; i++)
            {
                var item = ActivityAwardIcon.Create(line, awardDatas[i], 1f, false);
                items.Add(item);
            }

            if (awardDatas.Count < baseIndex + 3)
            {
                break;
            }
        }
    }

    void UpdateAward()
    {
        // With nothing to show, items stays null and Close goes straight to Dispose.
        if (Awards == null || Awards.Length < 1)
        {
            return;
        }
        AwardData award = Awards[0];
        // Combines all the awards with AwardData's + operator before listing them.
        for (int i = 1; i < Awards.Length; i++)
        {
            award += Awards[i];
        }
        var datas = award.GetAllAward();
        SetIcons(datas);
    }
    void UpdateProp()
    {
        if (Props == null || Props.Length < 1) return;
        // Merges by Sid into the first Prop seen and changes its Count in place. Sid 5 with counts
        // 2 and 3 becomes one entry of 5, and the caller's first object now holds 5.
        Dictionary<ushort, Prop> dic = new Dictionary<ushort, Prop>();
        foreach (var prop in Props)
        {
            if (dic.ContainsKey(prop.Sid))
                dic[prop.Sid].Count += prop.Count;
            else
                dic.Add(prop.Sid, prop);
        }
        SetIcons(dic.Values.ToList());
    }

    /// <summary>
    /// Builds props only for amounts above zero. They all get Sid 65000 to 65003, so SetIcons sends
    /// them to sourceIcon and leaves the grid and items empty, and the popup closes without the bag
    /// animation.
    /// </summary>
    void SetBaseSource(int gold, int wood, int iron, int silver)
    {
        var datas = new List<IDataDisplayIcon>();
        if (gold > 0)
        {
            var prop = BaseConfig<Prop, PropFactory>.CreateEntity(65000);
            prop.Count = gold;
            datas.Add(prop);
        }
        if (wood > 0)
        {
            var prop = BaseConfig<Prop, PropFactory>.CreateEntity(65001);
            prop.Count = wood;
            datas.Add(prop);
        }
        if (iron > 0)
        {
            var prop = BaseConfig<Prop, PropFactory>.CreateEntity(65002);
            prop.Count = iron;
            datas.Add(prop);
        }
        if (silver > 0)
        {
            var prop = BaseConfig<Prop, PropFactory>.CreateEntity(65003);
            prop.Count = silver;
            datas.Add(prop);
        }
        SetIcons(datas);
    }

    void Start()
    {
        Open();
        // The sound plays only when the path is non-empty and the music-effect setting is on.
        if (!string.IsNullOrEmpty(this.SoundUrl))
        {
            if (Player.Instance.SetMgr.IsOpenMusicEff())
            {
                AudioManager.Instance.PlaySound(this.SoundUrl);
            }
        }
    }
    protected void Open()//展示礼包动画为大->小->消失
    {
        // Starts at half size and transparent, grows to 1.5 in 0.2 s, then settles at 1 in 0.1 s;
        // the fade-in runs alongside over 0.18 s.
        group.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        group.DOFade(0, 0.18f).From();
        Sequence seq = DOTween.Sequence();
        seq.Append(group.transform.DOScale(new Vector3(1.5f, 1.5f, 1), 0.2f));
        seq.Append(group.transform.DOScale(new Vector3(1f, 1f, 1), 0.1f)).OnComplete(() =>
        {
            // Close is handed to the inherited DelayTime with 1 as its first argument.
            DelayTime(1, (float f) =>
            {
                Close();
            },true);
        }).SetTarget(group);
    }

    /// <summary>
    /// Set in OnDestroy so that a delayed Close arriving after destruction does nothing.
    /// </summary>
    bool isDestroy = false;
    CallBack0 call = null;
    void Close()
    {
        if (isDestroy)
            return;

        if (items != null && items.Count > 0)
        {
            // The bag fades in while the background fades out; each grid icon then shrinks to zero
            // and moves into the bag over 0.3 s.
            bag.DOFade(1f, 0.3f);
            bg.DOFade(0f, 0.15f);
            Tweener t = null;
            foreach (var item in items)
            {
                Vector3 pos = item.transform.position;
                if (item.Award is Prop)
                {
                    var prop = item.Award as Prop;
                    if (prop.Sid == 65001 && prop.Sid == 65002 && prop.Sid == 65003)
                    {
                        switch (prop.Sid)
                        {
                            case 65001:
                                TipsTools.ShowSourceChange(1, prop.Count);
                                break;
                            case 65002:
                                TipsTools.ShowSourceChange(2, prop.Count);
                                break;
                            case 65003:
                                TipsTools.ShowSourceChange(3, prop.Count);
                                break;
                        }
                        Destroy(item.gameObject);
                        continue;
                    }
                }
                // Reparents without keeping world position, then restores pos, so the move starts
                // from where the icon sat on screen.
                item.transform.SetParent(bag.transform, false);
                item.transform.position = pos;
                item.transform.DOScale(Vector3.zero, 0.3f);
                // t ends up as the last icon's tween. All the tweens share 0.3 s, so its end
                // triggers Dispose once for the whole batch.
                t = item.transform.DOLocalMove(Vector3.one, 0.3f);
            }
            t.OnComplete(Dispose);
        }
        else
        {
            Dispose();
        }
    }
    /// <summary>
    /// 销毁本体
    /// </summary>
    void Dispose()
    {
        transform.SetParent(null);
        call?.Invoke();
        // Sends the static counter's current value, which is this popup's id unless a newer Create
        // has run.
        int index = _showId;
        CMDCenter.DispatchAsynCmd("CloseShowAward", 0, index);
        Destroy(gameObject);
    }

    protected override void OnDestroy()
    {
        isDestroy = true;
        base.OnDestroy();
    }

    /// <summary>
    /// Incremented by each Create and returned by every Show as the popup id.
    /// </summary>
    static int _showId = 0;//静态ID(展示礼包的计数器)
    /// <summary>
    /// The last popup created. Create destroys it first, so a new Show replaces any popup still on
    /// screen. A destroyed object compares equal to null in Unity, so a popup that has already
    /// closed is skipped.
    /// </summary>
    static GameObject insObj = null;
    /// <summary>
    /// 显示奖励
    /// </summary>
    public static int Show(AwardData[] awards, CallBack0 call = null)
    {
        var show = Create();
        show.Awards = awards;
        show.call = call;
        return _showId;
    }
    /// <summary>
    /// 显示IDataDisplayIcon集
    /// </summary>
    public static int Show<T>(List<T> datas, CallBack0 call = null) where T : IDataDisplayIcon
    {
        var show = Create();
        show.SetIcons(datas);
        show.call = call;
        return _showId;
    }
    /// <summary>
    /// 显示道具
    /// </summary>
    public static int Show(Prop[] props, CallBack0 call = null)
    {
        var show = Create();
        show.Props = props;
        show.call = call;
        return _showId;
    }
    public static int Show(IDataDisplayIcon award, CallBack0 call = null)
    {
        var show = Create();
        show.SetIcons(new List<IDataDisplayIcon>() { award });
        show.call = call;
        return _showId;
    }

    /// <summary>
    /// 显示资源,gold wood iron silver
    /// </summary>
    public static int Show(int gold, int wood, int iron, int silver, CallBack0 call = null)
    {
        var show = Create();
        show.SetBaseSource(gold, wood, iron, silver);
        show.call = call;
        return _showId;
    }

    /// <summary>
    ///显示奖励
    /// </summary>
    /// <param name="award"></param>
    /// <returns></returns>
    public static int Show(AwardData award, CallBack0 call = null)
    {
        var show = Create();
        show.Awards = new AwardData[] { award };
        show.call = call;
        return _showId;
    }
    /// <summary>
    /// 显示道具
    /// </summary>
    /// <param name="prop"></param>
    /// <returns></returns>
    public static int Show(Prop prop, CallBack0 call = null)
    {
        var show = Create();
        show.Props = new Prop[] { prop };
        show.call = call;
        return _showId;
    }

    private static ShowAward Create()
    {
        
        // int.MaxValue + 1 wraps to int.MinValue in unchecked arithmetic, and the next check turns
        // that into 0.
        _showId++;
        if (_showId < 0)
        {
            _showId = 0;
        }
        if (insObj != null)
        {
            UnityEngine.Object.Destroy(insObj);
        }
        insObj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Common/Award/ShowAward.prefab",UIManager.Instance.CustomRoot,false);
        return insObj.GetComponent<ShowAward>();
    }
}
