/*
 * Chapter selection hall. On Start it scales each chapter's stored position from a 2163 by 1020
 * design space into the scroll content, creates one point item per chapter map, centres the view
 * on the current chapter and syncs the difficulty toggles with the manager. The elite toggle is
 * greyed and disabled, with its tip button shown, until the manager reports elite as open.
 * "ChapterUpdate" commands refresh either the toggles and every point's state or the action count
 * text. SetInitParams goes straight to the battle window for the chapter of a pending battle
 * result.
 */
using UnityEngine;
using System.Collections.Generic;
using Core;

public class ChapterHallWindow : UIWindow
{
    #region UI 绑定
    [SerializeField] protected UIButton m_InfoButton;
    [SerializeField] protected UIButton m_StrengthButton;
    [SerializeField] protected UIText m_StrengthTxt;
    [SerializeField] protected UIScrollRect m_ScrollView;
    //滚动视图Content
    [SerializeField] protected RectTransform m_Area;
    [SerializeField] protected GameObject m_tipBtn = null;//难度提示显示和关闭按钮
    #endregion

    //关卡点列表
    List<ChapterPointItem> m_PointItems = new List<ChapterPointItem>();

    //area的高、宽
    private float m_AreaHight = 0f;
    private float m_AreaWidth = 0f;
    //缩放系数
    private float m_AreaHightScale = 1f;
    private float m_AreaWidthScale = 1f;



    //由于策划在制作场景的时候，高度和宽度设的不合理
    private const float HIGHT = 1020f;
    private const float WIDTH = 2163f;

    /// <summary>
    /// 0 means no chapter has been chosen yet; SetMapPosition then takes the manager's
    /// CurrentChapter.
    /// </summary>
    private ushort m_CurrentSid = 0;

    /// <summary> 当前打开的Sid </summary>
    public ushort CurrentSid
    {
        set
        {
            m_CurrentSid = value;
        }
        get
        {
            return m_CurrentSid;
        }
    }

    [SerializeField] protected UIToggle m_ordinarySelectd = null;//普通难度
    [SerializeField] protected UIToggle m_eliteSelectd = null;//精英难度

    /// <summary> 初始化 </summary>
    protected override void Awake()
    {
        base.Awake();
        //返回代码
        backButton.onClick.AddListener(Close);
    }

    /// <summary> 开始 </summary>
    protected override void Start()
    {
        base.Start();

        this.RegistCmd(@"ChapterUpdate");

        //遮罩层范围
        m_AreaHight = m_Area.rect.height;
        m_AreaWidth = m_Area.rect.width;

        //缩放比例
        m_AreaHightScale = m_AreaHight / HIGHT;
        // The scales must be computed before CreatChapterPoint uses them. For example, a content
        // width of 4326 gives an x scale of 2, so a point stored at x 500 is placed at 1000.
        m_AreaWidthScale = m_AreaWidth / WIDTH;

        //信息
        m_InfoButton.onClick.AddListener(Onclick_Info);

        //体力购买
        m_StrengthButton.onClick.AddListener(Onclick_Strength);

        if (Player.Instance.ChapterBattleMgr.OpenElite())
        {
            m_eliteSelectd.GetComponent<UIImage>().SetGray(false, true);
            m_eliteSelectd.interactable = true;
            m_tipBtn.SetActive(false);
        }
        else
        {
            m_eliteSelectd.GetComponent<UIImage>().SetGray(true, true);
            m_eliteSelectd.interactable = false;
            m_tipBtn.SetActive(true);
        }
        SetStrength();

        //创建可被选择的章节关卡点
        CreatChapterPoint();

        //设置地图显示位置
        SetMapPosition();

        //难度选择
        SetDiff(Player.Instance.ChapterBattleMgr.Difficulty);
            
        // Scrolling stays locked until that guide step is complete.
        if (!GuideTriggerControl.Instance.IsCompleteGuide(GuideEnum.STEP_AWARD_BATTLE))
        {
            m_ScrollView.horizontal = m_ScrollView.vertical = false; //锁死,防止触发新手引导G32
        }
    }

    /// <summary> 设置体力 </summary>
    private void SetStrength()
    {
        ChapterBattleManager mgr = Player.Instance.ChapterBattleMgr;
        // The text is filled with the current and maximum action counts.
        m_StrengthTxt.text = Language.Trans("##14279", mgr.ActionCount, mgr.MaxActionCount);
    }

    /// <summary> 创建关卡关卡点 </summary>
    private void CreatChapterPoint()
    {
        var list = Player.Instance.ChapterBattleMgr.MapDataList;
        foreach (var item in list)
        {
            Vector2 pos = new Vector2(item.Position.x * m_AreaWidthScale,item.Position.y * m_AreaHightScale);
            var mb = ChapterPointItem.Creat(m_Area, pos, item);
            mb.UpdateState();
            m_PointItems.Add(mb);
        }
    }

    /// <summary> 刷新所有关卡 </summary>
    private void UptateChapterPointState()
    {
        foreach (var item in m_PointItems)
        {
            item.UpdateState();
        }
    }

    /// <summary>设置地图显示位置</summary>
    private void SetMapPosition()
    {
        if (m_CurrentSid == 0)
        {
            m_CurrentSid = Player.Instance.ChapterBattleMgr.CurrentChapter;
        }
        ChapterBattleManager mgr = Player.Instance.ChapterBattleMgr;
        // CurrentSid is a chapter sid; its map's Sid is matched against the point items.
        ChapterMapData data = mgr.GetChapterMapBySid(CurrentSid);
        // If no point matches, tmpDis stays 0. The point's world x minus half the viewport width
        // becomes the content offset: x 1500 with a viewport 720 wide gives an anchored x of
        // -1140.
        float tmpDis = 0.0f;
        foreach (var item in m_PointItems)
        {
            if (item.Data.Sid == data.Sid)
            {
                tmpDis = item.transform.position.x;
                break;
            }
        }
        tmpDis -= m_ScrollView.viewport.rect.width/2;
        m_ScrollView.content.anchoredPosition = new Vector2(-tmpDis, 0);
    }

    /// <summary> 选择普通难度</summary>
    private void OnSelectOrdinary(bool selected)
    {
        // Only the ordinary toggle has a listener: turning it on sets difficulty 1, and turning it
        // off sets difficulty 2.
        Player.Instance.ChapterBattleMgr.Difficulty = selected ? 1 : 2;
    }

    /// <summary> 点击信息 </summary>
    private void Onclick_Info()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.CSDHelpWindow);
    }

    /// <summary> 点击体力购买</summary>
    private void Onclick_Strength()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.ChapterActionRecoveryWindow);
    }
    /// <summary> 精英提示</summary>
    public void OnClickTipBtn()
    {
        TipsCoontrol.Show(Language.Trans("##8804"), 24);
    }
    /// <summary> 设置初始化参数 </summary>
    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);
        ChapterBattleManager mgr = Player.Instance.ChapterBattleMgr;
        if (mgr.AwardIsNoOpen)
        {
            // The argument is the map Sid that contains the pending battle.
            UIManager.Instance.ShowWindow(WINDOW_DEF.ChapterBattleWindow, mgr.GetChapterMapByBattle(mgr.CurrentBattle).Sid);
        }
    }

    /// <summary> 处理命令 </summary>
    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == @"ChapterUpdate" && args.Length > 0)
        {
            // For Difficulty, args[1] must be a boxed int.
            switch ((ChapterBattleManager.ChangeType)args[0])
            {
                case ChapterBattleManager.ChangeType.Difficulty:
                    SetDiff((int)args[1]);
                    UptateChapterPointState();
                    break;
                case ChapterBattleManager.ChangeType.ActionChange:
                    SetStrength();
                    break;
            }
        }
    }

    /// <summary> 初始化难度</summary>
    private void SetDiff(int diff)
    {
        // The listener is removed while isOn is set in code, so the change does not write
        // Difficulty back to the manager; it is added again afterwards.
        m_ordinarySelectd.onValueChanged.RemoveAllListeners();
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

    /// <summary> 真正关闭 </summary>
    public override void RealyClose()
    {
        base.RealyClose();
        // After the window really closes, the main scene is told which window it came back from.
        CMDCenter.DispatchCmd(@"MainScene_BackFromBuildingWindow", this);
    }

}
