/*
 * Shows a looping, pulsing pointer over a target UI element, used by a guide flow. Create
 * instantiates the prefab, parents it by the requested level, and stores the target, id and
 * offset; Unity calls Start later, so those fields are set by then. Start subscribes to the close
 * command, positions the arrow over the target and starts endless tweens. HandlerCmd destroys the
 * arrow when a close command carries its id, and SetEnable shows or hides it and repositions it
 * when shown again.
 */
using DG.Tweening;
using Core;
using UnityEngine;
using UnityEngine.UI;


public class GuideArrow : CmdComponent
{
    [SerializeField]
    protected UIImage glow_1;
    [SerializeField]
    protected UIImage glow_2;
    [SerializeField]
    protected UIImage arrow;
    
    RectTransform target = null;
    Vector2 offset = Vector2.zero;
    /// <summary>
    /// Starts true to match an object that is active; SetEnable returns early when the state is
    /// unchanged, so repeated calls neither toggle nor reposition.
    /// </summary>
    bool m_enabled = true;
    [SerializeField]
    int id = 0;

    void Start()
    {
        this.RegistCmd("NewGuide_CloseGuide");
        UpdateLocal();

        glow_1.DOFade(0.3f, 1.5f).SetLoops(-1);
        glow_1.transform.DOScale(new Vector3(1.4f, 1.4f, 1.0f), 1.5f).SetLoops(-1);
        // The second glow starts 0.75 s later, half of the 1.5 s cycle, so its pulse lags the
        // first ring by half a period.
        DelayTime(0.75f, (interval) =>
        {
            glow_2.enabled = true;
            glow_2.DOFade(0.3f, 1.5f).SetLoops(-1);
            glow_2.transform.DOScale(new Vector3(1.4f, 1.4f, 1.0f), 1.5f).SetLoops(-1);
        });
        (arrow.transform as RectTransform).DOAnchorPos(Vector2.zero, 1f, false).SetLoops(-1, LoopType.Yoyo);
    }

    public void SetEnable(bool enbale)
    {
        if (m_enabled == enbale)
        {
            return;
        }
        m_enabled = enbale;
        this.gameObject.SetActive(m_enabled);
        if (m_enabled)
        {
            UpdateLocal();
        }
    }

    public void UpdateLocal()
    { 
        // The target's layout is rebuilt first so its rect is current before the relative position
        // is computed. Offset.x and offset.y travel as the third component of the two center (0.5,
        // 0.5) vectors.
        LayoutRebuilder.ForceRebuildLayoutImmediate(target);
        RelativeCoord.SuperRelative(transform as RectTransform, target, new Vector3(0.5f, 0.5f, offset.x), new Vector3(0.5f, 0.5f , offset.y));
    }

    public void Close()
    {
        GameObject.Destroy(gameObject);
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        switch (cmd)
        {
            case "NewGuide_CloseGuide":
                // The first argument must be a boxed int for this cast to succeed.
                if ((int)args[0] == id)
                {
                    Close();
                }          
                break;

            default:
                break;
        }
    }

    public static GuideArrow Create(RectTransform target, GuideArrowLevel uiLevel, int id, Vector2 offset)
    {
        GameObject obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Guide/GuideArrow.prefab");
        // Later siblings draw on top in Unity UI, so every level but HINT is placed last; HINT is
        // placed first under its root, beneath the other hints.
        switch (uiLevel)
        {
            case GuideArrowLevel.DEFAULT:
                obj.transform.SetParent(target, false);
                obj.transform.SetAsLastSibling();
                break;
            case GuideArrowLevel.PARENT:
                obj.transform.SetParent(target.parent, false);
                obj.transform.SetAsLastSibling();
                break;
            case GuideArrowLevel.GRANDPARENT:
                obj.transform.SetParent(target.parent.parent, false);
                obj.transform.SetAsLastSibling();
                break;
            case GuideArrowLevel.CUSTOM:
                obj.transform.SetParent(UIManager.Instance.CustomRoot, false);
                obj.transform.SetAsLastSibling();
                break;
            case GuideArrowLevel.HINT:
                obj.transform.SetParent(UIManager.Instance.HintRoot, false);
                obj.transform.SetAsFirstSibling();
                break;
        }
        GuideArrow tip = obj.GetComponent<GuideArrow>();
        tip.target = target;
        tip.id = id;
        tip.offset = offset;
        return obj.GetComponent<GuideArrow>();
    }

}
