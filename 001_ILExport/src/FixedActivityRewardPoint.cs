/*
 * Builds one reward marker for a fixed activity: a toggle showing completion, a formatted point
 * threshold, and the icon, name and count of one award. Create instantiates the prefab, parents
 * it, and fills in the award and points. It also stores an x offset, but the offset only becomes
 * the anchored position when Start runs, not inside Create.
 */
using UnityEngine;
using Core;

public class FixedActivityRewardPoint : MonoBehaviour
{
    [SerializeField] UIToggle toggle = null;
    [SerializeField] UIText integralValue = null;
    [SerializeField] UIText propDesc = null;
    [SerializeField] AwardIcon awardIcon = null;    //图标
    [SerializeField] UIText propCount = null;

    int integral = 0;
    /// <summary>
    /// Held until Start applies it; changing it after Start no longer moves the marker.
    /// </summary>
    float _x = 0;
    public bool Completed { get { return toggle.isOn; } set { toggle.isOn = value; } }
    /// <summary>
    /// Keeps the stored value and the label in step, formatting the label with ',' passed as the
    /// separator character.
    /// </summary>
    public int Integral { get { return integral; } set { integral = value; integralValue.text = Number2StringUtils.NumberFormatByChar(integral, ','); } }
    


    public AwardData AwardData
    {
        set
        {
            // Only the first entry of the award list is displayed; a null AwardData clears the
            // icon and both labels.
            IDataDisplayIcon award = value != null ? value.GetAllAward()[0] : null;
            awardIcon.Award = award;
            if (value != null)
            {
                propDesc.text = award.GetName();
                propCount.text ="×"+ award.GetCount();
            }
            else
            {
                propDesc.text = "";
                propCount.text = "";
            }
        }
    }
    private void Start()
    {
        (transform as RectTransform).anchoredPosition = new Vector2(_x, 0);
    }

    public static FixedActivityRewardPoint Create(Component parent, AwardData award = null, int integral = 0,float x=0)
    {
        var obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/FixedActivity/FixedActivityRewardPoint.prefab");
        var item = obj.GetComponent<FixedActivityRewardPoint>();
        // Passing false keeps the prefab's local layout values under the new parent instead of
        // preserving its world position.
        item.transform.SetParent(parent.transform, false);
        item.AwardData = award;
        item.Integral = integral;
        item._x = x;
        return item;
    }
}
