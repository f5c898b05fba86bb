/*
 * Draws a straight UI line between two map items. Create instantiates the line prefab under a
 * parent, and SetPosition centres, rotates and stretches it so it runs from one item's anchored
 * position to the other's. Show toggles the line's GameObject, and Angle keeps the last z rotation
 * in degrees.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class ChapterBattleLine : MonoBehaviour
{
    public bool Show
    {
        get { return gameObject.activeSelf; }
        set { gameObject.SetActive(value); }
    }
    public float Angle = 0;

    public void SetPosition(BattleMapItem startPoint, BattleMapItem endPoint)
    {
        RectTransform rect = this.transform as RectTransform;
        Vector2 start = (startPoint.transform as RectTransform).anchoredPosition;
        Vector2 end = (endPoint.transform as RectTransform).anchoredPosition;

        //设置位置
        rect.anchoredPosition = (start + end) / 2;

        //计算长度
        float dis = Vector2.Distance(start, end);

        //计算角度
        Angle = UIUtils.GetAngle(startPoint.transform as RectTransform, endPoint.transform as RectTransform);
        // The midpoint, width and angle all come from the two anchored positions; for example,
        // (0,0) to (30,40) gives a centre of (15,20) and a width of 50.
        rect.eulerAngles = new Vector3(0, 0, Angle);

        //设置长度
        rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, dis);

        Debug.LogFormat("起点：{0}，终点：{1}，角度：{2}，长度：{3}。", start, end, Angle, dis);
    }

    public static ChapterBattleLine Create(Transform parent, BattleMapItem startPoint, BattleMapItem endPoint)
    {
        // The prefab is loaded synchronously and instantiated with worldPositionStays false;
        // SetPosition must follow before the line is placed.
        ChapterBattleLine line = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/ChapterBattle/ChapterRoute/ChapterBattleLine.prefab", parent, false).GetComponent<ChapterBattleLine>();

        line.SetPosition(startPoint, endPoint);

        return line;
    }
}
