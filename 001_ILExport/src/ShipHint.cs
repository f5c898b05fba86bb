/*
 * Handles the building hint for the ship window. Showing the hint dispatches Hint_Show for this
 * transform. Finishing the hint opens the ship window unless the hint was started without a page
 * argument. When the ship window is left, it asks the main scene to restore the building view
 * using this object's BuildingFocusArgments.
 */
using Core;
using UnityEngine;

public class ShipHint : BuildingLocationHint
{
    private const int ShipWindowSid = 367;

    protected int pageIndex = 0;
    protected override void Awake()
    {
        base.Awake();
        this.RegistCmd("MainScene_BackFromBuildingWindow");
    }

    protected override void HandleHint(HintConfig config, params object[] args)
    {
        _isHinting = true;
        CMDCenter.DispatchCmd("Hint_Show", transform, _offset, _size);
        Hint(); 
        // A second argument is cast to int as the page. With one or no arguments, pageIndex
        // becomes -1, and HandleHintComplete then does not open the window.
        pageIndex = args.Length > 1 ? (int)args[1] : -1;
    }

    protected override void HandleHintComplete()
    {
        base.HandleHintComplete();
        CloseHint();
        if(pageIndex != -1)UIManager.Instance.ShowWindow((WINDOW_DEF)ShipWindowSid);
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        switch (cmd)
        {
            //退出窗口
            case "MainScene_BackFromBuildingWindow":
                UIWindow window = args[0] as UIWindow;
                if (window != null && window.Key.Sid == ShipWindowSid)
                {
                    var args2 = GetComponent<BuildingFocusArgments>();
                    CMDCenter.DispatchCmd("MainScene_RecoverBuildingState",
                        0, 0, transform.position, args2.SceneLT, args2.SceneScale, 0.001f, 1f);
                }
                break;
        }
    }
}
