/*
 * Lists the preset gambling-coin props as clickable items, and when opened from a gambling window,
 * updates that window's roulette state on close. SetInitParams takes the optional caller and
 * builds the list. Clicking a prop uses it if any are owned, or opens the prop-using window.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

/// <summary>
/// 快捷购买下注界面
/// </summary>
public class QuickBuyBetWindow : UIWindow
{
    [SerializeField] protected ScrollRect scrollView = null;

    /// <summary>
    /// Set only when SetInitParams receives a GamblingWindow as its first argument; otherwise it
    /// stays null and closing just closes.
    /// </summary>
    private GamblingWindow gamblingWindow;

    protected override void Awake()
    {
        base.Awake();
        backButton.onClick.AddListener(() => CloseWindow());
    }

    /// <summary>
    /// 关闭窗口
    /// </summary>
    public void CloseWindow()
    {
        if (gamblingWindow == null)
        {
            Close();
        }
        else
        {
            // The roulette model is enabled only when current coins are at least SignleCion; coins
            // equal to it enable it.
            if (GamblingManager.Instance.GetGamblingCion() < GamblingManager.Instance.GetGamblingInfo().SignleCion)
            {
                gamblingWindow.SetRouletteModelEnabled(false);
            }
            else
            {
                gamblingWindow.SetRouletteModelEnabled(true);
            }

            gamblingWindow.ClearRoulettepressDownTime();
            Close();
        }
    }

    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);

        if (args.Length != 0)
        {
            gamblingWindow = args[0] as GamblingWindow;
        }

        InitScrollView();
    }

    private void InitScrollView()
    {
        var list = Player.Instance.PropMgr.GetPresetProps(CommonCfgType.PROP_GAMBLINGCION);
        // With fewer than five props the background shrinks by 148 for each missing row, so three
        // props make it 296 shorter.
        if (list.Count < 5)
        {
            var size = (background.transform as RectTransform).sizeDelta;
            (background.transform as RectTransform).sizeDelta = new Vector2(size.x, size.y - 148 * (5 - list.Count));
        }
        for (var i = 0; i < list.Count; i++)
        {
            var goPropQuickItem =
                ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Common/Prop/PropQuickItem.prefab", null);
            var compPropQuickItem = goPropQuickItem.GetComponent<PropQuickItem>();
            // Each item calls back into PropOnClick and is parented under the scroll content
            // without keeping its world position.
            compPropQuickItem.OnClick = PropOnClick;
            compPropQuickItem.Prop = list[i];
            compPropQuickItem.transform.SetParent(scrollView.content.transform, false);
        }
    }
    private void PropOnClick(Prop p)
    {
        // A prop with a positive count is used directly; with a count of zero, the using window
        // opens with the byte 1 and the prop.
        if (p.Count > 0)
        {
            new RqtUseProp(p).Exec();
        }
        else
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.PropUsingWindow, (byte)1, p);
        }
    }
}
