/*
 * Collapsible group of task items under a header showing the name, arrows and a toggle button.
 * Each click tweens the panel's height between its collapsed size and that size plus the content's
 * minimum height, calling one callback on every step and another on completion. Task items are
 * created one per frame by a coroutine that runs only when Start has run and SetData has supplied
 * tasks. Create calls SetData before Start, so in that path Start builds the items.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Core;

public class EmpireTaskActivityTaskTypePanel : MonoBehaviour {
    [SerializeField]
    private UIText m_name = null; // 名字
    [SerializeField]
    private UIButton m_openBtn = null; // 开关
    [SerializeField]
    private GameObject m_upBar = null; // 上箭头
    [SerializeField]
    private GameObject m_downBar = null; // 下箭头
    [SerializeField]
    private VerticalLayoutGroup m_view = null; // 内容框
    [SerializeField]
    private RectTransform m_panel = null; // 大小
    [SerializeField]
    private RectTransform m_right = null; // 红点

    private float width = 0; // 宽
    private float height = 0; // 长
    /// <summary>
    /// Serialized, so its starting value comes from the inspector; OnClick flips it after each
    /// click.
    /// </summary>
    [SerializeField]
    private bool open = false; // 状态
    private CallBack0 onCompleteCall = null;
    private CallBack0 onRunCall = null;

    private List<EmpireTaskTarget> tasks = null;
    private Dictionary<ushort, EmpireTaskActivityTaskItem> taskItems = new Dictionary<ushort, EmpireTaskActivityTaskItem>();
    private bool isStart = false;

    private RedPoint point = null;
    public RedPoint Point
    {
        get
        {
            if (point == null)
            {
                point = RedPoint.Create(m_right, IconAnchor.UpperRight);
            }
            return point;
        }
    }
    private void Start()
    {
        isStart = true;
        // The collapsed size is captured at Start; expanding adds m_view.minHeight to this height.
        width = m_panel.sizeDelta.x;
        height = m_panel.sizeDelta.y;
        StartCoroutine(UpdateItems());
    }

    public void OnClick()
    {
        // Disabled until the first tween step re-enables it, so rapid clicks can't start
        // overlapping toggles.
        m_openBtn.interactable = false;
        m_upBar.SetActive(!open);
        m_downBar.SetActive(open);
        // Collapsing returns to the stored height in 0.1 s; expanding grows in 0.3 s. For example,
        // height 80 and minHeight 400 give 480.
        float h = open ? height : height + m_view.minHeight;
        float time = open ? 0.1f : 0.3f;
        DOTween.To(() => m_panel.sizeDelta.y, x => {
            m_panel.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, x);
            m_openBtn.interactable = true;
            onRunCall?.Invoke();
        }, h, time).OnComplete(() => {
            onCompleteCall?.Invoke();
        }).SetTarget(m_panel);
        // Flipped after the tween starts, so the arrows and target height above use the state from
        // before the click.
        open = !open;
    }
    // 更新数据
    public void UpdateData()
    {
        foreach (var item in taskItems.Values)
        {
            item.UpdateDisplay();
        }
    }
    // 更新数据
    public void UpdateData(EmpireTaskTarget target)
    {
        // An item must already exist for the target's Sid.
        taskItems[target.Sid].UpdateDisplay(target);
    }
    // 设置数据
    public void SetData(Pair<string, List<EmpireTaskTarget>> task, CallBack0 onCompleteCall, CallBack0 onRunCall)
    {
        m_name.text = task.Key;
        tasks = task.Value;
        StartCoroutine(UpdateItems());
        this.onCompleteCall = onCompleteCall;
        this.onRunCall = onRunCall;
    }
    // 更新内容
    private IEnumerator UpdateItems()
    {
        // Exits unless Start has run and tasks are set.
        if (!isStart || tasks == null) yield break;
        foreach (var task in tasks)
        {
            taskItems.Add(task.Sid, EmpireTaskActivityTaskItem.Create(m_view.transform, task));
            // Yields one frame per item to spread the instantiation out.
            yield return 0;
        }
    }
    // 创建脚本
    public static EmpireTaskActivityTaskTypePanel Create(Transform parent, Pair<string, List<EmpireTaskTarget>> task, CallBack0 onCompleteCall, CallBack0 onRunCall)
    {
        GameObject obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/CommonActivity/EmpireTask/Items/EmpireTaskActivityTaskTypePanel.prefab", parent, false);
        EmpireTaskActivityTaskTypePanel script = obj.GetComponent<EmpireTaskActivityTaskTypePanel>();
        // Runs before Start, so this coroutine exits early and Start later builds the items.
        script.SetData(task, onCompleteCall, onRunCall);
        return script;
    }
}
