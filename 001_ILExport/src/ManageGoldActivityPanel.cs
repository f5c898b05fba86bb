/*
 * Builds the list of managed-gold rows for a ManageGold activity. SetActivity casts the activity,
 * and assigning a non-null value rebuilds the rows from GetTargets.
 */
using Core;

using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 鎏金块托管活动主界面
/// </summary>
public class ManageGoldActivityPanel : CommonActivityPanel
{
	#region 属性
	[SerializeField][Header("任务项容器")]
    private RectTransform		       m_itemPanel = null;

    #endregion

    #region 变量

		private ManageGold   activity = null;
		public override ushort ActivitySid
	{
		// Reports 0 until an activity has been set.
		get { return (activity != null) ? activity.Sid : (ushort)0; }
	}
	public ManageGold Activity
	{
		get { return activity; }

		set
		{
			activity = value;
			if (value != null)
			{
                UpdateTaskItem();
			}
		}
	}

	 #endregion

	#region 方法

	/// <summary>
	/// 初始化
	/// </summary>
	protected override void Awake()
	{
        base.Awake();
	}

	public override void SetActivity(ActivityType activity)
	{
        Activity = activity as ManageGold;
	}

	private ManageGoldActivityItem[] itemArray;				//任务项
	private void UpdateTaskItem()
    {
        List<ManageGoldTarget> targetList = activity.GetTargets();
		// A null or empty target list leaves the container and itemArray untouched, so rows from
		// an earlier activity stay visible.
		if (targetList == null || targetList.Count < 1)
		{
		}
		else
		{
			itemArray = new ManageGoldActivityItem[targetList.Count];
			int count = 0;		//计数
            UIUtils.ClearAll(m_itemPanel);

            //托管金币是否领取
            bool isTrustee = activity.HavaSave;

            //初始化任务项
			foreach (ManageGoldTarget target in targetList)
			{
                // Rows are created in list order, so itemArray[i] matches targetList[i].
                itemArray[count] = ManageGoldActivityItem.Create(m_itemPanel, targetList[count]);
				// When HavaSave is true every row is grayed, though SetGray skips rows in the
				// claim or countdown state.
				itemArray[count].SetGray(isTrustee);
				count++;
			}
		}
    }

    public static ManageGoldActivityPanel Create()
    {
        GameObject panelPrefab = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/CommonActivity/ManageGold/ManageGoldActivityPanel.prefab");
        ManageGoldActivityPanel panel = panelPrefab.GetComponent<ManageGoldActivityPanel>();
        return panel;
    }
	#endregion
}
