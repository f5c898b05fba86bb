/*
 * Marks one points threshold on a progress track: it remembers its threshold and shows the
 * selected marker once the total points reach it.
 */
using UnityEngine;
using Core;
using UnityEngine.UI;

public class EmpireIntegralPoint : MonoBehaviour
{
    [Header("积分描述")]
    [SerializeField] UIText m_desc = null;
    [Header("积分状态")]
    [SerializeField] GameObject m_choosed = null;

    int integral = 0;

    /// <summary>
    /// A zero integral keeps the stored threshold, so later calls can pass only the total. With
    /// threshold 100, a total of 120 shows m_choosed and a total of 80 hides it. Creating with
    /// integral 0 leaves the threshold at 0, which every non-negative total reaches.
    /// </summary>
    public void UpdateIntegral(int totalIntegral, int integral = 0)
    {
        if (integral != 0)
        {
            this.integral = integral;
            m_desc.text = integral.ToString();
        }
        m_choosed.SetActive(totalIntegral >= this.integral);
    }

    public static EmpireIntegralPoint Create(Transform parent, int totalIntegral, int integral)
    {
        var obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/CommonActivity/EmpireTask/Items/EmpireIntegralPoint.prefab", parent, false);
        var item = obj.GetComponent<EmpireIntegralPoint>();
        item.UpdateIntegral(totalIntegral, integral);
        return item;
    }
}
