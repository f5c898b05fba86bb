/*
 * Builds one row of the city hall details list. Create instantiates the row prefab, stores the
 * prosperity figure and level index, then assigns the condition list, whose setter redraws the row
 * from its building-type conditions.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Core;

/// <summary>
/// CityHallDetailItem
/// </summary>
public class CityHallDetailItem : MonoBehaviour
{

    [SerializeField]
    protected Image m_cityHallIcon = null;
    [SerializeField]
    protected Text m_cityHallLevel = null;
    [SerializeField]
    protected Image m_conditionIcon = null;
    [SerializeField]
    protected Text m_condtionLevel = null;
    [SerializeField]
    protected Text m_strengthNum = null;

    /// <summary>
    /// Level number shown in the condition text. Create sets it before Cell so that UpdateInfo can
    /// read it.
    /// </summary>
    private int index;
    private int prosperity;

    private List<ConditionCell> cell;

    /// <summary>
    /// Setting this redraws the row at once, so index and prosperity must already hold their
    /// values. A null list makes the foreach in UpdateInfo throw.
    /// </summary>
    public List<ConditionCell> Cell
    {
        set
        {
            cell = value;
            UpdateInfo();
        }
        get
        {
            return cell;
        }
    }

    void UpdateInfo()
    {
        // Only Building conditions touch the view. With several, the last one's values remain;
        // with none, the prefab's texts stay as they are.
        foreach (ConditionCell temp in cell)
        {
            if (temp.Type == ConditionType.Building)
            {
                Building building = BaseConfig<Building, BuildingFactory>.GetConfig(temp.Sid);
                m_conditionIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>(building.icon);

                m_cityHallIcon.SetNativeSize();
                m_condtionLevel.text = Language.Trans("##10656", index);
                m_cityHallLevel.text = Language.Trans("##10657", building.Name, temp.Value);
                // N0 adds group separators and no decimals, so 12345 becomes 12,345 under an
                // English culture.
                m_strengthNum.text = Language.Trans("##10685", prosperity.ToString("N0"));
            }
        }
    }

    /// <summary>
    /// Create
    /// </summary>
    public static CityHallDetailItem Create(Transform transform,int prosperity, int i, List<ConditionCell> cell)
    {
        GameObject obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/CityHall/CityHallDetailsItem.prefab");
        CityHallDetailItem cityHallDetailItem = obj.GetComponent<CityHallDetailItem>();
        cityHallDetailItem.prosperity = prosperity;
        cityHallDetailItem.index = i;
        cityHallDetailItem.Cell = cell;
        cityHallDetailItem.transform.SetParent(transform, false);
        return cityHallDetailItem;
    }
}
