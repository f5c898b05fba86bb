/*
 * A row showing one award: its icon, name and count, plus an optional background. CreateWide and
 * CreateNarrow differ only in which prefab they instantiate. Both hand the new object to the
 * private Create, which parents it, assigns the award and sets the background's visibility.
 */
using UnityEngine;
using Core;

public class RankAwardIconItem : MonoBehaviour
{
    [SerializeField] GameObject bg = null;
    [SerializeField] ActivityAwardIcon icon = null;
    [SerializeField] UIText propDesc = null;
    [SerializeField] UIText propCount = null;

    public bool ShowBg
    {
        // activeSelf reflects only the background's own flag, not whether a parent is inactive.
        get { return bg.activeSelf; }
        set { bg.SetActive(value); }
    }

    public IDataDisplayIcon Award
    {
        set
        {
            IDataDisplayIcon award = value;
            // A null award clears both labels; the icon is assigned the same value in either case.
            if (value != null)
            {
                propDesc.text = award.GetName();
                // The count is shown as a bare number, without the "×" prefix used by
                // FixedActivityRewardPoint.
                propCount.text = award.GetCount().ToString();
            }
            else
            {
                propDesc.text = "";
                propCount.text = "";
            }
            icon.Award = award;
        }
    }

    public static RankAwardIconItem CreateWide(Component parent, IDataDisplayIcon award, bool showBg = true)
    {
        var obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Award/RankAwardIconItem.prefab");
        return Create(parent, award, showBg, obj);
    }
    public static RankAwardIconItem CreateNarrow(Component parent, IDataDisplayIcon award, bool showBg = true)
    {
        var obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Award/RankAwardIconItem2.prefab");
        return Create(parent, award, showBg, obj);
    }
    static RankAwardIconItem Create(Component parent, IDataDisplayIcon award, bool showBg, GameObject obj)
    {
        var item = obj.GetComponent<RankAwardIconItem>();
        // Passing false keeps the prefab's local layout values under the new parent.
        item.transform.SetParent(parent.transform, false);
        item.Award = award;
        item.ShowBg = showBg;
        return item;
    }
}
