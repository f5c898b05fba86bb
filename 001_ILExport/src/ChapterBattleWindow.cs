/*
 * Chapter map window showing one chapter's battle map, its action count, a reward box and
 * ordinary/elite difficulty toggles. SetInitParams takes a chapter sid and assigns Data, whose
 * setter refreshes the action text and rebuilds the map; Start reads Data, so it needs Data set by
 * then. The window listens for ChapterUpdate and reacts by change type: a difficulty change
 * rebuilds or updates the map, an action change refreshes the text, and an award for this chapter
 * hides the unclaimed markers. A static Instance points at the window from Awake until OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// 副本地图窗口
/// </summary>
public class ChapterBattleWindow : UIWindow
{
    /// <summary>
    /// 底图节点,用于存放station
    /// </summary>
    [SerializeField]
    protected Transform m_MapPicContent = null;
    [SerializeField]
    protected Core.UIButton m_StrengthButton;
    [SerializeField]
    protected Core.UIText m_StrengthTxt;
    [SerializeField]
    protected Core.UIButton m_BoxBtn;
    [SerializeField]
    protected GameObject m_tipBtn = null;
    [SerializeField]
    protected Core.UIToggle m_ordinarySelectd = null;
    [SerializeField]
    protected Core.UIToggle m_eliteSelectd = null;
    [SerializeField]
    protected GameObject m_recivedTip = null;
    ChapterMapData m_data;
    /// <summary>
    /// Every assignment clears and rebuilds the whole map, not just the data reference.
    /// </summary>
    public ChapterMapData Data
    {
        set
        {
            m_data = value;
            SetStrength();
            UpdateBattleMap();
        }
        get { return m_data; }
    }

    public static ChapterBattleWindow Instance
    {
        get;
        private set;
    }
    protected override void Awake()
    {
        base.Awake();

        Instance = this;

        // Listeners are added once in Awake; the guide may later add a second listener to the back
        // button.
        backButton.onClick.AddListener(Close);
        m_StrengthButton.onClick.AddListener(Onclick_Strength);
        m_BoxBtn.onClick.AddListener(Onclick_Box);

        Core.ExtensionICmdReceiver.RegistCmd(this, "ChapterUpdate");
    }

    protected override void Start()
    {
        base.Start();
        //任务数据未领取的情况下显示小红点
        if (Data.Pass && !Data.IsRecived)
        {
            // The red point shows only when the chapter is passed and its box is not yet claimed.
            RedPointEx.Get(m_BoxBtn.gameObject, new Vector3(1, 1), new Vector3(1, 1)).EnablePoint = true;
        }

        // While the battle-award guide is unfinished, input is masked for 0.5 s, then a guide
        // trigger is attached to the back button; pressing back both closes the window and
        // advances the guide.
        if (!GuideTriggerControl.Instance.IsCompleteGuide(GuideEnum.STEP_AWARD_BATTLE))
        {
            UIManager.Instance.ShowMask();
            DelayTime(0.5f, (t) =>
            {
                UIManager.Instance.HideMask();
                //副本地图返回按钮设置
                GuideTrigger baGuideTri = GuideTrigger.Attach(backButton.gameObject);
                baGuideTri.GuideID = GuideEnum.STEP_AWARD_BATTLE;
                baGuideTri.VOffset = new Vector2(0, 10);
                backButton.onClick.AddListener(baGuideTri.Continue);
            });
        }
    }

    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);
        //解析参数
        if (args.Length > 0)
        {
            // args[0] must be a boxed ushort, since unboxing any other type throws
            // InvalidCastException.
            ushort chapterSid = (ushort)args[0];
            Data = Player.Instance.ChapterBattleMgr.GetChapterMapBySid(chapterSid);
        }
    }

    BattleMapPic map = null;

    private void UpdateBattleMap()
    {
        //销毁节点下所有节点
        UIUtils.ClearAll(m_MapPicContent);

        //设置模式按钮状态
        SetButtonState();

        // The map is kept so later difficulty changes can call UpdateMap instead of rebuilding it.
        map = BattleMapPic.Create(m_MapPicContent, Data);
    }
    /// <summary>
    /// 设置模式按钮状态
    /// </summary>
    private void SetButtonState()
    {
        //优先设置当前模式，否则会响应onValueChanged事件
        SetDiff(Player.Instance.ChapterBattleMgr.Difficulty);

        // Difficulty 2 is elite, matching OnSelectOrdinary; elite opens only when this state is
        // true, and otherwise the tip button explains why.
        bool passReset = m_data.GetStateByDifficulty(2);

        //精英开关设置
        m_eliteSelectd.interactable = passReset;
        m_eliteSelectd.GetComponent<Core.UIImage>().SetGray(!passReset);

        m_tipBtn.SetActive(!passReset);

        m_recivedTip.SetActive(Data.Pass && !Data.IsRecived);
    }

    /// <summary>
    /// 设置体力和速战次数
    /// </summary>
    private void SetStrength()
    {
        ChapterBattleManager chapterMgr = Player.Instance.ChapterBattleMgr;
        m_StrengthTxt.text = Core.Language.Trans("##14279", chapterMgr.ActionCount, chapterMgr.MaxActionCount);
    }

    /// <summary>
    /// 点击体力按钮
    /// </summary>
    private void Onclick_Strength()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.ChapterActionRecoveryWindow);
    }

    /// <summary>
    /// 点击宝箱按钮
    /// </summary>
    private void Onclick_Box()
    {
        //显示宝箱界面
        UIManager.Instance.ShowWindow(WINDOW_DEF.ChapterRewardDetailWindow, m_data);
    }

    public void OnClickTip()
    {
        TipsCoontrol.Show(Core.Language.Trans("##8805"), 24);
    }

    private void OnSelectOrdinary(bool selected)
    {
        // Only the ordinary toggle has a listener: it writes 1 when on and 2 when off.
        Player.Instance.ChapterBattleMgr.Difficulty = selected ? 1 : 2;
    }

    //---------------------------------------------------------
    //收到消息
    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        switch (cmd)
        {
            case "ChapterUpdate":
                if (args.Length > 0)
                {
                    // args[0] must be a ChangeType; MapAward additionally needs args[1] as a boxed
                    // ushort chapter sid.
                    switch ((ChapterBattleManager.ChangeType)args[0])
                    {
                        case ChapterBattleManager.ChangeType.Difficulty:
                            if (map == null)
                            {
                                UpdateBattleMap();
                            }//否则需要更新数据
                            else
                            {
                                map.UpdateMap();
                            }
                            break;
                        case ChapterBattleManager.ChangeType.ActionChange:
                            SetStrength();
                            break;
                        case ChapterBattleManager.ChangeType.MapAward:
                            //收到指定章节的领取宝箱消息
                            if ((ushort)args[1] == Data.Sid)
                            {
                                m_recivedTip.SetActive(false);
                                RedPointEx.Get(m_BoxBtn.gameObject).EnablePoint = false;
                            }
                            break;
                    }
                }
                break;
        }
    }

    private void SetDiff(int diff)
    {
        //清空监听，不响应改变事件
        m_ordinarySelectd.onValueChanged.RemoveAllListeners();

        // 1 turns ordinary on; any other value turns elite on.
        if (diff == 1)
        {
            m_ordinarySelectd.isOn = true;
        }
        else
        {
            m_eliteSelectd.isOn = true;
        }

        m_ordinarySelectd.onValueChanged.AddListener(OnSelectOrdinary);
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();

        // Cleared so Instance never points at a destroyed window.
        Instance = null;
    }
}
