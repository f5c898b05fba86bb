using Core;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AchievementShowView : CmdComponent
{
    [SerializeField]
    public float showTime = 0.5f;

    private MissionType _type;
    public MissionType Type
    {
        get { return _type; }
        set
        {
            _type = value;
        }
    }

    #region UI变量
    [SerializeField]
    private RectTransform scroll = null;
    [SerializeField]
    private RectTransform view = null;
    [SerializeField]
    private RectTransform content = null;
    #endregion

    Dictionary<ushort, AchievementItem> dict = new Dictionary<ushort, AchievementItem>();
    private bool IsShow = false;

    /// <summary>
    /// Static, so the height limit is shared by every view.
    /// </summary>
    public static float MaxHeight = 970;

    protected override void Awake()
    {
        base.Awake();
        
    }

    private void UpdateDisplay()
    {
        var list = Player.Instance.AchievementMgr.GetAchievements((byte)Type.Sid);
        // The dictionary must be emptied before the rebuild, because Add throws on a duplicate
        // Sid.
        dict.Clear();
        ClearAll();

        foreach (var item in list)
        {            
            var achi = AchievementItem.Create(content, item);
            dict.Add(item.Sid, achi);
        }

        content.GetComponent<VerticalLayoutGroup>().SetLayoutVertical();
    }

    private void ClearAll()
    {
        var childCount = content.childCount;
        for (int i = childCount - 1; i >= 0; i--)
        {
            // Destroy is deferred, so the row is detached first to drop it from childCount and
            // layout at once.
            var child = content.GetChild(i);
            child.SetParent(null, false);
            GameObject.Destroy(child.gameObject);
        }
    }

    public void Show(bool isShow, CallBack0 call)
    {
        Debug.Log("MaxSize is " + MaxHeight);
        IsShow = isShow;
        Vector2 targetSize;
        if (isShow)
        {
            //如果没有就重新加载
            if (dict.Count == 0)
            {
                UpdateDisplay();
            }
            LayoutRebuilder.ForceRebuildLayoutImmediate(content);
            // Each row is taken to be 124 units high. The height is clamped to MaxHeight,
            // otherwise the content height is used. The layout is rebuilt first so that height
            // reflects rows created in this same frame.
            targetSize = new Vector2(scroll.sizeDelta.x, (content.childCount * 124f) > MaxHeight ? MaxHeight : content.sizeDelta.y);
            // Scrolls back to the top each time the view opens.
            content.anchoredPosition = new Vector2(content.anchoredPosition.x, 0);
        }
        else
        {
            targetSize = new Vector2(scroll.sizeDelta.x, 0);
        }
        // The callback runs only after the size tween finishes. It does not run if the tween is
        // killed first.
        scroll.DOSizeDelta(targetSize, showTime, false).OnComplete(() =>
        {
            if (call != null)
                call();
        });
    }


    public void Refresh(Achievement achievement)
    {
        // Skipped if no row exists for this Sid, for example before the first
        // Show or after an earlier Refresh has cleared dict.
        AchievementItem row;
        if (this.dict.TryGetValue(achievement.Sid, out row))
            row.Achievement = achievement;
        // Clearing dict forces the next Show to reload the rows even while the view is hidden.
        dict.Clear();
        if (IsShow)
            UpdateDisplay();
    }

    public static AchievementShowView Create(Transform parent, MissionType type)
    {
        GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Achievement/AchievementShowView.prefab");
        AchievementShowView view = go.GetComponent<AchievementShowView>();
        // worldPositionStays is false here, as in AchievementItem.Create.
        view.transform.SetParent(parent, false);
        view.Type = type;

        return view;
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {

    }
}
