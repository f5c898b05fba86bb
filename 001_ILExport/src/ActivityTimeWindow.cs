/*
 * Window that lists fixed activities by category tab. The button group's listener passes the
 * selected button index as a type to UpdateDisplay. UpdateDisplay moves the content back to local
 * y 0, clears it, and creates one ActivityTimeGroup per list returned for that type.
 */
using UnityEngine;
using UnityEngine.UI;
using HotIL;
using Core;

public class ActivityTimeWindow : UIWindow
{
    [SerializeField]
    private Transform content=null;
    [SerializeField]
    private Buttongroup btngroup = null;
    /// <summary>
    /// The default tab is 1; SetInitParams can replace it before Start selects it.
    /// </summary>
    private int index = 1;
    protected override void Awake()
    {
        base.Awake();
        btngroup.listener += SelectBtn;
        backButton.onClick.AddListener(Close);
    }

    protected override void Start()
    {
        base.Start();
        btngroup.SetSelectBtn(index);
    }

    public void SelectBtn(RadioButton btn)
    {
        UpdateDisplay((byte)btn.Index);
    }

    private void UpdateDisplay(byte type)
    {
        content.localPosition = new Vector3(content.localPosition.x, 0, content.localPosition.z);
        UIUtils.ClearAll(content);
        var dictList = FixedActivityData.GetFixedDatasByType(type);
        foreach (var list in dictList)
            ActivityTimeGroup.Create<FixedActivityData>(content, list);
    }

    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);
        // args[0] must hold a boxed byte, because unboxing any other boxed type to byte throws
        // InvalidCastException.
        index = (byte)args[0];
    }
}
