/*
 * Displays an award as a line item: a nested ActivityAwardIcon plus a translated description built
 * from the award's name and count. Create instantiates the prefab under a parent, and each
 * assignment to Award redraws both parts.
 */
using Core;
using UnityEngine;

public class MissionAwardItem : MonoBehaviour
{
	[SerializeField, Header("奖励图标")]
	private ActivityAwardIcon m_icon = null;
	[SerializeField, Header("奖励描述")]
	private UIText m_desc = null;

	private IDataDisplayIcon award = null;
	public IDataDisplayIcon Award
	{
		get
		{
			return award;
		}
		set
		{
			award = value;
			UpdateDisplay();
		}
	}

	private void UpdateDisplay()
	{
		// The icon's own count is turned off; the count appears in the description text instead.
		this.m_icon.ShowCount = false;
		this.m_icon.Award = this.award;
		this.m_desc.text = Language.Trans("##8744", this.award.GetName(), this.award.GetCount());
	}

	public static MissionAwardItem Create(Transform parent, IDataDisplayIcon award)
	{
        var go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Mission/MissionAwardItem.prefab", parent, false);
        MissionAwardItem res = go.GetComponent<MissionAwardItem>();
		res.Award = award;

		return res;
	}
}
