/*
 * Renders one managed-gold target as a list row whose visible control depends on the target's
 * state, and routes each button to its action. Create assigns Target, which fills the texts, stars
 * and icon and applies the state. In the countdown state the row subscribes to the "ServerTime"
 * command, and HandlerCmd redraws the remaining time each time that command arrives. SetGray lets
 * the owning panel disable the action buttons.
 */
using Core;

using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 鎏金块托管活动任务项
/// </summary>
public class ManageGoldActivityItem : CmdComponent
{
    #region 属性
    [SerializeField][Header("金币图标")]
    private UIImage m_GoldIcon = null;
	[SerializeField][Header("标题文本")]
	private UIText m_nameTxt = null;
	[SerializeField][Header("时间文本")]
	private UIText m_initTimeTxt = null;
	[SerializeField][Header("回报比例")]
	private UIText m_profixTxt = null;
	[SerializeField][Header("星级容器")]
	private StarGroup m_starGroup = null;
	[SerializeField][Header("解锁按钮")]
	private UIButton m_unlockBtn = null;
	[SerializeField][Header("购买按钮")]
	private UIButton m_buyBtn = null;
	[SerializeField][Header("领取按钮")]
	private UIButton m_reciveBtn = null;
	[SerializeField][Header("倒计时文本")]
	private UIText m_surplusTimeTxt = null;

	private byte state;
	public byte State
	{
		get { return state; }
		private set { state = value; }
	}

	/// <summary>
	/// 初始化
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		m_unlockBtn.onClick.AddListener(OnClickUnlock);
		m_buyBtn.onClick.AddListener(OnClikcBuy);
        m_reciveBtn.onClick.AddListener(OnClickRecive);
	}
	#endregion

	#region 方法
	private ManageGoldTarget target = null;
	public ManageGoldTarget Target
	{
		get { return target; }
		set
		{
			target = value;
			if (target != null)
			{
				Init();
			}
		}
	}

	/// <summary>
	/// 初始化
	/// </summary>
	private void Init()
	{
		m_nameTxt.text = target.Name;
		m_initTimeTxt.text = Language.Trans("##8646", Number2StringUtils.Number2Time_Ex2(target.saveTime));
		m_profixTxt.text = Language.Trans("##8647", target.repayRatio);
		m_starGroup.Count = target.rating;
        m_GoldIcon.sprite = target.Icon;
        SetState(target.State);
	}

	/// <summary>
	/// 设置状态
	/// </summary>
    public void SetState(byte state)
    {
		this.State = state;
        // States 0 to 3 each show exactly one of unlock, buy, claim or countdown; any other value
        // hides all four.
        m_unlockBtn.gameObject.SetActive(state == 0);
        m_buyBtn.gameObject.SetActive(state == 1);
        m_reciveBtn.gameObject.SetActive(state == 2);
        m_surplusTimeTxt.gameObject.SetActive(state == 3);

        if (state == 3)
        {
            //倒计时状态需要监听倒计时
            this.UnRegistAllCmd();
            this.RegistCmd("ServerTime");
            UpdateTime();
        }
    }

    /// <summary>
    /// 定时更新时间
    /// </summary>
    private void UpdateTime()
    {
		// Remaining time is completion time minus server time; e.g. CompleteTime 5000 and
		// ServerUTC 4700 give 300, which is formatted for the label.
		int timeInter = target.CompleteTime - ServerDateSync.Instance.ServerUTC;
        // Once the completion time has passed, the label keeps showing its last value.
        if (timeInter < 0)
        {
			
        }
        else
        {
            string timeStr = Number2StringUtils.Number2Time_Ex2(timeInter);
            m_surplusTimeTxt.text = Language.Trans("##8645", timeStr);
        }
    }

    /// <summary>
    /// 置灰状态
    /// </summary>
    /// <param name="gray">true置灰，false正常</param>
    public void SetGray(bool gray)
	{
		// Rows that can be claimed or are counting down keep their controls as they are, whatever
		// gray says.
		if (State == 3 || State == 2)
        {
            return;
        }

        m_unlockBtn.SetGray(gray);
        m_buyBtn.SetGray(gray);
		m_reciveBtn.SetGray(gray);

        // Gray rows also stop taking clicks, so they do more than look disabled.
        m_unlockBtn.interactable = !gray;
        m_buyBtn.interactable = !gray;
        m_reciveBtn.interactable = !gray;
    }

    //解锁鎏金块相关活动标题
    private void OnClickUnlock()
    {
        string text = Language.Trans("##8748");
        PromtInfo info = new PromtInfo();
        info.text = text;
        info.buttonStatus = 1;
        // Only the OK result opens the pay window on its gift page; any other result just
        // dismisses the prompt.
        info.callback = delegate (PromptResult result)
        {
            if (result == PromptResult.OK)
            {
                UIManager.Instance.ShowWindow(WINDOW_DEF.PayWindow, PayWindow.PageIndex.Gift);
            }
        };

        PromptPop.Show(info);
    }

	//点击标题购买
	private void OnClikcBuy()
	{
		// The target is passed as the window's first init parameter, which
		// ManageGoldActivityBuyWindow.SetInitParams reads into its ManageGold.
		UIManager.Instance.ShowWindow(WINDOW_DEF.ManageGoldActivityBuyWindow, Target);
    }
    /// <summary>
    /// 领取鎏金块
    /// </summary>
    private void OnClickRecive()
    {
        new RqtGetManageGold(target.Sid).Exec();
	}



	public static ManageGoldActivityItem Create(UnityEngine.Component parent, ManageGoldTarget target)
	{
		GameObject itemPrefab = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/CommonActivity/ManageGold/ManageGoldActivity_Item.prefab", parent.transform, false);
		ManageGoldActivityItem item = itemPrefab.GetComponent<ManageGoldActivityItem>();
		// Setting Target here runs Init, so the returned row is already filled in.
		item.Target = target;
		return item;
	}

	public override void HandlerCmd(string cmd, params object[] args)
	{
		if (cmd == "ServerTime")
		{
			UpdateTime();
		}
	}
	#endregion
}
