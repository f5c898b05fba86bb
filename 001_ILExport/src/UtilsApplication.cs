/*
 * Static helpers for angles, random chance, frame rate, screen coordinates, action-point checks
 * and rounding. None of them keeps state of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class UtilsApplication
{
    /// <summary>获得角度与目标点之间看向的欧拉角</summary>
    public static float GetLookAtEuler(Transform originalTr, Vector3 targetPoint)
    {
        // Vector3.Angle is unsigned, so the result is 0–180 degrees and does not tell whether the
        // target is to the left or right.
        Vector3 des = (targetPoint - originalTr.position).normalized;
        float euler = Vector3.Angle(originalTr.forward, des);
        return euler;
    }

    public static bool IsPercentPrize(int percentValue)
    {
        // The int overload of Range excludes 100, giving 0–99, so percentValue 30 succeeds on 30
        // of 100 outcomes. A value of 0 or less never succeeds, and 100 or more always does.
        int rd = UnityEngine.Random.Range(0, 100);
        if(rd < percentValue)
        {
            return true;
        }
        return false;
    }

    public static int GetFrameRate()
    {
        // A value of -1 is Unity's platform-default setting, reported here as 60.
        return (Application.targetFrameRate == -1 ? 60 : Application.targetFrameRate);
    }

    public static Vector2 WorldToScreenPoint(RectTransform parent, Vector3 vector, Camera camera)
    {
        // This needs a GameObject named Stage that carries a CanvasScaler.
        CanvasScaler scaler = GameObject.Find("Stage").GetComponent<CanvasScaler>();
        float width = scaler.referenceResolution.x;
        float height = scaler.referenceResolution.y;
        // Scale of the canvas against its reference resolution, weighting the width and height
        // ratios by matchWidthOrHeight. For example, screen 1920×1080, reference 960×540 and match
        // 0.5 give 2, so screen positions are halved into reference units.
        float shrinkValue = (Screen.width * 1f) / scaler.referenceResolution.x * (1 - scaler.matchWidthOrHeight) + (Screen.height * 1f) / scaler.referenceResolution.y * scaler.matchWidthOrHeight;

        Vector2 pos = RectTransformUtility.WorldToScreenPoint(camera, vector);

        var pos2 = new Vector2(pos.x / shrinkValue, pos.y / shrinkValue);

        Vector2 localPos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(parent, pos, camera, out localPos);
        return pos2;
    }

    public static bool ActionPointIsOk(byte actionPoint)
    {
        Debug.LogFormat("player actionPoint is {0}", actionPoint);
        // When the player is short of points, a tip is shown, the action recovery window opens,
        // and the caller gets false.
        if(Player.Instance.ActionPoints < actionPoint)
        {
            TipsCoontrol.Show(Language.Trans("##3107"), 24);
            ushort windowParam = 5111;
            UIManager.Instance.ShowWindow(WINDOW_DEF.ActionRecoveryWindow, windowParam);
            return false;
        }

        return true;
    }

    /// <summary>获得两点之间的角度</summary>
    public static float GetPointRangle(Vector2 firstPs, Vector2 secondPs)
    {
        //　xVertical、yVertical为两点在x轴、y轴方向上的距离
        float xVertical = Mathf.Abs(firstPs.x - secondPs.x);        
        float yVertical = Mathf.Abs(firstPs.y - secondPs.y);
        // Both arguments are absolute distances, so this is the angle from the +y axis, in [0,
        // π/2]. The branches below extend it to a clockwise angle from +y covering 0–360.
        float rangle = Mathf.Atan2(xVertical, yVertical);           //　atan2(y, x)返回的弧度取值范围是[-pi, pi]

        if(secondPs.x >= firstPs.x)
        {
            if(secondPs.y < firstPs.y)
            {
                // For example, first (0,0) and second (0,-1) give 0, then π, so 180 degrees;
                // second (-1,0) takes the 2π branch, giving 270.
                rangle = Mathf.PI - rangle;
            }
        }
        else
        {
            if(secondPs.y >= firstPs.y)
            {
                rangle = Mathf.PI * 2 - rangle;
            }
            else
            {
                rangle = Mathf.PI + rangle;
            }
        }
        rangle = rangle * 180 / Mathf.PI;
        return rangle;
    }

    public static float FloatFormat(float value, int count)
    {
        int power = 1;
        for(int i = 0; i < count; ++i)
        {
            power *= 10;
        }

        // For example, 3.14159 with count 2 rounds 314.159 to 314 and returns 3.14. Mathf.Round
        // sends an exact .5 to the even neighbour.
        float result = Mathf.Round(value * power) * 1f / power;
        return result;
    }
}
