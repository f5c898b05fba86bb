/*
 * Shows the newcomer growth activity: one row per target, plus a purchase button and a tip button.
 * SetActivity rebuilds the rows, then applies the purchase state, then buyability. UpdateUI relies
 * on the rows built just before it. Buyability depends on a building's level, so it is recomputed
 * whenever a building-complete command arrives.
 */
using System;
using Core;

using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 新手成长活动主界面
/// </summary>
public class NoobGrowUpActivityPanel : CommonActivityPanel
{
	#region 属性
	[SerializeField][Header("任务项容器")]
    private RectTransform		       m_itemPanel = null;
	[SerializeField][Header("购买按钮")]
	private UIButton m_buyBtn = null;
	[SerializeField][Header("提示")]
	private UIButton m_tipBtn = null;
    #endregion

    #region 变量
    private NoobGrowUp noobGrowUp = null;
	public override ushort ActivitySid
	{
		get { return noobGrowUp != null ? noobGrowUp.Sid : (ushort)0; }
	}
    public NoobGrowUp NoobGrowUp
    {
        get { return noobGrowUp; }
        private set { noobGrowUp = value; }
    }

    #endregion

    #region 方法

    /// <summary>
    /// 初始化
    /// </summary>
    protected override void Awake()
	{
        base.Awake();
		m_buyBtn.onClick.AddListener(BuyOnClick);
		m_tipBtn.onClick.AddListener(TipOnClick);
        // Both completion commands are subscribed here so that UpdateCanBuy can rerun from
        // HandlerCmd.
        this.RegistCmd("Building_BuildComplete");
        this.RegistCmd("Building_BuildCompleteByCoin");
    }

	public override void SetActivity(ActivityType activity)
	{
        NoobGrowUp = activity as NoobGrowUp;
        if (NoobGrowUp != null)
        {
            UpdateTargetItem();
            UpdateUI();
            UpdateCanBuy();
        }
	}

	private Dictionary<ushort,NoobGrowUpActivityItem> itemDict;				//任务项
	private void UpdateTargetItem()
    {
        if (itemDict == null)
        {
            itemDict = new Dictionary<ushort, NoobGrowUpActivityItem>();
		}
        else
        {
            // The dictionary is reused and emptied, and the container is cleared, so a repeated
            // SetActivity never keeps stale rows.
            itemDict.Clear();
        }
        UIUtils.ClearAll(m_itemPanel);
        List<NoobGrowUpTarget> targetList = NoobGrowUp.GetTargets();
		if (targetList == null || targetList.Count < 1)
		{
		}
		else
        {
			//初始化任务项
			foreach (NoobGrowUpTarget target in targetList)
			{
                NoobGrowUpActivityItem item = NoobGrowUpActivityItem.Create(m_itemPanel, target, NoobGrowUp.Value);
                // Rows are keyed by target Sid; Dictionary.Add throws if two targets share a Sid.
                itemDict.Add(target.Sid, item);
			}
		}
    }

    private void UpdateUI()
    {
        bool isBuy = NoobGrowUp.Buy;
        m_buyBtn.gameObject.SetActive(!isBuy);
        m_buyBtn.uiText.text = NoobGrowUp.BuyNoob.Price;
        // Before purchase every row is grayed out; after purchase the button is hidden and the
        // rows keep whatever state Create gave them.
        if (!isBuy)
        {
            foreach (var item in itemDict.Values)
            {
                item.SetGray(true);
            }
        }
    }

    private bool canBuy = false;
    private void UpdateCanBuy()
    {
        // Buyable only while building 1's level is at most maxLevel; e.g. maxLevel 10 allows
        // levels up to 10 and blocks 11.
        canBuy = NoobGrowUp.maxLevel >= Player.Instance.City.GetBuilding(1).Level;
        m_buyBtn.SetGray(!canBuy);
        m_buyBtn.interactable = canBuy;
    }

    public void BuyOnClick()
    {
        // Payment goes through the activity's rechargeSid; only the interactable flag set by
        // UpdateCanBuy keeps this from firing when the activity is not buyable.
        Player.Instance.PayGroup.Pay(NoobGrowUp.rechargeSid);
    }

    private void TipOnClick()
    {
        PromtInfo info = new PromtInfo();
        info.text = NoobGrowUp.Desc;
        info.buttonStatus = 1;
        PromptPop.Show(info);
    }

    public static NoobGrowUpActivityPanel Create()
    {
        GameObject panelPrefab = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/CommonActivity/NoobGrowUp/NoobGrowUpActivityPanel.prefab");
        NoobGrowUpActivityPanel panel = panelPrefab.GetComponent<NoobGrowUpActivityPanel>();
        return panel;
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        // The base handler runs first, then buyability is refreshed on either building-complete
        // command.
        base.HandlerCmd(cmd, args);

        if (cmd == "Building_BuildComplete" || cmd == "Building_BuildCompleteByCoin")
        {
            UpdateCanBuy();
        }
    }
    #endregion
}
