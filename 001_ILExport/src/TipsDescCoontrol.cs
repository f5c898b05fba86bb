/*
 * Shows a tooltip box near a screen point, filled either with a title and description or with a
 * RectTransform the caller supplies. The Show overloads instantiate the tip prefab under the UI
 * hint root and fill in its fields. Nothing is laid out until Start calls UpdateDisplay.
 * UpdateDisplay sets the box width to the screen width minus 90 and grows its height to fit the
 * content. DoLayout then places the box above, at or below the point according to the direction,
 * and switches sides when the box would leave the screen. Hero and equipment award icons open
 * preview windows instead of a tip. HandlerMask destroys the tip.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class TipsDescCoontrol : MonoBehaviour {
    
    [SerializeField]
    private Text m_infoText;
    
    [SerializeField]
    private Text m_nameText;
    
    [SerializeField]
    private Image m_line_1;
    
    [SerializeField]
    private Image m_line_2;

    [SerializeField]
    private RectTransform m_contentRect;
    
    [SerializeField]
    private RectTransform m_relation;

    /// <summary>
    /// These are the direction values for dircetion. Any other value skips placement unless the box
    /// is taller than half the screen.
    /// </summary>
    public const byte TOP = 0;
    public const byte MIDDLE = 1;
    public const byte BOTTON = 2;

    private string title;   // 标题
    private string desc; // 描述
    private Vector3 screenPos;

    private TextAnchor align = TextAnchor.UpperCenter;

    private byte dircetion; // 显示方向
    private RectTransform custom = null;

    /// <summary>
    /// The gap in pixels between the point and the box. Show(AwardIcon) sets it to 60 times the
    /// icon's x scale.
    /// </summary>
    private int vOffset;    // 垂直方向偏移

    void Start () {
        UpdateDisplay();
    }
    /// <summary>
    /// 更新展示信息
    /// </summary>
    protected void UpdateDisplay()
    {
        Vector2 initSizeDelta = m_contentRect.sizeDelta;
        // The width is fixed to screen width minus 90 first, and only the height grows below.
        m_contentRect.sizeDelta = new Vector2(UIManager.Instance.CurrentFloatResolution.x - 90, initSizeDelta.y);
        if (custom == null)
        {
            m_infoText.text = desc;
            m_nameText.text = title;
            // For example, a preferred text height of 130 gives an offset of 50, so the box grows
            // by 50 and uses the requested alignment. Shorter text is centred and the box keeps
            // its prefab height.
            float textMsgOffsetHeight = m_infoText.preferredHeight - 80f;//这个80是最小的内边距之和
            if (textMsgOffsetHeight > 0)
            {
                m_contentRect.sizeDelta = new Vector2(UIManager.Instance.CurrentFloatResolution.x - 90, initSizeDelta.y + textMsgOffsetHeight);
                m_infoText.alignment = align;
            }
            else
            {
                m_infoText.alignment = TextAnchor.MiddleCenter;
            }
        }
        else
        {
            // Custom content has no title, so both separator lines are hidden and the content is
            // centred in the tip.
            m_line_1.enabled = false;
            m_line_2.enabled = false;
            Core.RelativeCoord.InnerRelative(custom, transform as RectTransform, new Vector3(0.5f, 0.5f, 0), new Vector3(0.5f, 0.5f, 5f));
            // Custom content taller than 100 grows the box by the amount over 100.
            float offsetHeight = custom.rect.height - 100f;
            if (offsetHeight > 0)
            {
                m_contentRect.sizeDelta = new Vector2(UIManager.Instance.CurrentFloatResolution.x - 90, initSizeDelta.y + offsetHeight);
            }
        }
        DoLayout();
    }

    public void HandlerMask()
    {
        Destroy(gameObject);
    }

    protected void DoLayout() {
        // 计算是否超上界
        Vector2 resolution = UIManager.Instance.CurrentFloatResolution * 0.5f;
        Vector2 srcPos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(transform as RectTransform, screenPos,
            UIManager.Instance.UICamera, out srcPos);
        // m_relation is moved to the point's height, with x fixed at 0, and is the anchor the box
        // is placed against.
        m_relation.anchoredPosition = new Vector2(0, srcPos.y);
        // This is the box height plus the gap. For example, a height of 300 and a vOffset of 20
        // give 320.
        float offsetHeight = vOffset + m_contentRect.sizeDelta.y;
        // A box taller than half the screen cannot follow the requested direction, so it goes
        // toward the centre: below a point in the upper half and above a point in the lower half.
        if (offsetHeight > resolution.y)
        {
            // Taking the absolute value keeps a negative offset from reversing the gap, because
            // the side below picks the sign.
            vOffset = (int)Mathf.Abs(vOffset);
            Core.RelativeCoord.SameRelative(m_contentRect, m_relation, new Vector3(0.5f,0.5f,0), 
                new Vector3(0.5f, srcPos.y > 0 ? 1 : 0, srcPos.y > 0 ? -vOffset : vOffset));
        }
        else         // 显示在方向
        {
            switch(dircetion) {
                case TOP:
                    // TOP places the box above the point, or below it when the box would cross the
                    // top screen edge.
                    if(srcPos.y + offsetHeight > resolution.y) {
                        Core.RelativeCoord.SameRelative(m_contentRect,m_relation, new Vector3(0.5f,0.5f, 0), 
                            new Vector3(0.5f, 1, -vOffset));
                    }
                    else
                    {
                        Core.RelativeCoord.SameRelative(m_contentRect, m_relation, new Vector3(0.5f, 0.5f, 0),
                            new Vector3(0.5f, 0, vOffset));
                    }
                    break;
                case MIDDLE:
                    //默认是中间
                    Core.RelativeCoord.SameRelative(m_contentRect, m_relation, new Vector3(0.5f, 0.5f, 0),
                        new Vector3(0.5f, 0.5f, vOffset));
                    break;
                case BOTTON:
                    // BOTTON falls back to above the point when the box would cross the lower
                    // screen edge.
                    if(srcPos.y - offsetHeight < -resolution.y) {
                        Core.RelativeCoord.SameRelative(m_contentRect, m_relation, new Vector3(0.5f, 0.5f, 0),
                            new Vector3(0.5f, 0, vOffset));
                    }
                    else 
                    {
                        Core.RelativeCoord.SameRelative(m_contentRect, m_relation, new Vector3(0.5f, 0.5f, 0),
                            new Vector3(0.5f, 1, -vOffset));
                    }
                    break;
            }
        }
    }

    // 一种自定义方式
    public void Show(RectTransform custom, Vector3 screenPos, byte dircetion, int vOffset = 0)
    {
        // Each Show call makes a new tip instance. The fields set here are read when that
        // instance's Start runs.
        TipsDescCoontrol tips = Instant();
        tips.custom = custom;
        tips.screenPos = screenPos;
        tips.dircetion = dircetion;
        tips.vOffset = vOffset;
    }

    // 多数为生僻字描述
    public static void Show(string desc, string title, Vector3 screenPos, byte dircetion,int vOffset = 0,TextAnchor descAlign = TextAnchor.UpperCenter)
    {
        TipsDescCoontrol tips = Instant();
        tips.desc = desc;
        tips.title = title;
        tips.align = descAlign;
        tips.screenPos = screenPos;
        tips.dircetion = dircetion;
        tips.vOffset = vOffset;
    }

    public static void Show(AwardIcon icon)
    {
        IDataDisplayIcon data = icon.Award;
        // Heroes and equipment open their preview windows instead of a text tip and return early.
        if(data is Hero)
        {
			UIManager.Instance.ShowWindow(WINDOW_DEF.HeroPreviewWindow, (data as Hero).Sid);
            return;
        }
        if (data is HeroEquip)
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.EquipPreviewWindow, data as HeroEquip);
            return;
        }

        TipsDescCoontrol tips = Instant();
        tips.desc = data.GetDesc();
        tips.title = data.GetName();
        tips.align = TextAnchor.UpperCenter;

        // The icon's world position is converted to screen space with the UI camera. DoLayout uses
        // the same camera to convert it back to local coordinates.
        tips.screenPos = UIManager.Instance.UICamera.WorldToScreenPoint(icon.transform.position);
        tips.dircetion = TOP;
        tips.vOffset = (int)(icon.transform.localScale.x * 60);
    }

    static TipsDescCoontrol Instant()
    {
        // The prefab is instantiated synchronously and parented under HintRoot, keeping its local
        // transform values.
        GameObject prefab = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Common/Tips_Desc.prefab", null, false);
        prefab.transform.SetAsLastSibling();
        prefab.transform.SetParent(UIManager.Instance.HintRoot, false);
        return prefab.GetComponent<TipsDescCoontrol>();
    }
}
