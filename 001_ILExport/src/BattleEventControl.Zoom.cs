/*
 * Pinch zoom for the battle camera: it is called step by step while two fingers are down and turns
 * the change in finger spacing into a field-of-view change.
 */
using UnityEngine;

public partial class BattleEventControl
{
    /// <summary>
    /// 多指拖动缩放：step 0 记下两指间距，之后按间距变化比例调整视野（张开拉近），松开一指即结束
    /// </summary>
    void ZoomAction(int step)
    {
        if (Input.touchCount < 2)
        {
            isZoom = false;
            return;
        }

        float distance = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
        // The first step only records the spacing, and so does any step where no spacing has been
        // stored yet.
        if (step == 0 || initDistance <= 0)
        {
            initDistance = distance;
            return;
        }
        if (!isZoom || distance <= 0)
        {
            return;
        }

        // The ratio is old spacing over new spacing, so spreading the fingers from 100 to 200
        // turns a 60 field of view into 30, which zooms in, before the clamp.
        modelCamera.fieldOfView = Mathf.Clamp(modelCamera.fieldOfView * initDistance / distance, minFOV, maxFOV);
        // The spacing is stored again on every step, so each step scales only by the change since
        // the previous one.
        initDistance = distance;
    }
}
