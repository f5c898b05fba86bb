/*
 * Draws one ranking row from a RankData whenever Data is assigned; Create instantiates the prefab
 * under the parent and assigns Data immediately.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class BranchStageRankItem : MonoBehaviour
{
	[SerializeField] protected UIImage m_rankIcon = null;
	[SerializeField] protected BMPFont_S m_rankNumber = null;
	[SerializeField] protected UIText m_name = null;
	[SerializeField] protected UIText m_value = null;

	private RankData data = null;
	public RankData Data
	{
		get
		{
			return data;
		}
		set
		{
			data = value;
			UpdateDisplay();
		}
	}

	private void UpdateDisplay()
	{
		// Ranks 1 to 3 hide the number and use a sprite named from the rank; for example, rank 2
		// loads "pb_rank_02". Higher ranks show the number and hide the icon.
		if (data.Rank <= 3)
		{
			m_rankNumber.gameObject.SetActive(false);
			m_rankIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>("pb_rank_0" + data.Rank);
		}
		else
		{
			m_rankNumber.Text = data.Rank.ToString();
			m_rankIcon.gameObject.SetActive(false);
		}
		m_name.text = data.Name;
		m_value.text = data.Value.ToString();
	}

	public static BranchStageRankItem Create(Transform parent, RankData rank)
	{
		BranchStageRankItem bsri = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/CommonActivity/BranchStage/Rank/BranchStageRankItem.prefab", parent, false).GetComponent<BranchStageRankItem>();
		bsri.Data = rank;
		return bsri;
	}
}
