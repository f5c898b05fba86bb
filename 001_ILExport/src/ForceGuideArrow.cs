/*
 * Covers the screen with four mask strips around a target RectTransform, leaving a window over the
 * target plus a centre piece, and shows a GuideArrow aimed at the same target. Create instantiates
 * the prefab under UIManager.CustomRoot and fills target, offsets and id before Unity calls Start.
 * Start then sizes the masks and creates the arrow, so those fields must already be set.
 * UpdateDisplay runs again on every mask click and when the object is re-enabled. The object
 * destroys itself when a "NewGuide_CloseGuide" command carries its id. Repeated mask clicks offer
 * to shut the whole guide down.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class ForceGuideArrow : CmdComponent
{
    /// <summary>
    /// Starts true, so SetEnable(true) returns early until a SetEnable(false) has been made.
    /// </summary>
    private bool m_enabled = true;

    [SerializeField] protected RectTransform mask_left;
    [SerializeField] protected RectTransform mask_right;
    [SerializeField] protected RectTransform mask_top;
    [SerializeField] protected RectTransform mask_bottom;
    [SerializeField] protected RectTransform mask_center;
    /// <summary>
    /// Compared with the first argument of NewGuide_CloseGuide in HandlerCmd; stays -1 unless the
    /// five-offset Create overload sets it.
    /// </summary>
    [SerializeField] private int id = -1;

    private GuideArrow arrowItem = null;
    private GuideArrowLevel uiLevel = GuideArrowLevel.DEFAULT;
    private RectTransform target = null;
    private Vector2 hoffset = Vector2.zero;
    private Vector2 voffset = Vector2.zero;
    private Vector2 arrowOffset = Vector2.zero;

    int clickCount = 0;

    /// <summary>
    /// Registering here rather than in Create means the close command is only heard once the object
    /// has started.
    /// </summary>
    void Start()
    {
        ExtensionICmdReceiver.RegistCmd(this, "NewGuide_CloseGuide", false, CmdPriority.NORMAL);

        UpdateDisplay();
        arrowItem = GuideArrow.Create(target, uiLevel, id, arrowOffset);
        arrowItem.SetEnable(m_enabled);
    }

    void UpdateDisplay()
    {
        // The resolution gives the strip lengths, so the strips reach past the target to the
        // screen edges.
        Vector2 ratio = UIManager.Instance.CurrentFloatResolution;

        // Forcing the layout rebuild first makes target.rect hold current sizes before they are
        // read below.
        LayoutRebuilder.ForceRebuildLayoutImmediate(base.transform as RectTransform);
        LayoutRebuilder.ForceRebuildLayoutImmediate(target);

        // Side strips match the window height: a 100-high target with voffset (10, -10) gives 100
        // + 10 + 10 = 120.
        mask_left.sizeDelta = mask_right.sizeDelta = new Vector2(ratio.x, target.rect.height + voffset.x - voffset.y);
        mask_top.sizeDelta = mask_bottom.sizeDelta = new Vector2(ratio.x * 2, ratio.y);
        // Window width grows by hoffset.y - hoffset.x: a 200-wide target with hoffset (-5, 5)
        // gives 210.
        mask_center.sizeDelta = new Vector2(target.rect.width + hoffset.y - hoffset.x, target.rect.height + voffset.x - voffset.y);

        LayoutRebuilder.ForceRebuildLayoutImmediate(mask_left);
        LayoutRebuilder.ForceRebuildLayoutImmediate(mask_right);
        LayoutRebuilder.ForceRebuildLayoutImmediate(mask_top);
        LayoutRebuilder.ForceRebuildLayoutImmediate(mask_bottom);

        RelativeCoord.SuperRelative(mask_top, target, new Vector3(0.5f, 0.5f, 0f), new Vector3(1f, 0f, voffset.x));
        RelativeCoord.SuperRelative(mask_bottom, target, new Vector3(0.5f, 0.5f, 0f), new Vector3(0, 1, voffset.y));

        // Midpoint of voffset.x and voffset.y, used to centre the side strips and the centre piece
        // vertically: (10, -10) gives 0 and (20, 0) gives 10.
        var tmp = voffset.y + (voffset.x - voffset.y) * 0.5f;
        RelativeCoord.SuperRelative(mask_left, target, new Vector3(0f, 1f, hoffset.x), new Vector3(0.5f, 0.5f, tmp));
        RelativeCoord.SuperRelative(mask_right, target, new Vector3(1f, 0f, hoffset.y), new Vector3(0.5f, 0.5f, tmp));
        RelativeCoord.SuperRelative(mask_center, target, new Vector3(0.5f, 0.5f, 0f), new Vector3(0.5f, 0.5f, tmp));
    }

    /// <summary>
    /// Returns early when the state is unchanged. Re-enabling lays the masks out again, since the
    /// target may have moved while this was hidden.
    /// </summary>
    public void SetEnable(bool enbale)
    {
        if (m_enabled == enbale) { return; }

        m_enabled = enbale;
        gameObject.SetActive(m_enabled);
        if (arrowItem != null)
        {
            arrowItem.SetEnable(m_enabled);
        }

        if (m_enabled)
        {
            UpdateDisplay();
        }
    }

    /// <summary>
    /// clickCount is never reset, so the sixth click and every click after it shows the prompt
    /// again. Only an OK answer calls GuideTriggerControl.ShutDown.
    /// </summary>
    public void MaskClick()
    {
        clickCount++;
        if (clickCount > 5)
        {
            PromtInfo info = new PromtInfo();
            info.text = Language.Trans("##1800");
            info.touchClose = false;
            info.callback = delegate(PromptResult code) {
                if (code == PromptResult.OK)
                {
                    GuideTriggerControl.Instance.ShutDown();
                }
            };
            PromptPop.Show(info);
        }
        UpdateDisplay();
        arrowItem.UpdateLocal();
    }

    public void Close()
    {
        UnityEngine.Object.Destroy(gameObject);
    }

    /// <summary>
    /// args[0] must be a boxed int for the cast to succeed; other commands are ignored.
    /// </summary>
    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "NewGuide_CloseGuide")
        {
            if ((int)args[0] == id)
            {
                Close();
            }
        }
    }

    /// <summary>
    /// The new object becomes the first child of CustomRoot, so its siblings are drawn over it.
    /// </summary>
    public static ForceGuideArrow Create(RectTransform target, GuideArrowLevel uiLevel = GuideArrowLevel.DEFAULT)
    {
        GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Guide/ForceGuideArrow.prefab", null, false);
        go.transform.SetParent(UIManager.Instance.CustomRoot, false);
        go.transform.SetAsFirstSibling();
        ForceGuideArrow c1 = go.GetComponent<ForceGuideArrow>();
        c1.target = target;
        c1.uiLevel = uiLevel;

        return c1;
    }

    /// <summary>
    /// Builds on the shorter overload and then sets the offsets and id. This still happens before
    /// Start reads them.
    /// </summary>
    public static ForceGuideArrow Create(RectTransform target, int id, Vector2 hoffset, Vector2 voffset,Vector2 guideOffset, GuideArrowLevel uiLevel = GuideArrowLevel.DEFAULT)
    {
        ForceGuideArrow c1 = Create(target, uiLevel);
        c1.hoffset = hoffset;
        c1.voffset = voffset;
        c1.id = id;
        c1.arrowOffset = guideOffset;
        return c1;
    }
}
