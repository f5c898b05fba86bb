/*
 * Lists the history ranking of one activity, grouped by branch, with a title row followed by its
 * rank rows. The first draw happens in SetInitParams with check set to true, so empty data sends
 * RqtGetBranchHistoryRank instead of showing the tip. The matching response redraws with check
 * false, so data that is still empty then shows the tip rather than requesting again. A click
 * landing on the window root closes it.
 */
using System.Collections.Generic;
using Core;
using UnityEngine;
using UnityEngine.EventSystems;

public class BranchStageRankWindow : UIWindow, IPointerClickHandler
{
	[SerializeField] protected Transform m_content = null;
	[SerializeField] protected GameObject m_tip = null;

	private List<Pair<int, List<RankData>>> data = null;
	private ushort activitySid = 0;

	protected override void Start()
	{
		base.Start();
	}

	public override void SetInitParams(params object[] args)
	{
		base.SetInitParams(args);

		// args[0] must be a boxed ushort; unboxing any other type throws.
		activitySid = (ushort)args[0];
		UpdateDisplay(true);
	}

	private void UpdateDisplay(bool check = false)
	{
		// 重新进窗口，要主动去更新
		BranchStage bs = Player.Instance.CommonActivityMgr.GetActivity<BranchStage>(activitySid);
		data = bs == null ? null : bs.HistoryRank;
		// The content is cleared on every draw, so rows are rebuilt from scratch and never
		// duplicated.
		UIUtils.ClearAll(m_content);
		if (data != null && data.Count > 0)
		{
			foreach (var pairIndex in data)
			{
				BranchStageRankTitle.Create(m_content, pairIndex.Key);
				foreach (var rank in pairIndex.Value)
				{
					BranchStageRankItem.Create(m_content, rank);
				}
			}
			m_tip.SetActive(false);
		}
		else
		{
			if (check)
			{
				new RqtGetBranchHistoryRank(activitySid).Exec();
			}
			else
			{
				m_tip.SetActive(true);
			}
		}
	}

	public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
	{
		base.HandlerNetWorkCmd(requester, response);

		if (requester is RqtGetBranchHistoryRank && ((requester as RqtGetBranchHistoryRank).ActivitySid == activitySid))
		{
			UpdateDisplay();
		}
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if (eventData.pointerEnter == this.gameObject)
		{
			Close();
		}
	}
}
