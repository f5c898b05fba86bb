/*
 * Hosts the task tab as one collapsible type panel per entry in the task's TypeDict, stacked under
 * a vertical container. The first UpdateTaskData call creates the panels and hands each of them
 * RefreshHeight and RefreshGroup as callbacks. Later calls only refresh the existing panels, so
 * later entries in TypeDict get no panel. Single-target updates are routed by TaskType, and
 * UpdateTip sets each panel's red point.
 */
using UnityEngine;
using System.Collections.Generic;
using Core;
using UnityEngine.UI;

public class EmpireTaskActivityTaskPanel : MonoBehaviour {

    [SerializeField]
    private RectTransform m_itemPanel = null; // 容器
    [SerializeField]
    private VerticalLayoutGroup m_group = null;

    private EmpireTask empireTask = null;
    private Dictionary<byte, EmpireTaskActivityTaskTypePanel> panelDict;

    /// <summary>
    /// Sums the child heights so the container grows or shrinks with expanding panels; passed as
    /// the tween-completion callback.
    /// </summary>
    private void RefreshHeight()
    {
        int num = m_itemPanel.childCount;
        float height = 0;
        for (int i = 0; i < num; i++)
        {
            height += (m_itemPanel.GetChild(i) as RectTransform).sizeDelta.y;
        }
        m_itemPanel.sizeDelta = new Vector2(m_itemPanel.sizeDelta.x, height);
    }

    /// <summary>
    /// Passed as the per-step callback, so the layout follows a panel while it animates.
    /// </summary>
    private void RefreshGroup()
    {
        m_group.SetLayoutVertical();
    }

    // 更新数据
    public void UpdateTaskData(EmpireTask empireTask)
    {
        this.empireTask = empireTask;
        var taskDict = empireTask.TypeDict;
        if(panelDict == null )
        {
            panelDict = new Dictionary<byte, EmpireTaskActivityTaskTypePanel>();
            foreach (var de in taskDict)
            {
                panelDict.Add(de.Key, EmpireTaskActivityTaskTypePanel.Create(m_itemPanel, de.Value, RefreshHeight, RefreshGroup));
            }
        }
        else
        {
            foreach (var panel in panelDict.Values)
            {
                panel.UpdateData();
            }
        }
    }
    // 更新数据
    public void UpdateTaskData(EmpireTaskTarget target)
    {
        // A panel must exist for the target's TaskType.
        panelDict[target.TaskType].UpdateData(target);
    }

    public void UpdateTip()
    {
        // Skipped until the first UpdateTaskData call, which also creates panelDict.
        if (empireTask == null) return;
        foreach (var de in panelDict)
        {
            de.Value.Point.Tip = empireTask.GetTip(de.Key);
        }
    }
}
