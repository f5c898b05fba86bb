/*
 * Drives an on-screen arrow that points from a given map position toward the floor point under
 * this panel, with a label showing the distance. Awake casts a ray from the panel's screen
 * position through the map camera onto the floor layer and stores the hit point. UpdatePosition
 * measures from that point, offset by MapWorldScene's position, and skips any work when neither
 * point has changed. The panel is shown only at a distance of 15 or more. Clicking re-enters the
 * map at the player's world coordinates and clears map handlers.
 */
using UnityEngine;

public class MapBaseDistancePanel : MonoBehaviour
{
    [SerializeField]
    private RectTransform arrow_rt = null;
    [SerializeField]
    private Core.UIText position_Txt = null;

    //把实际空间分割为3行4列来显示箭头指向
    private const byte screen_X_Count = 3;
    private const byte screen_Y_Count = 4;

    private Vector2 firstPs;
    private Vector2 secondPs;
    private Camera gameCamera = null;
    private float offect_Width;
    private float offect_Height;
    private Vector2 ui_center;
    private RectTransform theRt;
    private Vector2 offectPs;

    private void Awake()
    {
        firstPs = Vector2.zero;
        secondPs = Vector2.zero;

        theRt = transform as RectTransform;

        offect_Width = theRt.sizeDelta.x / 2;
        offect_Height = theRt.sizeDelta.y / 2;

        //屏幕大小
        gameCamera = GameObject.Find("MapCamera").GetComponent<Camera>();
        Vector2 resolution = UIManager.Instance.CurrentStageResolution;
        ui_center = new Vector2(resolution.x * 0.5f, resolution.y * 0.5f - 100);
        //屏幕交点坐标
        Vector2 screenPs = UIManager.Instance.UICamera.WorldToScreenPoint(transform.position);
        //屏幕交点坐标转世界坐标
        RaycastHit hit;
        Ray ray = gameCamera.ScreenPointToRay(screenPs);
        // If the ray misses the floor, offectPs keeps its default of zero.
        if (Physics.Raycast(ray, out hit, 1000f, (int)MapEnumManager.FloorMask))
        {
            offectPs = new Vector2(hit.point.x, hit.point.z);
        }
    }

    public void UpdatePosition(float x1,float y1)
    {
        //角色类坐标点
        Vector2 objectPs = new Vector2(x1, y1);
        Vector2 targetPs = new Vector2(offectPs.x - MapWorldScene.Instance.transform.position.x, offectPs.y - MapWorldScene.Instance.transform.position.z);

        // Skips recomputing the arrow when neither the object position nor the target has moved.
        if (firstPs == objectPs && secondPs == targetPs) return;

        firstPs = objectPs;
        secondPs = targetPs;

        //超出距离范围时显示箭头
        int distance_100 = Mathf.FloorToInt(Vector2.Distance(objectPs, targetPs));
        // Example: a distance of 37.8 floors to 37, which is at least 15, so the arrow is shown.
        if (distance_100 >= 15)
        {
            gameObject.SetActive(true);

            //箭头角度
            float angle = 180 - UtilsApplication.GetPointRangle(firstPs, secondPs) - 45;

            //更改箭头方向
            arrow_rt.localEulerAngles = new Vector3(0, 0, angle);
            // Integer division happens before rounding, so 37 / 5 gives 7 in the label.
            position_Txt.text = (Mathf.CeilToInt(distance_100 / 5)).ToString();
        }
        else
        {
            // Below 15 the whole panel is hidden; it is shown again once a later update reaches
            // 15.
            gameObject.SetActive(false);
        }
    }

    public void OnClick()
    {
        MapManager.Instance.EnterMap((int)Player.Instance.WorldX, (int)Player.Instance.WorldY, false);
        Core.SingletonBehaviour<MapEventControl>.Instance.ClearMaphandle();
    } 
}
