/*
 * Instantiates a month card award icon under the parent's transform and assigns the given award to
 * its ActivityAwardIcon.
 */
using UnityEngine;
using Core;

public class MonthCardAwardItem : MonoBehaviour
{
    [SerializeField] ActivityAwardIcon m_icon = null;

    public void SetData(IDataDisplayIcon icon, int count)
    {

        m_icon.Award = icon;
    }

    /// <summary>
    /// Any Component works as the parent, because only its transform is used.
    /// </summary>
    public static MonthCardAwardItem Create(Component parent, IDataDisplayIcon icon, int count)
    {
        GameObject obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/CommonActivity/MonthCard/MonthCardAwardItem.prefab", parent.transform, false);
        MonthCardAwardItem item = obj.GetComponent<MonthCardAwardItem>();
        item.SetData(icon, count);
        return item;
    }
}
