/*
 * One entry in the miracle ranking list, showing the name, the integral score and, for high ranks,
 * a rank icon. Create instantiates the prefab and assigns OtherRank, and the setter redraws the
 * row.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class MapMiracleRankItem : MonoBehaviour
{
    [SerializeField]
    protected Text name = null;
    [SerializeField]
    protected Text Integral = null;
    [SerializeField]
    protected Image rankIcon = null;
    private const string iconName = "pb_rank_0";
    MapMiracleOtherRankData _otherRank;
    public MapMiracleOtherRankData OtherRank
    {
        set
        {
            _otherRank = value;
            UpdateInfo();
        }
        get
        {
            return _otherRank;
        }
    }

    void UpdateInfo()
    {
        name.text = _otherRank.OtherName.ToString();
        Integral.text = _otherRank.OtherIntegral.ToString();
        // The icon name is the prefix plus the rank, so rank 2 loads "pb_rank_02". Ranks above 3
        // leave the icon as the prefab set it.
        if (_otherRank.OtherRank <= 3)
        {
            rankIcon.gameObject.SetActive(true);
            rankIcon.GetComponent<Image>().sprite = ResourceManager.Instance.GetAsset<Sprite>(iconName+_otherRank.OtherRank);
            rankIcon.SetNativeSize();
        }
    }

    public static MapMiracleRankItem Create(MapMiracleOtherRankData OtherRank)
    {
        GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>(
            "UPrefabs/Window/Map/MapMiracleRankItem.prefab", null, false);
        MapMiracleRankItem rankItem = go.GetComponent<MapMiracleRankItem>();
        rankItem.OtherRank = OtherRank;
        return rankItem;
    }

}
