/*
 * Draws one segment of a path line as a rotated image whose width is snapped to a multiple of 22
 * units. Its fill then shrinks as a moving start point approaches the stored end point.
 */
using UnityEngine;
using UnityEngine.UI;

public class PathLineItem : MonoBehaviour
{
    [SerializeField]
    protected Image m_image;

    private Vector2 endPoint;
    private float length;

    public void SetPath(Vector2 endpt, Vector2 startpt, bool fist = false) {
        endPoint = endpt;
        Vector2 temp = endpt - startpt;

        RectTransform rectTransform = transform as RectTransform;

        if (fist) {
            // The first segment rounds down and the others round to nearest. A 60-unit gap gives
            // 44 for the first segment and 66 otherwise.
            length = Mathf.Floor(temp.magnitude / 22) * 22;
        }
        else {
            length = Mathf.RoundToInt(temp.magnitude / 22) * 22;
        }

        rectTransform.sizeDelta = new Vector2(length, 14);
        rectTransform.anchoredPosition = startpt;
        Vector2 temp2 = temp.normalized;
        float v = Mathf.Asin(temp2.y) * 57.29578f;
        if (temp2.y >= 0)
        {
            v = temp2.x >= 0 ? v : (180 - v);
        }
        else
        {
            v = temp2.x >= 0 ? v : (-180 - v);
        }

        Vector3 euler = rectTransform.localEulerAngles;
        euler.z = v;
        rectTransform.transform.localEulerAngles = euler;
    }

    public void UpdatePath(Vector2 startpt) {
        Vector2 temp = endPoint - startpt;
        // Fill is the remaining distance divided by the snapped length. It starts near 1 and falls
        // toward 0 as startpt reaches the end point.
        m_image.fillAmount = temp.magnitude / length;
    }
}
