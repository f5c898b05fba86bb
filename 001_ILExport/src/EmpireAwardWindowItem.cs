/*
 * Instantiates an award row showing an award's icon and its count after a multiplication sign, so
 * a count of 5 reads "×5"; Create does all of the setup.
 */
using UnityEngine;
using Core;
using UnityEngine.UI;

public class EmpireAwardWindowItem : MonoBehaviour
{
    [Header("奖励图标")]
    [SerializeField] AwardIcon m_icon = null;
    [Header("奖励数量")]
    [SerializeField] UIText m_count = null;

    public static EmpireAwardWindowItem Create(Transform parent, IDataDisplayIcon award)
    {
        var obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/CommonActivity/EmpireTask/Items/EmpireAwardWindowItem.prefab", parent, false);
        var item = obj.GetComponent<EmpireAwardWindowItem>();

        item.m_icon.Award = award;
        item.m_count.text = "×" + award.GetCount();

        return item;
    }
}
