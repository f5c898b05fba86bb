/*
 * Fills a loop list with chapter mission rows. The current mission comes first, followed by a
 * second entry built with the same flags the expand handler uses for detail rows, and then one row
 * per completed mission. After the list changes, every row's listener is assigned to the expand
 * handler again.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChapterMissionListWindow : UIWindow
{
	[SerializeField]
	protected LoopListController m_scroll;

	protected override void Start()
	{
		List<ChapterMission> completeDatas = Player.Instance.ChapterMission.GetCompleteMissions();
		List<ChapterMissionUIPackage> showDatas = new List<ChapterMissionUIPackage>();
		if(Player.Instance.ChapterMission.CurrentMission != null)
		{
			showDatas.Add(new ChapterMissionUIPackage(Player.Instance.ChapterMission.CurrentMission,false,true,false));
			showDatas.Add(new ChapterMissionUIPackage(Player.Instance.ChapterMission.CurrentMission,false,false,true));
		}

		for(int i = 0;i<completeDatas.Count;i++)
		{
			showDatas.Add(new ChapterMissionUIPackage(completeDatas[i],true,false,false));
		}
		m_scroll.SetDatas(showDatas);
		InitListener();
	}

	protected void InitListener()
	{
		List<ChapterMissionItem> items = m_scroll.GetItemComponent<ChapterMissionItem>();
		for(int i =0;i<items.Count;i++)
		{
			items[i].Listener = ExpendHandler;
		}
	}

	protected void ExpendHandler(ChapterMissionUIPackage data,bool isExpend)
	{
		// The detail row sits directly below its mission row. Expanding inserts at the row's index
		// plus one, and collapsing removes that position; for a row at index 2, the detail row is
		// at 3.
		int index = m_scroll.GetDataIndex(data) + 1;
		if(isExpend)
		{
			m_scroll.InsertData(new ChapterMissionUIPackage(data.Mission,false,false,true),index);
		}else
		{
			m_scroll.RemoveData(index);
		}
		// The insert or remove can rebind rows, so listeners are assigned again.
		InitListener();
	}
}
