/*
 * Hosts a PayGiftPanel below an 80-unit top margin. SetInitParams can pass a starting page index,
 * which Start clamps at zero before telling the panel to build its pages and jump to that index.
 */
using UnityEngine;
using UnityEngine.UI;

public class PayGiftWindow : UIWindow
{
    [SerializeField]
    RectTransform parent = null;

    PayGiftPanel gift_Panel = null;

    int index = 0;

    protected override void Awake()
    {
        base.Awake();
        backButton.onClick.AddListener(this.Close);

        gift_Panel = PayGiftPanel.Create();
        (gift_Panel.transform as RectTransform).offsetMax = new Vector2(0, -80);
        gift_Panel.transform.SetParent(parent, false);
    }

    protected override void Start()
    {
        base.Start();
        // A negative index is clamped to 0. A missing index also stays 0.
        index = index < 0 ? 0 : index;
        gift_Panel.UpdateData(index);
    }

    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);
        if (args.Length > 0)
        {
            // Needs a boxed int; any other type throws InvalidCastException.
            index = (int)args[0];
        }
    }
}
