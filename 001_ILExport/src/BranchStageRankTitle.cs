/*
 * Instantiates a heading row under the parent and fills its text with the "##8812" translation
 * formatted with the branch number; nothing is returned.
 */
using Core;
using UnityEngine;

public class BranchStageRankTitle : MonoBehaviour
{
	[SerializeField] private UIText m_title = null;

	public static void Create(Transform parent, int branch)
	{
		BranchStageRankTitle rankTitle = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/CommonActivity/BranchStage/Rank/BranchStageRankTitle.prefab", parent, false).GetComponent<BranchStageRankTitle>();
		rankTitle.m_title.text = Language.Trans("##8812", branch);
	}
}
