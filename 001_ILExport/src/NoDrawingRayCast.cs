/*
 * Builds an empty mesh and ignores vertex refreshes, so the graphic only catches raycasts.
 */
using UnityEngine.UI;

/// <summary>
/// 不绘制任何东西、只接收射线（点击）的图形，用作挡住下层输入的透明遮罩
/// </summary>
public class NoDrawingRayCast : Graphic
{
    public override void SetVerticesDirty()
    {
    }

    protected override void OnPopulateMesh(VertexHelper vh)
    {
        vh.Clear();
    }
}
