/*
 * Builds the achievement screen inside a scroll view, with one header item and one expandable
 * detail view for each achievement mission type. Both are keyed by the type's Sid and parented
 * under the same content transform. Clicking a header opens its view, closes it again, or swaps it
 * for another type's view, and vertical scrolling stays off while any view is open. The
 * "AchievementRefresh" command passes an Achievement on to the header and the view for its type.
 */
using Core;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class AchievementPanel : CmdComponent
{
    [SerializeField]
    private RectTransform content = null;

    [SerializeField]
    private UIScrollRect scroll = null;

    /// <summary>
    /// Header items keyed by MissionType Sid, filled in the same loop as views so both dictionaries
    /// always hold the same keys.
    /// </summary>
    private Dictionary<ushort, AchievementTypeItem> items = new Dictionary<ushort, AchievementTypeItem>();

    private Dictionary<ushort, AchievementShowView> views = new Dictionary<ushort, AchievementShowView>();

    /// <summary>
    /// Header whose view is currently open, or null when none is; its state picks which of the
    /// three click branches runs.
    /// </summary>
    private AchievementTypeItem currentType = null;

    [SerializeField]
    public float moveTime = 0.5f;

    protected override void Awake()
    {
        base.Awake();

        this.RegistCmd("AchievementRefresh");

        // Runs in Awake, so every view exists before Start assigns MaxHeight.
        UpdateShow();
    }

    private void Start()
    {
        // Caps detail view height at the viewport height minus 170; a 900-unit viewport gives 730.
        AchievementShowView.MaxHeight = scroll.viewport.rect.height - 170;
    }

    public void UpdateShow()
    {
        // Unity's Destroy takes effect at the end of the frame, so the old children still sit
        // under content while the new ones are added.
        ClearAll();
        items.Clear();
        views.Clear();

        var missions = MissionType.GetAchievementTypes();

        foreach (var type in missions)
        {
            // Dictionary.Add throws on a repeated key, so two types sharing a Sid would stop the
            // build partway.
            items.Add(type.Sid, AchievementTypeItem.Create(content, type, OnClickTypeItem));

            views.Add(type.Sid, AchievementShowView.Create(content, type));
        }
    }

    public void OnClickTypeItem(AchievementTypeItem typeItem)
    {
        ShowMask();

        if (currentType == null)
        {
            scroll.vertical = false;

            // Negating the header's y scrolls it to the content origin; a header at y = -300 gives
            // a target of 300, tweened over moveTime seconds.
            content.DOAnchorPosY(-typeItem.RectT.anchoredPosition.y, moveTime);

            views[typeItem.Type.Sid].Show(true, DisMask);

            currentType = typeItem;

            currentType.ShowOpen(true);
        }
        else
        {
            // Clicking the open header closes it, and scrolling is re-enabled only in the close
            // callback, after the animation.
            if (currentType.Type.Sid == typeItem.Type.Sid)
            {
                views[typeItem.Type.Sid].Show(false, () =>
                {
                    scroll.vertical = true;

                    DisMask();
                });

                currentType.ShowOpen(false);

                currentType = null;
            }
            else
            {
                // Switching types opens the new view and updates currentType only inside the close
                // callback, so until then currentType still refers to the old item; scrolling
                // stays off and content is not re-tweened.
                currentType.ShowOpen(false);

                views[currentType.Type.Sid].Show(false, () =>
                {
                    currentType = typeItem;

                    views[typeItem.Type.Sid].Show(true, null);

                    currentType.ShowOpen(true);
                });
            }
        }
    }

    private void Refresh(Achievement achievement)
    {
        // The cast Type must equal a Sid built in UpdateShow, or the indexer throws
        // KeyNotFoundException.
        items[(ushort)achievement.Type].Refresh(achievement);
        views[(ushort)achievement.Type].Refresh(achievement);
    }

    private void DisMask()
    {
    }

    private void ShowMask()
    {
    }

    private void ClearAll()
    {
        int count = content.childCount;
        // Walks backwards so child indices stay valid while objects are destroyed.
        for (int i = count - 1; i >= 0; i--)
            Destroy(content.GetChild(i).gameObject);
    }

    public static GameObject Create(Transform parent)
    {
        var go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Achievement/AchievementPanel.prefab", null, false);

        // worldPositionStays false keeps the prefab's local layout under the new parent.
        go.transform.SetParent(parent, false);

        return go;
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        switch (cmd)
        {
            case "AchievementRefresh":

                // The as cast yields null when args[0] is not an Achievement.
                Refresh(args[0] as Achievement);

                break;
        }
    }

}
