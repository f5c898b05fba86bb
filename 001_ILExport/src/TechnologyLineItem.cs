/*
 * Places one dot or connector piece of a technology tree in UI space and switches its highlight.
 * SetNodeData puts a node on a grid from its tree coordinates, SetLineData sizes a connector from
 * the gap between two tree positions, and IsLight or ShowLight turn the light image on.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;


public class TechnologyLineItem : MonoBehaviour
{
    /// <summary>
    /// Grid spacing in UI units: x moves right by GAP_H per column, and y moves down per row
    /// because TOP_GAP and GAP_V are negative.
    /// </summary>
    public const int LEFT_GAP = 124;
    public const int TOP_GAP = -185;
    public const int GAP_H = 118;
    public const int GAP_V = -210;

    [SerializeField]
    protected Image m_background;
    [SerializeField]
    protected Image m_light;

    public TechnologyTreePos Node { private set; get; }
    
    private bool m_isLight = false;
    public bool IsLight
    {
        set
        {
            // Skips repeated SetActive calls; ShowLight has the same effect as setting this to
            // true.
            if (m_isLight == value)
                return;

            m_isLight = value;
            m_light.gameObject.SetActive(value);
        }
        get
        {
            return m_isLight;
        }
    }

    public void ShowLight()
    {
        if(m_isLight)
        return;

        m_isLight = true;
        m_light.gameObject.SetActive(true);
    }

    public void SetNodeData(TechnologyTreePos data)
    {
        Node = data;

        // Example: x=2, y=1 gives (124+2*118, -185+1*-210) = (360, -395).
        Vector2 pos = new Vector2(LEFT_GAP + data.x*GAP_H, TOP_GAP+ data.y*GAP_V);
        (transform as RectTransform).anchoredPosition = pos;
    }

    public void SetLineData(TechnologyTreePos startpos,TechnologyTreePos endpos)
    {

        int length = 0;

        // A shared column means a vertical line. Example: startpos.y=0 and endpos.y=2 give
        // -210*(0-2)=420, minus 18 is 402; the light image is 20 wide against 14 for the
        // background.
        if (startpos.x == endpos.x)
        {
            length = GAP_V * (startpos.y - endpos.y);
            length -= 18; // 10 * 2 + light Spare 8px（out side）

            (m_background.transform as RectTransform).sizeDelta = new Vector2(14, length);
            (m_light.transform as RectTransform).sizeDelta = new Vector2(20, length);
        }
        else
        {
            // Abs makes the horizontal length independent of order; x values 1 and 3 give
            // 236-18=218.
            length = Mathf.Abs(GAP_H * (startpos.x - endpos.x));
            length -= 18; // 10 * 2 + light Spare 8px（out side）

            (m_background.transform as RectTransform).sizeDelta = new Vector2(length, 14);
            (m_light.transform as RectTransform).sizeDelta = new Vector2(length, 20);
        }
    }
}
