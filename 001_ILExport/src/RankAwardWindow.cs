/*
 * Lists rank-reward groups from one of two sources, chosen by the type of the first init argument.
 * A List of RankAward is drawn as given, with an optional description taken from the second
 * argument. A FixedAwardData has its rank ranges worked out from its keys. Clicking the window's
 * own background closes it.
 */
using UnityEngine;
using Core;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 排名奖励界面
/// </summary>
public class RankAwardWindow : UIWindow, IPointerClickHandler {
    [HeaderAttribute("奖励容器")]
    [SerializeField]
    private VerticalLayoutGroup content = null;
    [HeaderAttribute("奖励的总描述")]
    [SerializeField]
    private UIText desc = null;
    protected override void Awake()
    {
        base.Awake();
        backButton.onClick.AddListener(Close);
    }
    /// <summary>
    /// This property is write-only; setting it just redraws the list.
    /// </summary>
    public ICollection<RankAward> AllAwards
    {
        set { UpdateDisplay(value); }
    }
    /// <summary>
    /// /整个限时模板的
    /// </summary>
    public FixedAwardData FixedAward
    {
        set { UpdateDisplay(value); }
    }
    /// <summary>
    /// 更新展示
    /// </summary>
    /// <param name="datas"></param>
    private void UpdateDisplay(ICollection<RankAward> datas)
    {
        Debug.Log(datas);
        // A null collection leaves the current rows as they are instead of clearing them.
        if (datas == null) return;
        UIUtils.ClearAll(content);
        Debug.Log(datas.Count);
        foreach (RankAward item in datas)
        {
            RankAwardGroup.Create(content, item);
        }
    }
    private void UpdateDisplay(FixedAwardData fixedAward)
    {
        if (fixedAward == null) return;
        UIUtils.ClearAll(content);
        int min = 0;
        int max = 0;
        foreach (var item in fixedAward.RankAwards)
        {
            // Each range starts one past the previous key. Keys 1, 3 and 10 give the ranges 1–1,
            // 2–3 and 4–10, so this needs RankAwards to be in ascending key order.
            min = max + 1;
            max = item.Key;
            RankAwardGroup.Create(content,min, max, item.Value);
        }
    }

    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);
        if (args[0] is List<RankAward>)
        {
            AllAwards = args[0] as List<RankAward>;
            // Any second argument is shown as the overall description, and without one the
            // description is hidden.
            if (args.Length > 1)
            {
                desc.text = args[1].ToString();
                desc.gameObject.SetActive(true);
            }
            else
            {
                desc.gameObject.SetActive(false);
            }
        }
        else if (args[0] is FixedAwardData)
        {
            desc.gameObject.SetActive(false);
            UpdateDisplay(args[0] as FixedAwardData);
        }

    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // The window closes only when the pointer is over the window object itself, not over one
        // of its children.
        if (eventData.pointerEnter == this.gameObject)
        {
            Close();
        }
    }
}
