/*
 * A parallax layer that slides within a range. Setting ViewPort recomputes the range its transform
 * position may take. Setting MovePercent places it at that fraction of the range on each axis,
 * keeping z. GroundLayer reuses the static helpers for its own bounds.
 */
using UnityEngine;

public class SkyLayer : MonoBehaviour
{
    [SerializeField]
    protected float _scale = 1f;
    public float Scale
    {
        get { return _scale; }
    }

    protected Rect _moveBounds;

    protected Rect _viewPort;

    public Rect ViewPort
    {
        get { return _viewPort; }
        set
        {
            _viewPort = value;
            UpdateState();
        }
    }

    protected Vector2 _movePercent;

    public Vector2 MovePercent
    {
        set { _movePercent = value; UpdatePosition(); }
        get { return _movePercent; }
    }

    /// <summary>
    /// 位置变更，状态也跟着变
    /// </summary>
    protected void UpdateState()
    {
        _moveBounds = CalcBounds(transform as RectTransform, _viewPort);
    }

    protected void UpdatePosition()
    {

        transform.position = new Vector3(
            _moveBounds.xMin + _moveBounds.width * _movePercent.x,
            _moveBounds.yMin + _moveBounds.height * _movePercent.y,
            transform.position.z);
    }


    /// <summary>
    /// 裁切区域
    /// </summary>
    public static Rect CalcBounds(RectTransform rectTransform, Rect viewPort)
    {
        Vector2 layerSize = CalcRealSize(rectTransform)*0.5f;
        // With viewport x 0..100 and a layer 300 wide, half is 150, giving an x range of -50..150;
        // a layer smaller than the viewport yields min above max and a negative width.
        return new Rect()
        { min = viewPort.max - layerSize, max = viewPort.min + layerSize };
    }

    /// <summary>
    /// 实际大小
    /// </summary>
    public static Vector2 CalcRealSize(RectTransform rectTransform)
    {
        Vector2 size = rectTransform.rect.size;
        Vector3 bottomLeftPivot = new Vector3(-(size.x * rectTransform.pivot.x), -(size.y * rectTransform.pivot.y));
        Vector3 topRightPivot = new Vector3(bottomLeftPivot.x + size.x, bottomLeftPivot.y + size.y, 0);

        // Both corners are transformed to world space, so the size includes the hierarchy's
        // scaling, unlike rect.size.
        return rectTransform.TransformPoint(topRightPivot) - rectTransform.TransformPoint(bottomLeftPivot);
    }

}
