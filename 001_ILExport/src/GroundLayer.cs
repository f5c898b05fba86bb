/*
 * Drives parallax sky layers from this ground object's position. Each frame it gives every layer a
 * viewport sharing the ground viewport's top edge and width. It then turns the ground's position
 * inside its movable bounds into a per-axis fraction and hands that fraction to every layer.
 */
using UnityEngine;

public class GroundLayer : MonoBehaviour
{

    [SerializeField]
    protected SkyLayer[] skyLayers;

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

    /// <summary>
    /// 位置变更，状态也跟着变
    /// </summary>
    protected void UpdateState()
    {
        var size = _viewPort.size;
        for (int i = 0, max = skyLayers.Length; i < max; i++)
        {
            SkyLayer skyLayer = skyLayers[i];

            // With a ground viewport from (0,0) to (100,50) and Scale 0.4, the layer gets (0,30)
            // to (100,50).
            skyLayer.ViewPort = new Rect
            {
                min = _viewPort.max - new Vector2(_viewPort.size.x, _viewPort.height * skyLayer.Scale),
                max = _viewPort.max
            };
        }
    }

    protected void Update()
    {
        UpdateState();

        Rect rect = SkyLayer.CalcBounds(transform as RectTransform, _viewPort);
        // The fraction is 0 at the bounds' min edge and 1 at the max edge.
        Vector2 ptInGround = new Vector2((transform.position.x - rect.xMin) / rect.width, (transform.position.y - rect.yMin) / rect.height);

        for (int i = 0, max = skyLayers.Length; i < max; i++)
        {
            skyLayers[i].MovePercent = ptInGround;
        }
    }

}
