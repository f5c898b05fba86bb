/*
 * Places a pointer for a mission target. When the target's screen point falls inside the visible
 * area minus top and bottom padding, the pointer is parked off screen. Otherwise it is placed at
 * the edge in the target's direction, and its arrow is turned toward the target. Positions are in
 * the local space of the mover's parent, measured from its centre.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionGuideItem : MonoBehaviour {

    const int PaddingTop = 160;
    const int PaddingBottom = 150;
    [SerializeField]
    protected RectTransform m_moveControl = null;
    [SerializeField]
    protected RectTransform m_arrowIcon = null;
    protected Vector2 outScreenPoint = new Vector2(-500, -500);

    public void SetTarget(Vector2 screenPoint) {
        Vector2 point = Vector2.zero;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(m_moveControl.parent as RectTransform, screenPoint, UIManager.Instance.UICamera, out point);

        Vector2 size = UIManager.Instance.CurrentStageResolution * 0.5f;

        // The visible area is half the stage resolution in each direction, with 160 units cut from
        // the top and 150 from the bottom.
        if (Mathf.Abs(point.x) <= size.x && point.y <= size.y - PaddingTop && point.y >= -size.y + PaddingBottom) {
            m_moveControl.anchoredPosition = outScreenPoint;
            return;
        }

        Vector2 dir = point;
        dir.Normalize();
        float angle = (Mathf.Asin(dir.y) * 57.29578f);
        // Asin only gives -90..90 degrees, so targets on the left are mirrored. For dir (-0.6,
        // 0.8), asin gives 53.13, which becomes 180 - 53.13 = 126.87.
        angle = dir.x > 0 ? angle : ((dir.y > 0) ? 180 : -180) - angle;

        m_arrowIcon.localEulerAngles = new Vector3(0, 0, angle);

        Vector2 temp = Vector2.zero;
        if (dir.y == 0) {
            temp.x = (dir.x > 0) ? size.x : -size.x;
        } else if (dir.x == 0) {
            temp.y = (dir.y > 0) ? (size.y - PaddingTop) : -size.y + PaddingBottom;
        } else {
            // Two scale factors are compared, one for the vertical limit and one for the
            // horizontal limit. The smaller one decides whether the pointer sits on the top or
            // bottom line or on the left or right side.
            float value = (size.y - PaddingTop - PaddingBottom) / dir.y;
            value = Mathf.Abs(value);

            float value2 = size.x / dir.x;
            value2 = Mathf.Abs(value2);

            if (value <= value2) {
                temp.y = (dir.y > 0) ? (size.y - PaddingTop) : -size.y + PaddingBottom;
                temp.x = dir.x * value;
            } else {
                temp.x = (dir.x > 0) ? size.x : -size.x;
                temp.y = dir.y * value2;
            }
        }

        m_moveControl.anchoredPosition = temp;
    }

    public void MoveOutScreen() {
        // Parks the pointer further left than the (-500, -500) spot that SetTarget uses.
        m_moveControl.anchoredPosition = new Vector2(-3000f, 0);
    }
}
