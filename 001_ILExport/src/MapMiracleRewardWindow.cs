/*
 * Shows one miracle map point. Its config entity, keyed by the point's TargetId, supplies the
 * name, icon, buff and three reward lists; the point itself supplies position, occupying legion
 * and next open time. The state line and countdown depend on whether MapMiracleManager lists this
 * miracle: if it does, the countdown runs to its EndTime, otherwise to the point's NextTime. Each
 * ServerTime command refreshes the countdown, and when an active countdown runs out the window
 * sends a state request. A Map_GetMiracleInfo command switches the window back to the idle
 * countdown and re-renders it, while the help buttons open tip panels that the touch mask hides
 * together.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;
using System.Collections.Generic;
/// <summary>
/// 大神迹奖励窗口
/// </summary>
public class MapMiracleRewardWindow : UIWindow
{
    MapMiracle mapMiracle;

    MapDataSpecial data;

    [SerializeField]
    protected AwardIcon Icon = null;
    [SerializeField]
    protected Text Pos = null;
    [SerializeField]
    protected Text Name = null;
    [SerializeField]
    protected Text State = null;
    [SerializeField]
    protected Text Time = null;
    [SerializeField]
    protected Text OccupiedLegion = null;
    [Header("荣誉奖励道具层")]
    [SerializeField]
    protected Component honorRewardGroup = null;

    [Header("滑动层")]
    [SerializeField]
    protected ScrollRect RewardGroup = null;

    [Header("普通奖励层")]
    [SerializeField]
    protected Component ordinaryRewardGroup = null;

    [Header("军团奖励层")]
    [SerializeField]
    protected Component legionRewardGroup = null;

    [SerializeField]
    protected Image HonerRewardCueBg = null;
    [SerializeField]
    protected Image RewardCueBg = null;
    [SerializeField]
    protected Image mapMiracleCue = null;
    [SerializeField]
    protected Image miracleIcon = null;
    [SerializeField]
    protected Image LegionRewardCue = null;
    [SerializeField]
    protected Text[] cueTxt = null;
    [SerializeField]
    protected Text CueInfo = null;
    [SerializeField]
    protected UIImage buffICon = null;
    /// <summary>
    /// End time of the active period, copied from the manager's matching entry; it is only read
    /// while IsState is true.
    /// </summary>
    int EndTime = 0;
    /// <summary>
    /// True while this miracle is found in the manager's list; it selects which countdown
    /// UpdateTime shows.
    /// </summary>
    bool IsState = false;
    protected override void Awake()
    {
        base.Awake();
        this.RegistCmd(CMDDef.ServerTime);
        this.RegistCmd(CMDDef.Map_GetMiracleInfo);
        backButton.onClick.AddListener(Close);
    }
    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);
        data = args[0] as MapDataSpecial;

        // The config lookup uses TargetId narrowed to ushort. The three reward lists are built
        // once here, before UpdateInfos fills in the text.
        mapMiracle = BaseConfig<MapMiracle, MapMiracleFactory>.CreateEntity((ushort)data.TargetId);
        ShowHonorReward(mapMiracle.honorReward);
        ShowLegionReward(mapMiracle.legionReward);
        ShowReward(mapMiracle.reward);
        UpdateInfos();
    }
    /// <summary>
    /// 基础加成
    /// </summary>
    public void OnClickBaseGain()
    {
        // Anchors the buff tip at the window's screen position, with a 60-unit offset scaled by
        // the window's x scale.
        TipsDescCoontrol.Show(mapMiracle.m_miracleLegionBuff.Des, mapMiracle.m_miracleLegionBuff.Name, UIManager.Instance.UICamera.WorldToScreenPoint(this.transform.position), 0, (int)(60 * transform.localScale.x), TextAnchor.UpperCenter);
    }
    /// <summary>
    /// 更新信息
    /// </summary>
    void UpdateInfos()
    {
        CueInfo.text= Language.Trans("##10668");
        // Makes the cue text clickable, so that it opens the rank window through OnClickCue.
        TextLineUtils.CreateLine(CueInfo, OnClickCue);
        miracleIcon.sprite=SpriteAtlasCache.Instance.GetSprite(mapMiracle.icon, "SpecialNpc");
        Pos.text = Language.Trans("##10130",data.X,data.Y);
        Name.text = mapMiracle.name;

        // A LegionId of 0 means no legion holds the point; otherwise the holder's nickname is
        // shown.
        if (data.LegionId == 0)
        {
            OccupiedLegion.text = Language.Trans("##10610");
        }
        else
        {
            OccupiedLegion.text= Language.Trans("##10619", data.LegionNick);
        }
        List<MpaMiracleData> lists = MapMiracleManager.Instance.GetMiracleInfo();
        if (lists.Count != 0)
        {
            // Entries that do not match write the idle text, but a later match overwrites it and
            // stops the loop. The result is active if any entry matches and idle otherwise. For
            // example, with EndTime 5000 and ServerUTC 4400, the label gets 600 formatted by
            // Number2Time_Ex. IsState is only set true here; the Map_GetMiracleInfo handler clears
            // it before calling.
            foreach(MpaMiracleData mpa in lists)
            {
                if (mpa.SID == data.TargetId)
                {
                    this.State.text = Language.Trans("##10629");
                    EndTime = mpa.EndTime;
                    Time.text = Number2StringUtils.Number2Time_Ex(EndTime - ServerDateSync.Instance.ServerUTC);
                    IsState = true;
                    break ;
                }
                this.State.text = Language.Trans("##10585");
                Time.text = Number2StringUtils.Number2Time_Ex(data.NextTime - ServerDateSync.Instance.ServerUTC);
            }          
        }else
        {
            this.State.text = Language.Trans("##10585");
            Time.text = Number2StringUtils.Number2Time_Ex(data.NextTime - ServerDateSync.Instance.ServerUTC);
        }    
    }

    /// <summary>
    /// 军团
    /// </summary>
    /// <param name="data"></param>
    void ShowLegionReward(AwardData data)
    {
        // Legion rewards are appended to their group without clearing it first, and they use type
        // 0, the same honor-style cell as the honor list.
        buffICon.sprite = mapMiracle.GetBuffIcon();
        List<IDataDisplayIcon> allAward = data.GetAllAward();
        for (int i = 0; i < allAward.Count; i++)
        {
            MapMiracleRewardItem info = MapMiracleRewardItem.Create(allAward[i],0);
            info.transform.SetParent(legionRewardGroup.transform, false);
        }
    }
    /// <summary>
    /// 荣誉
    /// </summary>
    /// <param name="data"></param>
    void ShowHonorReward(AwardData data)
    {
        // The group is emptied first, and honor cells use type 0 (see MapMiracleRewardItem).
        UIUtils.ClearAll(honorRewardGroup, 0);
        List<IDataDisplayIcon> allAward = data.GetAllAward();
        foreach (IDataDisplayIcon award in allAward)
        {
            MapMiracleRewardItem info = MapMiracleRewardItem.Create(award, 0);
            info.transform.SetParent(honorRewardGroup.transform, false);

        }
    }
    /// <summary>
    /// 普通
    /// </summary>
    /// <param name="data"></param>
    void ShowReward(AwardData data)
    {
        // The group is emptied first, and ordinary cells use type 1, which shows the cell's Reward
        // object.
        UIUtils.ClearAll(ordinaryRewardGroup, 0);
        List<IDataDisplayIcon> allAward = data.GetAllAward();
        foreach (IDataDisplayIcon award in allAward)
        {
            MapMiracleRewardItem info = MapMiracleRewardItem.Create(award, 1);
            info.transform.SetParent(ordinaryRewardGroup.transform, false);
        }
    }
    /// <summary>
    /// 军团战利品叹号
    /// </summary>
    public void OnClickLegionReaward()
    {
        LegionRewardCue.gameObject.transform.Find("Text").GetComponent<Text>().text = Language.Trans("##10624", mapMiracle.name);
        // Each tip is shown by activating the parent of its background image, which is the same
        // object OnClickTouchMask hides.
        LegionRewardCue.transform.parent.transform.gameObject.SetActive(true);         
    }
    /// <summary>
    /// 前往神迹排名
    /// </summary>
    public void OnClickCue()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.MapMiracleRankWindow, null, data.TargetId);
    }
    /// <summary>
    /// 荣耀奖励叹号
    /// </summary>
    public void OnClickHonorRewardCue()
    {
        HonerRewardCueBg.gameObject.transform.Find("Text").GetComponent<Text>().text = Language.Trans("##410574", mapMiracle.name);
        HonerRewardCueBg.transform.parent.transform.gameObject.SetActive(true);
    }
    /// <summary>
    /// 常规奖励叹号
    /// </summary>
    public void OnClickRewardCue()
    {
        RewardCueBg.gameObject.transform.Find("Text").GetComponent<Text>().text = Language.Trans("##410576", mapMiracle.name);
        RewardCueBg.transform.parent.transform.gameObject.SetActive(true);
    }
    /// <summary>
    /// 神迹介绍
    /// </summary>
    public void OnClickMiracle()
    {
        mapMiracleCue.gameObject.transform.Find("Text").GetComponent<Text>().text = mapMiracle.desc;
        mapMiracleCue.transform.parent.transform.gameObject.SetActive(true);
    }
    /// <summary>
    /// 倒计时
    /// </summary>
    public void UpdateTime()
    {   
        // Runs on each ServerTime command. Once the active period's remaining time reaches 0 or
        // less, the label is blanked and a state request is sent. This repeats on every later tick
        // until the Map_GetMiracleInfo handler clears IsState.
        if(IsState)
        {
            if(EndTime - ServerDateSync.Instance.ServerUTC > 0)
            {
                Time.text = Number2StringUtils.Number2Time_Ex(EndTime - ServerDateSync.Instance.ServerUTC);
            }else
            {
                new NetMapGetMiracleState().Exec();
                Time.text = "";
            }     
        }else
        {
            Time.text= Number2StringUtils.Number2Time_Ex(data.NextTime - ServerDateSync.Instance.ServerUTC);
        }
    }
    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        switch (cmd)
        {
            case CMDDef.ServerTime:
                UpdateTime();
                break;
            case CMDDef.Map_GetMiracleInfo:
                IsState = false;
                // Moves the next opening 86400 ahead of now, which is a day if ServerUTC counts
                // seconds. UpdateInfos then rescans the list and sets IsState again if the miracle
                // is still listed.
                data.SetNextTime(ServerDateSync.Instance.ServerUTC + 86400);
                UpdateInfos();
                break;
        }    
    }
    /// <summary>
    /// 触碰遮罩
    /// </summary>
    public void OnClickTouchMask()
    {
        // Hides all four tip panels at once, whichever one was opened.
        mapMiracleCue.transform.parent.transform.gameObject.SetActive(false);
        RewardCueBg.transform.parent.transform.gameObject.SetActive(false);
        HonerRewardCueBg.transform.parent.transform.gameObject.SetActive(false);
        LegionRewardCue.transform.parent.transform.gameObject.SetActive(false);
    }
}
