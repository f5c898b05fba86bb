/*
 * Abstract base for the overview panel's slot widgets. It holds the serialized UI references the
 * subclasses share, the Show* properties that toggle those objects, the slot Index and an active
 * flag. Its Create factory builds the widget matching a ViewType and returns null for any other
 * value. Subclasses override Active and DisActive and call the base versions so IsActive stays in
 * step.
 */
using UnityEngine;
using System;
using Core;

public abstract class OverviewItem : CmdComponent
{
    [SerializeField] protected UIText title = null;
    [SerializeField] protected UIImage icon = null;
    [SerializeField] protected UIText state = null;
    [SerializeField] protected UIText tip = null;
    [SerializeField] protected UIButton btn = null;
    [SerializeField] protected UIText btn_text = null;
    [SerializeField] protected ProgressBar progress = null;

    /// <summary>
    /// Written by the subclass Create factories after instantiation; Index only reads it.
    /// </summary>
    [SerializeField] protected int index = 0;

    private bool isActive;

    public bool ShowButton
    {
        set
        {
            // Compares with activeSelf first so SetActive runs only on a change; activeSelf
            // ignores whether the parents are active.
            if (value != ShowButton) btn.gameObject.SetActive(value);
        }
        get
        {
            return btn.gameObject.activeSelf;
        }
    }

    public bool ShowTip
    {
        set
        {
            if (value != ShowTip) tip.gameObject.SetActive(value);
        }
        get
        {
            return tip.gameObject.activeSelf;
        }
    }

    public bool ShowState
    {
        set
        {
            if (value != ShowState) state.gameObject.SetActive(value);
        }
        get
        {
            return state.gameObject.activeSelf;
        }
    }

    public bool ShowProgress
    {
        set
        {
            // Toggles the progress bar's parent, hiding its whole container, so the bar must sit
            // under a parent object.
            if (value != ShowProgress) progress.transform.parent.gameObject.SetActive(value);
        }
        get
        {
            return progress.transform.parent.gameObject.activeSelf;
        }
    }
    public int Index
    {
        get
        {
            return index;
        }
    }

    public bool IsActive
    {
        get
        {
            return isActive;
        }
    }

    public virtual void Active()
    {
        isActive = true;
    }
    public virtual void DisActive()
    {
        isActive = false;
    }

    public static OverviewItem Create(ViewType type, Transform parent, int index)
    {
        switch (type)
        {
            case ViewType.Building:
                return BuildingViewItem.Create(parent, index);
            case ViewType.Recruit:
                return RecruitViewItem.Create(parent, index);
            case ViewType.Technology:
                return TechnologyViewItem.Create(parent, index);
            case ViewType.March:
                return MarchViewItem.Create(parent, index);
            case ViewType.Task:
                return TaskViewItem.Create(parent, index);
            case ViewType.Supply:
                return SupplyViewItem.Create(parent, index);
            default:
                return null;
        }
    }
}
