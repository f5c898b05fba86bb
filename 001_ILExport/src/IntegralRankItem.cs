/*
 * Displays one row of an occupation-score ranking. Create instantiates the prefab, stores the
 * rank, then assigns Data, and the Data setter fills in the flag, rank icon, legion name and score
 * text.
 */
using UnityEngine;
using Core;
using UnityEngine.Events;
using UnityEngine.UI;

public class IntegralRankItem : MonoBehaviour {
    #region 变量
    [SerializeField]
    protected LegionFlagView LegionFlagView = null;

    [SerializeField]
    protected Image RankIcon = null;

    [SerializeField]
    protected Text LegionName = null;

    [SerializeField]
    protected Text OccupyIntegral = null;

    /// <summary>
    /// Zero-based rank position. Create must set it before assigning Data, because the Data setter
    /// calls UpdateInfo, which reads it.
    /// </summary>
    private byte rank;

    const string iconName = "pb_rank_0";
    private MapMiracleOccupyIntegralData data;

    #endregion

    #region 属性

    /// <summary>
    /// 设置数据
    /// </summary>
    public MapMiracleOccupyIntegralData Data
    {
        set
        {
            data = value;

            UpdateInfo();
        }
        get
        {
            return data;
        }
    }

    #endregion

    /// <summary>
    /// 更新数据
    /// </summary>
    void UpdateInfo()
    {
        LegionFlagView.Data = data.LegionIcon;
        // Only ranks 0 to 2 get a sprite, named by appending rank+1 to iconName; for example, rank
        // 0 loads "pb_rank_01". Ranks 3 and up keep the prefab's own sprite.
        if (rank <= 2)
            RankIcon.GetComponent<Image>().sprite = ResourceManager.Instance.GetAsset<Sprite>(iconName + (rank + 1));
        LegionName.text = Core.Language.Trans("##10592", data.LegionNickName,
                                           data.LegionName);
        OccupyIntegral.text = data.Integral.ToString();
    }


    public static IntegralRankItem Create(MapMiracleOccupyIntegralData data, byte rank)
    {
        var go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Map/IntegralRankItem.prefab");
        var comp = go.GetComponent<IntegralRankItem>();
        comp.rank = rank;

        comp.Data = data;
        return comp;


    }
}
