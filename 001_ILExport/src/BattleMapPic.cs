/*
 * Builds one chapter's battle route for the current difficulty. UpdateMap scales each battle's
 * stored position from a 720 by 1250 design space into the area, links revealed nodes with lines,
 * and puts the hero marker and effect on the Open battle. When the manager has a pending battle
 * result, Start places the marker on that battle, shows the award after a victory and resets the
 * manager. Closing that award triggers NextBattle, which either moves the marker within the
 * chapter or loads the next chapter's map into the battle window. On "ChapterMoveOver" the next
 * battle's info window opens.
 */
using UnityEngine;
using System.Collections.Generic;
using Core;
using UnityEngine.UI;

public class BattleMapPic : CmdComponent
{
    [SerializeField] protected UIText m_title = null;
    [SerializeField] protected UIImage m_Background;
    [SerializeField] protected RectTransform m_Area;    //遮罩
    [SerializeField] protected RectTransform m_lineArea;    //线条

    //area的高、宽
    private float m_AreaHight = 0f;
    private float m_AreaWidth = 0f;

    //由于策划在制作场景的时候，高度和宽度设的不合理
    private const float HIGHT = 1250f;
    /// <summary>
    /// These are the design-space dimensions. For example, in a 1440 wide and 2500 high area both
    /// scales are 2, so a stored position of 360, 625 is placed at 720, 1250.
    /// </summary>
    private const float WIDTH = 720f;

    //缩放系数
    private float m_AreaHightScale = 1f;
    private float m_AreaWidthScale = 1f;

    private const string ordinarySprite = "chapter_battle_map_01";
    private const string eliteSprite = "chapter_battle_map_02";
    //当前战役
    [SerializeField] protected CurrentBattleHero currentBattle;
    [SerializeField] protected RectTransform currentEffect;
    /// <summary>
    /// -1 means no award is outstanding. Only a "CloseShowAward" carrying this exact id advances to
    /// the next battle.
    /// </summary>
    private int awardId = -1;
    //当前已完成战斗
    private ChapterBattleData current = null;
    //未完成下一场战斗
    private ChapterBattleData next = null;

    /// <summary>
    /// This must be set before Start runs, as Create does; otherwise Start builds no map.
    /// </summary>
    private ChapterMapData m_data;
    public ChapterMapData Data
    {
        set
        {
            m_data = value;
        }
        get
        {
            return m_data;
        }
    }
    /// <summary>战斗对象 </summary>
    private Dictionary<ushort,BattleMapItem> items = null;
    /// <summary> 战斗路线 </summary>
    private Dictionary<ushort, ChapterBattleLine> lines = null;

    void Start()
    {
        this.RegistCmd("CloseShowAward");
        this.RegistCmd("ChapterMoveOver");
        // Sizes are read only here, so a call to UpdateMap before Start places nodes with both
        // scales still at 1.
        m_AreaHight = m_Area.rect.height;
        m_AreaWidth = m_Area.rect.width;

        m_AreaHightScale = m_AreaHight / HIGHT;
        m_AreaWidthScale = m_AreaWidth / WIDTH;
        if (Data != null)
        {
            UpdateMap();
            ChapterBattleManager mgr = Player.Instance.ChapterBattleMgr;
            if (mgr.AwardIsNoOpen)
            {
                // current and next are copied before ResetCurrent, so NextBattle later works from
                // these copies. items must already contain the pending battle's Sid.
                ushort sid = mgr.CurrentBattle.Sid;
                current = mgr.CurrentBattle;
                next = mgr.NextBattle;
                if (next != null)
                {
                    currentBattle.SetPosition(items[sid]);
                }
                if (mgr.Victory)
                {
                    // Only a victory shows an award; without one, NextBattle is never triggered
                    // from here.
                    awardId = ShowAward.Show(mgr.CurrentAward);
                }
                mgr.ResetCurrent();
            }
        }
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        if(cmd == "CloseShowAward")
        {
            // args[0] must be a boxed int for this cast.
            if(awardId == (int)args[0])
            {
                awardId = -1;
                NextBattle();
            }
        }
        else if (cmd == "ChapterMoveOver")
        {
            // This follows the same dialogue-then-window rule as a node click, applied to the next
            // battle.
            if (next.State == ChapterBattleData.OpenState.Open && !string.IsNullOrEmpty(next.Dialogue))
            {
                DialogueUI.StartDialogue(next.Dialogue, () => UIManager.Instance.ShowWindow(WINDOW_DEF.ChapterInfoWindow, next));
            }
            else
            {
                UIManager.Instance.ShowWindow(WINDOW_DEF.ChapterInfoWindow, next);
            }
        }
    }
    /// <summary> 更新地图 </summary>
    public void UpdateMap()
    {
        // Difficulty 1 selects the ordinary background; any other value selects the elite one.
        m_Background.sprite = ResourceManager.Instance.GetAsset<Sprite>(Player.Instance.ChapterBattleMgr.Difficulty == 1 ? ordinarySprite : eliteSprite);
        m_title.text = Data.Name;

        var list = Data.GetBattlesByDifficulty(Player.Instance.ChapterBattleMgr.Difficulty);
        // Both dictionaries are recreated and both areas are cleared, so each call rebuilds the
        // map. Two battles with the same Sid would make Add throw.
        items = new Dictionary<ushort, BattleMapItem>();
        lines = new Dictionary<ushort, ChapterBattleLine>();
        BattleMapItem item = null;
        BattleMapItem last = null;

        currentBattle.Show = false;

        UIUtils.ClearAll(m_lineArea);
        //清楚所有
        UIUtils.ClearAll(m_Area);
        currentBattle.Show = false;
        // The marker and effect stay hidden unless some battle is Open; if several are Open, the
        // last one in the list keeps them.
        currentEffect.gameObject.SetActive(false);
        foreach (var cell in list)
        {
            Vector2 pos = new Vector2(cell.Position[0] * m_AreaWidthScale, cell.Position[1] * m_AreaHightScale);
            item = BattleMapItem.Create(m_Area, pos, cell);
            if (cell.State == ChapterBattleData.OpenState.Open)
            {
                currentBattle.Show = true;
                currentBattle.SetPosition(item);
                currentEffect.gameObject.SetActive(true);
                currentEffect.anchoredPosition = (item.transform as RectTransform).anchoredPosition;
            }
            items.Add(cell.Sid, item);
            // 连线
            if (items.Count > 1 && cell.State != ChapterBattleData.OpenState.Default)
            {
                // Each line is keyed by the previous battle's Sid and drawn from that node to this
                // one. It is drawn only when this node is not Default: with A Finish, B Open and C
                // Default, only A to B is drawn. items.Count above 1 guarantees last is set.
                lines.Add(last.Data.Sid, ChapterBattleLine.Create(m_lineArea, last, item));
            }
            last = item;
        }
    }

    /// <summary> 战斗移动 </summary>
    public void NextBattle()
    {
        if (next != null)
        {
            // Within one chapter the marker moves over 2 seconds. Otherwise the window swaps to
            // the next chapter's map, and when that map has a dialogue the window is hidden while
            // it plays and shown again before the swap.
            if (current.Chapter == next.Chapter)
            {
                currentBattle.Move(items[current.Sid], items[next.Sid], 2f);
            }
            else
            {
                ChapterMapData chapterMap = Player.Instance.ChapterBattleMgr.GetChapterMapByBattle(next);
                if (string.IsNullOrEmpty(chapterMap.dialogue))
                {
                    ChapterBattleWindow.Instance.Data = chapterMap;
                }
                else
                {
                    ChapterBattleWindow.Instance.gameObject.SetActive(false);
                    DialogueUI.StartDialogue(chapterMap.dialogue, () => 
                    {
                        ChapterBattleWindow.Instance.gameObject.SetActive(true);
                        ChapterBattleWindow.Instance.Data = chapterMap;
                    });
                }
            }
        }
    }

    /// <summary> 创建战斗图片 </summary>
    public static BattleMapPic Create(Transform parentTf,ChapterMapData data)
    {
        // Data is set before Start can run, so the new map is built with the data it was created
        // for.
        GameObject go =ResourceManager.Instance.InstantiateSync<GameObject>(@"UPrefabs/Window/ChapterBattle/ChapterRoute/BattlePicItem.prefab");
        BattleMapPic mpc = go.GetComponent<BattleMapPic>();
        mpc.transform.SetParent(parentTf, false);
        mpc.Data = data;
        return mpc;
    }
}
