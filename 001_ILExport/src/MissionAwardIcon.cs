/*
 * Displays an award as an icon and a count. Create instantiates the prefab under a parent and
 * assigns the award, and each assignment to Award loads the sprite by the award's icon name and
 * formats its count with commas.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class MissionAwardIcon : MonoBehaviour
{
	[SerializeField, Header("图标")]
	private UIImage m_icon = null;
	[SerializeField, Header("数量")]
	private UIText m_count = null;

	private IDataDisplayIcon award = null;
	public IDataDisplayIcon Award
	{
		get
		{
			return award;
		}
		set
		{
			// The setter redraws on every assignment, even when the same award is assigned again.
			award = value;
			UpdateDisplay();
		}
	}

	private void UpdateDisplay()
	{
		this.m_icon.sprite = ResourceManager.Instance.GetAsset<Sprite>(this.award.GetIcon());
		this.m_count.text = Number2StringUtils.NumberFormatByChar(this.award.GetCount(), ',');
	}

	public static MissionAwardIcon Create(Transform parent, IDataDisplayIcon award)
	{
        var go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Mission/MissionAwardIcon.prefab", parent, false);
		MissionAwardIcon res = go.GetComponent<MissionAwardIcon>();
		res.Award = award;

		return res;
	}
}
