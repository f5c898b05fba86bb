/*
 * Renders one row of the chapter star ranking, either directly through Create or as a recycled row
 * of a loop list through ILoopIItem. SetData first hides every medal, then shows a medal for ranks
 * 1 to 3 or the numeric rank otherwise. It also sets the player name and star count.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class ChapterRankItem : MonoBehaviour, ILoopIItem
{
    [SerializeField]
    private GameObject[] m_ranks = null;
    [SerializeField]
    private BMPFont_S m_rankTxt = null;
    [SerializeField]
    private Core.UIText m_name = null;
    [SerializeField]
    private Core.UIText m_value = null;

    private void SetData(ChapterBattleRank rank)
    {
        for (int i = 0; i < m_ranks.Length; i++)
        {
            m_ranks[i].SetActive(false);
        }

        // Rank is used as a one-based index, so rank 1 maps to m_ranks[0], and m_ranks needs at
        // least three entries.
        if (rank.Rank <= 3)
        {
            // Show only this rank's medal and hide the number text.
            m_ranks[rank.Rank - 1].SetActive(true);
            m_rankTxt.gameObject.SetActive(false);
        }
        else
        {
            m_rankTxt.gameObject.SetActive(true);
            m_rankTxt.Text = rank.Rank.ToString();
        }

        m_name.text = rank.Name;
        m_value.text = rank.Star.ToString();
    }

    public static void Create(Transform parent, ChapterBattleRank rankData)
    {
        ChapterRankItem rankItem = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/ChapterBattle/ChapterRoute/RankItem.prefab", parent).GetComponent<ChapterRankItem>();

        rankItem.SetData(rankData);
    }

    #region ILoopIItem 接口

    public RectTransform GetMyRectTransform()
    {
        return transform as RectTransform;
    }

    public void SetLoopItemData(object data)
    {
        SetData(data as ChapterBattleRank);
    }

    #endregion
}
