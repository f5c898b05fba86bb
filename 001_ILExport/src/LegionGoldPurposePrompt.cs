/*
 * A prompt with two shortcuts: each button closes the prompt first and then opens either the
 * legion tech window or the payment window on its gold page.
 */
using Core;
using UnityEngine;
using UnityEngine.EventSystems;

public class LegionGoldPurposePrompt : UIPrompt, IPointerClickHandler
{
    [SerializeField]
    private UIButton closeBtn = null;

    [SerializeField]
    private UIButton tecBtn = null;

    [SerializeField]
    private UIButton recBtn = null;

    protected override void Awake()
    {
        base.Awake();
        closeBtn.onClick.AddListener(Close);
        tecBtn.onClick.AddListener(Onclick_Tec);
        recBtn.onClick.AddListener(Onclick_Rec);
    }

    //屯首宝 ->宝石套组
    private void Onclick_Tec()
    {
        Close();
        UIManager.Instance.ShowWindow(WINDOW_DEF.LegionTechMainWindow);
    }

    //黑宝石  -》黑宝石充值
    private void Onclick_Rec()
    {
        Close();
        UIManager.Instance.ShowWindow(WINDOW_DEF.PayWindow, PayWindow.PageIndex.Gold);
    }

    public static void Show()
    {
        UIPrompt.Show("UPrefabs/Window/Legion/LegionGoldPurposePrompt.prefab");
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // pointerEnter equals this object only when the click lands on the prompt's own background
        // rather than a child control, so a click outside the panel closes it.
        if (eventData.pointerEnter == this.gameObject)
            Close();
    }
}
