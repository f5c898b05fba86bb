/*
 * Shows one time-limited activity row inside a fixed-activity day group. Create instantiates the
 * prefab under a parent and assigns Data, whose setter fills the icon, name, state marker and time
 * text, then turns the background on or off. Awake makes the row tall enough for its tallest text
 * field.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;
using HotIL;

public class ActivityTimeDesc : MonoBehaviour
{
    [Header("活动名称")]
    [SerializeField]
    private UIText nameTxt = null;
    [SerializeField]
    [Header("活动时间")]
    private UIText timeTxt = null;
    [SerializeField]
    [Header("活动状态")]
    private UIText state = null;
    [SerializeField]
    [Header("活动图标")]
    private UIImage icon = null;
    [SerializeField]
    [Header("活动背景")]
    private GameObject bg = null;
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

    private void Awake()
    {
        // Height becomes the larger of the current rect height and the tallest preferred text
        // height plus 20. With a rect of 80 and texts of 40, 55 and 30, 55+20=75 stays 80; a
        // 90-high name gives 110.
        RectTransform rectTransform= transform as RectTransform;
        float height = rectTransform.rect.height;
        float h = nameTxt.preferredHeight;
        if (timeTxt.preferredHeight > h)
            h = timeTxt.preferredHeight;
        if (state.preferredHeight > h)
            h = state.preferredHeight;
        h += 20;
        height = h > height ? h : height;
        rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
    }

    private void UpdateDisplay()
    {
        // The state marker is visible only while FixedActivityMgr.GetState returns true for this
        // entry's sid.
        state.gameObject.SetActive(Player.Instance.FixedActivityMgr.GetState(Data.Sid));
        icon.sprite = data.Icon;
        nameTxt.text = data.RemarkName;
        // A positive IntervalDay selects ##8520, which takes the interval as a third argument;
        // zero or negative uses ##8519 with start and end only.
        if(data.IntervalDay>0)
        {
            timeTxt.text = Language.Trans("##8520", data.StartTime, data.EndTime, data.IntervalDay);
        }
        else
        {
            timeTxt.text = Language.Trans("##8519", data.StartTime, data.EndTime);
        }
    }
    /// <summary>
    /// 创建时间数据项
    /// </summary>
    public static ActivityTimeDesc Create(Component parent, TimeLimitData data,bool showBg)
    {
        GameObject obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/FixedActivity/ActivityTimeDesc.prefab", parent.transform, false);
        ActivityTimeDesc desc = obj.GetComponent<ActivityTimeDesc>();
        // The Data setter runs UpdateDisplay at once, so data must be non-null here.
        desc.Data = data;
        // Callers pass alternating values for showBg to get striped rows.
        desc.bg.SetActive(showBg);
        return desc;
    }
}
