/*
 * Darkens the screen around a focused building, leaving a hole over it. A MainScene_FoucsBuilding
 * command stores a FoucsArgment and fades the mask in. While that argument is set, each Update
 * turns the building's position, offset and size into a world rect and lays out a centre hole and
 * four surrounding panels. Closing the window named in the argument fades the mask out and clears
 * the argument.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Core;

/// <summary>
/// 建筑物聚焦遮罩脚本
/// </summary>
public class BuildingFoucsMask : CmdComponent
{

    [SerializeField]
    protected CanvasGroup _uiMaskContainer;
    [SerializeField]
    protected RectTransform _uiCenter;
    [SerializeField]
    protected RectTransform _uiLeft;
    [SerializeField]
    protected RectTransform _uiRight;
    [SerializeField]
    protected RectTransform _uiTop;
    [SerializeField]
    protected RectTransform _uiBottom;
    [SerializeField]
    protected Transform _buildingContainer;
    [SerializeField]
    protected Vector2 ExtendSize = new Vector2(40f, 40f);

    /// <summary>
    /// Null when nothing is focused. Update only lays out the mask while this is set.
    /// </summary>
    protected FoucsArgment _argment;
    /// <summary>
    /// A focus request: the building transform, a size and offset in the container's unscaled
    /// units, and the window whose closing ends the focus.
    /// </summary>
    public class FoucsArgment
    {
        public Transform Building { get; protected set; }
        public Vector2 Size { get; protected set; }
        public Vector2 Offset{ get; protected set; }
        public WINDOW_DEF WinSid { get; protected set; }

        public FoucsArgment(Transform building, Vector2 size, Vector2 offset, WINDOW_DEF winSid)
        {
            Building = building;
            Size = size;
            Offset = offset;
            WinSid = winSid;
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    protected void Start()
    {
        this.RegistCmd("UI_CloseWindow_Start");
        this.RegistCmd("MainScene_FoucsBuilding");
    }

    /// <summary>
    /// Converts the world rect to this mask's local space, grows it by ExtendSize on every side,
    /// and then sizes the panels. Example: mask from (-500,-300) to (500,300) and building from
    /// (-100,-50) to (100,50) give a 280x130 hole from (-140,-90) to (140,90), 360-wide left and
    /// right panels, and 210-high top and bottom panels.
    /// </summary>
    public void UpdateFoucsRect(Rect buildingWorldRect)
    {
        Rect maxRect = (transform as RectTransform).rect;
        Vector2 maxMin = maxRect.min;
        Vector2 maxMax = maxRect.max;

        Vector2 min = transform.InverseTransformPoint(buildingWorldRect.min);
        Vector2 max = transform.InverseTransformPoint(buildingWorldRect.max);


        min -= ExtendSize;
        max += ExtendSize;

        float centerWidth = max.x - min.x;
        float centerHight = max.y - min.y;

        float leftWidth = min.x - maxMin.x;
        float rightWidth = maxMax.x - max.x;
        float bottomHight = maxMax.y - max.y;
        float topHight = min.y - maxMin.y;

        float totalWidth = maxMax.x - maxMin.x;
        // Only the sizes of the left and right panels are set, so their placement comes from their
        // anchors. Their widths are clamped at zero when the hole reaches past the mask.
        _uiCenter.anchoredPosition = (min + max) * 0.5f;
        _uiCenter.sizeDelta        = new Vector2(centerWidth, centerHight);
        _uiLeft.sizeDelta          = new Vector2(leftWidth < 0 ? 0 : leftWidth, centerHight);
        _uiRight.sizeDelta         = new Vector2(rightWidth < 0 ? 0 : rightWidth, centerHight);
        // bottomHight is the gap above the hole and sizes the top panel; topHight is the gap below
        // it and sizes the bottom panel.
        _uiTop.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, 0, bottomHight);
        _uiBottom.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Bottom, 0, topHight);
    }

    public void Show()
    {
        // Killing the running tween first stops a pending Hide completion from deactivating the
        // mask and clearing a newly set argument.
        _uiMaskContainer.DOKill();
        _uiMaskContainer.gameObject.SetActive(true);
        _uiMaskContainer.DOFade(1, 0.5f);
    }

    public void Hide()
    {
        _uiMaskContainer.DOKill();
        // The argument is cleared only after the fade ends, so the hole keeps following the
        // building while the mask fades out.
        _uiMaskContainer.DOFade(0, 0.5f).onComplete = () =>
        {
            _argment = null;
            _uiMaskContainer.gameObject.SetActive(false);
        };
    }

    protected void Update()
    {
        if (_argment != null)
        {
            // Offset and size are scaled by the container's scale so the hole follows zoom, and
            // the size is halved to get half-extents. Example: size 200x100 at scale 2 gives
            // half-extents 200x100.
            Vector3 buildingContainerScale = _buildingContainer.localScale;
            Vector2 pos = _argment.Building.position;
            pos += new Vector2(_argment.Offset.x * buildingContainerScale.x, _argment.Offset.y * buildingContainerScale.y);
            Vector2 size = new Vector2(_argment.Size.x * buildingContainerScale.x, _argment.Size.y * buildingContainerScale.y) * 0.5f;
            Rect worldRect = new Rect() { min = pos - size, max = pos + size, };
            UpdateFoucsRect(worldRect);
        }
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "UI_CloseWindow_Start")
        {
            UIWindow window = args[0] as UIWindow;
            // Only the closing of the window tied to the current focus hides the mask. args[0]
            // must be a UIWindow.
            if (_argment != null && window.Key.Sid == (ushort)_argment.WinSid)
            {
                Hide();
            }
        }
        else if (cmd == "MainScene_FoucsBuilding")
        {
            // A new focus replaces the old one. If the argument is not a FoucsArgment, _argment
            // becomes null and the hole is no longer updated.
            _argment = args[0] as FoucsArgment;
            Show();
        }
    }

}
