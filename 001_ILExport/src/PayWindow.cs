/*
 * A pay window with gift and gold pages, switched by a radio button group. The clicked button's
 * Index is passed as a byte to the page group's ShowPanel. SetInitParams can preselect a page: it
 * reads a PageIndex from the first argument and selects the matching button.
 */
using UnityEngine;

public class PayWindow : UIWindow
{
    /// <summary>
    /// These values double as button and panel indices, so their order must match the button group
    /// and the page group.
    /// </summary>
    public enum PageIndex : byte { Gift = 0, Gold = 1 }

    /// <summary>
    /// 按钮集
    /// </summary>
    [SerializeField] Buttongroup buttonGroup = null;
    /// <summary>
    /// 窗口集
    /// </summary>
    [SerializeField] PageGroupPanel current_Panel = null;

    protected override void Awake()
    {
        base.Awake();
        backButton.onClick.AddListener(Close);
        //按钮组注册监听
        buttonGroup.listener += ButtonGroupEvent;
    }

    protected override void Start()
    {
        base.Start();
    }

    void ButtonGroupEvent(RadioButton btn)
    {
        byte index = (byte)btn.Index;
        ShowPageByKey(index);
    }

    void ShowPageByKey(byte pageNumber)
    {
        current_Panel.ShowPanel(pageNumber);
    }

    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);

        if (args != null && args.Length > 0)
        {
            // args[0] must be a boxed PageIndex or byte; another type throws when unboxed.
            PageIndex pageIndex = (PageIndex)args[0];
            byte tempbyte = (byte)pageIndex;
            buttonGroup.SetSelectBtn(tempbyte);
        }
    }
}
