/*
 * Standalone row for a time-limited activity. Create instantiates the prefab, reparents it, and
 * then assigns Data. The Data setter fills the date, state marker, icon, name and time text in one
 * pass, using the same localization keys as ActivityTimeDesc.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;
using HotIL;

public class ActivityTimeItem : MonoBehaviour
{
    [SerializeField]
    private UIText dateTxt = null;
    [SerializeField]
    private UIText nameTxt = null;
    [SerializeField]
    private UIText timeTxt = null;
    [SerializeField]
    private GameObject state = null;
    [SerializeField]
    private UIImage icon = null;

    private TimeLimitData data;
    public TimeLimitData Data
    {
        get { return data; }
        set
        {
            data = value;
            UpdateDisplay();
        }
    }
    /// <summary>
    /// 更新显示
    /// </summary>
    private void UpdateDisplay()
    {
        dateTxt.text = Data.DateDesc;
        state.gameObject.SetActive(Player.Instance.FixedActivityMgr.GetState(Data.Sid));
        icon.sprite = data.Icon;
        // Type 1 shows Name; every other type shows RemarkName.
        if (Data.Type == 1)
        {
            nameTxt.text = Data.Name;
        }
        else
        {
            nameTxt.text = Data.RemarkName;
        }
        // A positive IntervalDay adds the interval as a third argument to ##8520; otherwise ##8519
        // gets start and end only.
        if (Data.IntervalDay > 0)
        {
            timeTxt.text = Language.Trans("##8520", Data.StartTime, Data.EndTime,Data.IntervalDay);
        }
        else
        {
            timeTxt.text = Language.Trans("##8519", Data.StartTime, Data.EndTime);
        }
    }

    /// <summary>
    /// 创建时间数据项
    /// </summary>
    public static ActivityTimeItem Create(Component parent, TimeLimitData data)
    {
        var obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/ActivityTimeItem.prefab");
        ActivityTimeItem item = obj.GetComponent<ActivityTimeItem>();
        // Passing false keeps the prefab's local position and scale relative to the new parent
        // rather than its world placement.
        item.transform.SetParent(parent.transform,false);
        // Data is assigned after parenting, so the display is filled while the row is already in
        // its container.
        item.Data = data;
        return item;
    }
}
