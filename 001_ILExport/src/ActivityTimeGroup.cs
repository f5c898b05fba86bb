/*
 * Builds one block of activity-time rows. SetDatas writes the date label from the first entry,
 * empties the vertical layout, and creates one ActivityTimeDesc per entry with backgrounds
 * switched on and off in turn. Start then sets the block height from the number of rows.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using HotIL;
using Core;

public class ActivityTimeGroup : MonoBehaviour
{
    [SerializeField]
    [Header("天数文本")]
    private UIText m_dayDesc = null;
    [SerializeField]
    [Header("时间描述项Panel")]
    private VerticalLayoutGroup m_descGroup = null;
    /// <summary>
    /// 初始化
    /// </summary>
    private void Start()
    {
        RectTransform rectTransform = transform as RectTransform;
        int count = m_descGroup.transform.childCount;
        // Height is 100 per child, plus spacing between children, plus 60. Three children with
        // spacing 10 give 300+20+60=380. With no children, count-1 is -1, so one spacing is
        // subtracted.
        rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 100 * count+ (count - 1) * m_descGroup.spacing + 60);
    }
    /// <summary>
    /// 当前固定活动表中的时间点数据
    /// </summary>
    public void SetDatas<T>(List<T> datas) where T :TimeLimitData
    {
        // A null or empty list returns early and leaves the previous label and rows in place.
        if (datas == null || datas.Count < 1) { return; }
        // Only the first entry's DateDesc is shown, whatever the later entries hold.
        m_dayDesc.text = datas[0].DateDesc;

        UIUtils.ClearAll(m_descGroup);
        // Because flag starts true, rows 1, 3, 5 show a background and rows 2, 4 do not.
        bool flag = true;
        foreach (var data in datas)
        {
            ActivityTimeDesc.Create(m_descGroup, data, flag);
            flag = !flag;
        }
    }
    /// <summary>
    /// 成组创建器
    /// </summary>
    public static ActivityTimeGroup Create<T>(Component parent,List<T> datas) where T: TimeLimitData
    {
        GameObject obj=  ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/FixedActivity/ActivityTimeGroup.prefab", parent.transform, false);
        ActivityTimeGroup group = obj.GetComponent<ActivityTimeGroup>();
        group.SetDatas(datas);
        return group;
    }

}
