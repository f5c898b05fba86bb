/*
 * Drives a PinchZoom component from command messages: it pans and zooms the map onto a building or
 * area, keeps the zoom viewport in step with whether UI windows are open, and locks or unlocks
 * manual zooming. Each building command frames its target inside the strip between the window
 * title and the bottom panel. It shows an input mask during the animated move and, on completion,
 * dispatches a matching completion command. Opening a building saves the prior content position
 * and scale in openRecord so the recover command can animate back to them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Core;

[RequireComponent(typeof(PinchZoom))]
public class PinchZoomHelpler : CmdComponent
{
    [SerializeField]
    protected GroundLayer _groundLayer;

    /// <summary>
    /// 窗口状态下的窗口标题的高度
    /// </summary>
    [Header("窗口状态下的窗口标题的高度")]
    [SerializeField]
    protected float _windowTitleHeight = 136;
    /// <summary>
    /// 窗口状态下的下部面板的高度
    /// </summary>
    [Header("窗口状态下的下部面板的高度")]
    [SerializeField]
    protected float _windowBottomPanelHeight = 808;

    protected PinchZoom _pinchZoom;

    /// <summary>
    /// Visible strip between the bottom panel and the window title, in this object's local space;
    /// set once in Start, so later resizes don't change it.
    /// </summary>
    protected Rect _hollowRect;

    /// <summary>
    /// Set only by OpenBuilding and cleared once consumed by a matching recover command; null means
    /// no saved state.
    /// </summary>
    protected MoveDataRecord openRecord;

    protected override void Awake()
    {
        base.Awake();
        // RequireComponent guarantees the PinchZoom exists, so the other methods use it without a
        // null check.
        _pinchZoom = GetComponent<PinchZoom>();
    }

    protected void Start()
    {
        this.RegistCmd("MainScene_PreOpenBuilding");
        this.RegistCmd("MainScene_PreHintBuilding");
        this.RegistCmd("MainScen_FastHintBuilding");
        this.RegistCmd("MainScene_FoucsArea");
        this.RegistCmd("UI_ShowWindow");
        this.RegistCmd("UI_CloseWindow");
        this.RegistCmd("MainScene_RecoverBuildingState");
        this.RegistCmd("NewGuide_Disabled_Scroll");
        UpdatePinchZoomViewPort();
        // The hollow rect needs UIManager's WindowRoot and this transform's final layout, so it is
        // computed here rather than in Awake.
        _hollowRect = ClacHollowWorldRect();
    }

    protected void OpenBuilding(BuildingOpenArgment argment)
    {
        // The windowed viewport is set before moving because the target content is shown between
        // the title and bottom panel.
        ToWindowedState();
        Vector2 contentAnchoredPosition;
        float scale;
        ClacBuildingPosition(argment.BuildingSize, argment.BuildingOffset, out contentAnchoredPosition, out scale);
        _pinchZoom.SetCenterPoint(argment.BuildingWorldPosition);
        // Captured before MoveTo starts, so the record holds the content position and scale from
        // before the zoom-in.
        openRecord = new MoveDataRecord
        {
            buildingType = argment.Type,
            locNumber = argment.LocNumber,
            AnchoredPosition = _pinchZoom.UIContent.anchoredPosition,
            Scale = _pinchZoom.UIContent.localScale,
            MoveSpeedOfPerPixel = argment.SpeedOfPerPixel,
            ScaleSpeed = argment.ScaleSpeed,
        };

        // The mask blocks input for the whole animation; the completion callback is the only place
        // it is hidden again.
        UIManager.Instance.ShowMask(null, 0);
        _pinchZoom.MoveTo(contentAnchoredPosition, new Vector3(scale, scale, 1), argment.SpeedOfPerPixel, argment.ScaleSpeed, () =>
        {
            CMDCenter.DispatchCmd("MainScene_PreOpenBuilding_Complete", argment.Type, argment.LocNumber);
            // Window count may have changed during the move, so the viewport is re-evaluated.
            UpdatePinchZoomViewPort();
            UIManager.Instance.HideMask();
        });
    }

    protected void HintBuilding(BuildingHintArgment argment)
    {
        ToWindowedState();
        Vector2 contentAnchoredPosition;
        float scale;
        ClacBuildingPosition(argment.BuildingSize, argment.BuildingOffset, out contentAnchoredPosition, out scale);
        _pinchZoom.SetCenterPoint(argment.BuildingWorldPosition);

        UIManager.Instance.ShowMask(null, 0);
        _pinchZoom.MoveTo(contentAnchoredPosition, new Vector3(scale, scale, 1), argment.SpeedOfPerPixel, argment.ScaleSpeed, () =>
        {
            CMDCenter.DispatchCmd("MainScene_PreHintBuilding_Complete", argment.FlowID);
            UpdatePinchZoomViewPort();
            UIManager.Instance.HideMask();
        });
    }

    protected void FastHintBuilding(BuildingFastHintArgment argment)
    {
        ToWindowedState();
        Vector2 contentAnchoredPosition;
        float scale;
        ClacBuildingPosition(argment.BuildingSize, argment.BuildingOffset, out contentAnchoredPosition, out scale);
        _pinchZoom.SetCenterPoint(argment.BuildingWorldPosition);

        UIManager.Instance.ShowMask(null, 0);
        // Fixed tiny speeds replace the argument's speeds, so the move finishes almost at once;
        // completion reports the same command as HintBuilding.
        _pinchZoom.MoveTo(contentAnchoredPosition, new Vector3(scale, scale, 1), 0.00001f, 0.01f, () =>
        {
            CMDCenter.DispatchCmd("MainScene_PreHintBuilding_Complete", argment.FlowID);
            UpdatePinchZoomViewPort();
            UIManager.Instance.HideMask();
        });
    }

    /// <summary>
    /// args[0] is the world point; the optional args[1] is the content point and the optional
    /// args[2] is the target scale.
    /// </summary>
    protected void FoucsArea(object[] args)
    {
        UpdatePinchZoomViewPort();
        var worldPos = (Vector3)args[0];
        var contentPos = args.Length > 1 ? (Vector2)args[1] : UIManager.Instance.CurrentStageResolution * 0.5f;
        // The default content point is half the stage resolution with y negated. For example, a
        // 1080x1920 stage gives (540, -960).
        if (args.Length <= 1)
        {
            contentPos.y *= -1;
        }
        var scale = args.Length > 2 ? (Vector3)args[2] : new Vector3(1, 1, 1);

        UIManager.Instance.ShowMask(null, 0);
        _pinchZoom.MoveTo(worldPos, contentPos, scale, 0.0004f, 1, () =>
         {
             // The original argument array is echoed back, so listeners can tell which focus
             // request finished.
             CMDCenter.DispatchCmd("MainScene_FoucsAreaComplete", args);
             UIManager.Instance.HideMask();
         });
    }

    protected void RecoverBuildingZoomState(object[] args)
    {
        ToNormalState();
        BuildingType buildingType = (BuildingType)args[0];
        var locNumber = Convert.ToByte(args[1]);
        // The saved zoom is restored only if the type and location number match the building that
        // was opened. Otherwise the caller must supply args[2] to args[6] with those exact types,
        // since the unboxing casts would throw.
        if (openRecord != null && openRecord.buildingType == buildingType && openRecord.locNumber == locNumber)
        {
            _pinchZoom.MoveTo(openRecord.AnchoredPosition,
                      openRecord.Scale,
                      openRecord.MoveSpeedOfPerPixel, openRecord.ScaleSpeed, null);
            // Clearing the record stops a second recover call from reusing stale state.
            openRecord = null;
        }
        else
        {
            Vector3 centerViewWorldPosition = (Vector3)args[2];
            _pinchZoom.SetCenterPoint(centerViewWorldPosition);
            Vector2 anchorPosition = (Vector2)args[3];
            Vector3 localScale = (Vector3)args[4];
            float permovePixelSpeed = (float)args[5];
            float scaleSpeed = (float)args[6];
            _pinchZoom.MoveTo(anchorPosition, localScale, permovePixelSpeed, scaleSpeed, null);
        }
    }

    protected void UpdatePinchZoomViewPort()
    {
        // Unity's bool conversion also treats a destroyed PinchZoom as false, so nothing happens
        // during teardown.
        if (_pinchZoom)
        {
            if (UIManager.Instance.GetWindowCount() > 0)
            {
                ToWindowedState();
            }
            else
            {
                ToNormalState();
            }
        }
    }

    protected void ToWindowedState()
    {
        UIManager uiManager = UIManager.Instance;
        if (uiManager.Stage != null)
        {
            Vector2 currentStageResolution = uiManager.CurrentStageResolution;
            // The viewport starts above the bottom panel and excludes the title. For example, a
            // 1080x1920 stage with the defaults gives the rect (0, 808, 1080, 976).
            _pinchZoom.ViewPort = new Rect(0, _windowBottomPanelHeight, currentStageResolution.x, currentStageResolution.y - _windowBottomPanelHeight - _windowTitleHeight);
        }
    }

    protected void ToNormalState()
    {
        // Assumes this object has a RectTransform; otherwise the cast throws.
        RectTransform trsf = (RectTransform)transform;
        Vector2 size = trsf.rect.size;
        _pinchZoom.ViewPort = new Rect(0, 0, size.x, size.y);

        if (_groundLayer != null)
        {
            // Corners are derived from the pivot. For example, size 1080x1920 with pivot (0.5,
            // 0.5) gives p0 (-540, -960) and p1 (540, 960), and these are converted to world space
            // for the ground layer.
            Vector3 p0 = new Vector3(-(size.x * trsf.pivot.x), -(size.y * trsf.pivot.y), 0);
            Vector3 p1 = new Vector3(p0.x + size.x, p0.y + size.y, 0);
            _groundLayer.ViewPort = new Rect
            {
                min = transform.TransformPoint(p0),
                max = transform.TransformPoint(p1),
            };
        }
    }

    /// <summary>
    /// 计算建筑缩放与对应的位置
    /// </summary>
    public void ClacBuildingPosition(Vector2 buildingSize, Vector2 buildingOffset, out Vector2 contentAnchoredPosition, out float scale)
    {
        RectTransform rectTrsfOfPinchZoom = (RectTransform)transform;
        Vector2 pinchZoomRectSize = rectTrsfOfPinchZoom.rect.size;
        Vector2 pinchZoomRectMinPoint = new Vector2(pinchZoomRectSize.x * -rectTrsfOfPinchZoom.pivot.x, pinchZoomRectSize.y * -rectTrsfOfPinchZoom.pivot.y);

        Vector2 hollowMinPoint = _hollowRect.min;
        Vector2 hollowMaxPoint = _hollowRect.max;
        Vector2 hollowSize = hollowMaxPoint - hollowMinPoint;

        RectTransform contentTrsf = _pinchZoom.UIContent;
        Vector2 anchorMinPoint = new Vector2(pinchZoomRectSize.x * contentTrsf.anchorMin.x, pinchZoomRectSize.y * contentTrsf.anchorMin.y);

        // Taking the smaller ratio fits the whole building in the hollow. For example, a hollow of
        // 1080x976 and a building of 540x244 give ratios 2 and 4, so the scale is 2. A zero size
        // component gives an infinite ratio, leaving the other axis to decide.
        float scaleOfWidth = hollowSize.x / buildingSize.x;
        float scaleOfHeight = hollowSize.y / buildingSize.y;
        scale = scaleOfWidth < scaleOfHeight ? scaleOfWidth : scaleOfHeight;

        Vector2 scaledBuildingSize = buildingSize * scale * 0.5f;
        // The building is centred horizontally and bottom-aligned vertically: with scale 2 and
        // height 244, the centre sits 244 above the hollow's bottom, shifted by the scaled offset.
        Vector2 CenterPoint = new Vector2(
            (hollowMinPoint.x + hollowMaxPoint.x) * 0.5f + buildingOffset.x * scale,
            hollowMinPoint.y + scaledBuildingSize.y + buildingOffset.y * scale
            );

        // Converts the local-space centre into an anchored position by removing the rect's min
        // corner and the content's anchorMin offset.
        contentAnchoredPosition = CenterPoint - pinchZoomRectMinPoint - anchorMinPoint;
    }

    protected Rect ClacHollowWorldRect()
    {
        // Despite its name, the method returns the rect in this object's local space: WindowRoot's
        // corners, with the panel and title heights trimmed off, go to world space and then into
        // local space.
        RectTransform windowRootTrasf = (RectTransform)UIManager.Instance.WindowRoot;
        Vector2 size = windowRootTrasf.rect.size;
        Vector2 minPoint = new Vector2(-windowRootTrasf.pivot.x * size.x, -windowRootTrasf.pivot.y * size.y);
        return new Rect
        {
            min = transform.InverseTransformPoint(windowRootTrasf.TransformPoint(new Vector3(minPoint.x, minPoint.y + _windowBottomPanelHeight, 0))),
            max = transform.InverseTransformPoint(windowRootTrasf.TransformPoint(new Vector3(minPoint.x + size.x, minPoint.y + size.y - _windowTitleHeight, 0))),
        };
    }

    /// <summary>
    /// Command strings must match the registered ones character for character, including
    /// "MainScen_FastHintBuilding".
    /// </summary>
    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "MainScene_PreOpenBuilding")
        {
            OpenBuilding((BuildingOpenArgment)args[0]);
        }
        else if (cmd == "MainScene_PreHintBuilding")
        {
            HintBuilding((BuildingHintArgment)args[0]);
        }
        else if (cmd == "MainScen_FastHintBuilding")
        {
            FastHintBuilding((BuildingFastHintArgment)args[0]);
        }
        else if (cmd == "MainScene_FoucsArea")
        {
            FoucsArea(args);
        }
        else if (cmd == "UI_ShowWindow")
        {
            // Closing a window re-enables zooming only when the guide counter is zero.
            _pinchZoom.enabled = false;
        }
        else if (cmd == "UI_CloseWindow")
        {
            _pinchZoom.enabled = enbaleScroll == 0;
            UpdatePinchZoomViewPort();
        }
        else if (cmd == "NewGuide_Disabled_Scroll")
        {
            // true increments and false decrements the counter, so nested disable requests must
            // each be paired before zooming comes back.
            enbaleScroll = (bool)args[0] ? ++enbaleScroll : --enbaleScroll;
            _pinchZoom.enabled = enbaleScroll == 0;
        }
        else if (cmd == "MainScene_RecoverBuildingState")
        {
            RecoverBuildingZoomState(args);
        }
    }

    /// <summary>
    /// Unity calls this on layout size changes; the viewport follows, but _hollowRect does not.
    /// </summary>
    protected void OnRectTransformDimensionsChange()
    {
        UpdatePinchZoomViewPort();
    }

    /// <summary>
    /// Snapshot of which building was opened and the content state and speeds to restore when it
    /// closes.
    /// </summary>
    protected class MoveDataRecord
    {
        public BuildingType buildingType;
        public byte locNumber;
        public Vector2 AnchoredPosition;
        public Vector3 Scale;
        public float MoveSpeedOfPerPixel;
        public float ScaleSpeed;
    }

    /// <summary>
    /// Counter of active scroll-disable requests; manual zooming is enabled only while it is zero.
    /// </summary>
    protected int enbaleScroll = 0;
}
