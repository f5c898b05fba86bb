/*
 * Shows one award as an icon tile: a background sprite picked from the award's type and quality,
 * the award's own icon, and an optional count label over a quality-coloured strip. Assigning Award
 * stores the data and calls UpdateDisplay at once, so Create can fill a new prefab instance before
 * Start runs. ShowAnima builds its frame child, CanvasGroup and Animator only on its first call
 * and reuses them afterwards, while HideAnima only deactivates them. isAnima stops either call
 * from repeating work. TouchHandler passes the whole component to TipsDescCoontrol.Show.
 */
using UnityEngine;
using Core;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public partial class AwardIcon : MonoBehaviour
{
    /// <summary>
    /// 道具图标
    /// </summary>
    [SerializeField]
    protected Image m_item = null;

    /// <summary>
    /// 图标
    /// </summary>
    [SerializeField]
    protected Image m_icon = null;

    /// <summary>
    /// 数量
    /// </summary>
    [SerializeField]
    protected Text m_desc = null;

    /// <summary>
    /// frame
    /// </summary>
    protected GameObject m_iconFrame = null;

    /// <summary>
    /// 数量背景框
    /// </summary>
    [SerializeField]
    protected Image m_descBg = null;

    /// <summary>
    /// animator
    /// </summary>
    protected Animator animator = null;

    /// <summary>
    /// 是否在设置
    /// </summary>
    protected bool setting = false;

    #region Property

    /// <summary>
    /// 是否在动画
    /// </summary>
    public bool IsAnima
    {
        get { return isAnima; }
    }

    #endregion Property

    #region Method

    void Start()
    {
        // Passing the object's own scale lets the count text undo it. For example, a tile scaled
        // to 0.5 gives the text a scale of 2, so the text keeps its normal size on screen.
        SetCountScale(gameObject.transform.localScale);
        // Stops the count background strip from receiving pointer raycasts.
        m_descBg.raycastTarget = false;
    }

    public void SetCountScale(Vector2 scale)
    {
        // The setting flag makes this act only once. Later calls are ignored, even when they pass
        // a different scale.
        if (setting)
            return;
        setting = true;
        if (m_desc != null)
        {
            m_desc.transform.localScale = new Vector3(1 / scale.x, 1 / scale.y, 1);
        }
    }

    #endregion Method
}

/// <summary>
/// 奖励图标
/// </summary>
public partial class AwardIcon
{
    #region Field

    protected bool isAnima = false;

    private IDataDisplayIcon m_data = null;

    #endregion Field

    #region Property

    /// <summary>
    /// 数据
    /// </summary>
    public IDataDisplayIcon Award
    {
        set
        {
            // The check compares references, so reassigning the same object skips the refresh.
            // Call UpdateDisplay directly after changing that object in place.
            if (m_data == value)
                return;

            m_data = value;

            UpdateDisplay();
        }

        get { return m_data; }
    }

    /// <summary>
    /// 是否开启触摸
    /// </summary>
    public bool TouchEnabled
    {
        set
        {
            // Touch on the tile depends only on the icon image's raycastTarget flag.
            if (m_icon.raycastTarget == value)
                return;

            m_icon.raycastTarget = value;
        }

        get { return m_icon.raycastTarget; }
    }

    #endregion Property

    #region Method

    /// <summary>
    /// 动画 - open
    /// </summary>
    public void ShowAnima(float speed = 1)
    {
        if (isAnima)
            return;
        isAnima = true;
        if (m_iconFrame == null)
        {
            // The first call creates the frame and animation components and leaves the speed
            // argument unused. Only later calls apply speed and re-enable the animator.
            m_iconFrame = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Common/Award/icon_frame.prefab");
            m_iconFrame.transform.SetParent(transform, false);

            gameObject.AddComponent<CanvasGroup>();
            animator = gameObject.AddComponent<Animator>();
            animator.runtimeAnimatorController = ResourceManager.Instance.GetAsset<RuntimeAnimatorController>("anima_c_icon");
        }
        else
        {
            m_iconFrame.SetActive(true);
            animator.speed = speed;
            animator.enabled = true;
        }
    }

    /// <summary>
    /// 动画 - close
    /// </summary>
    public void HideAnima()
    {
        if (!isAnima) return;
        isAnima = false;
        // HideAnima expects ShowAnima to have run first, because isAnima is only true after that
        // call has created the frame and animator.
        m_iconFrame.SetActive(false);
        animator.enabled = false;
    }

    /// <summary>
    /// 刷新显示
    /// </summary>
    public void UpdateDisplay()
    {
        if (m_data is Prop)
        {
            Prop prop = m_data as Prop;
            // m_desc is written only when m_descBg exists, so both fields have to be set for the
            // count label to show.
            if (m_descBg != null)
            {
                string desc;
                if (prop.TryGetValueDesc(out desc))
                {
                    m_desc.text = desc;
                    m_descBg.gameObject.SetActive(true);
                    // The quality is appended after a literal 0, so quality 3 gives
                    // "pb_proptxtbg_03" and quality 12 gives "pb_proptxtbg_012".
                    m_descBg.sprite = ResourceManager.Instance.GetAsset<Sprite>(string.Format("pb_proptxtbg_0{0}", prop.quality));
                }
                else
                {
                    m_descBg.gameObject.SetActive(false);
                }
            }
            m_item.sprite = ResourceManager.Instance.GetAsset<Sprite>(string.Format("pb_propbg_0{0}", (m_data as Prop).quality));
        }
        else if (m_data is HeroEquip)
        {
            var quality = (m_data as HeroEquip).GetQuality();
            // A quality below 1 is raised to 1, so quality 0 loads "pb_propbg_01", the same sprite
            // as unknown award types.
            quality = quality < 1 ? (byte)1 : quality;
            m_item.sprite = ResourceManager.Instance.GetAsset<Sprite>(string.Format("pb_propbg_0{0}", quality));
        }
        else
        {
            m_item.sprite = ResourceManager.Instance.GetAsset<Sprite>("pb_propbg_01");
        }

        if (m_data is Hero)
        {
            // The icon is re-anchored to the centre, set to 138 by 138, and raised by 6 units.
            // Nothing here resets this layout when a later award is not a Hero.
            m_icon.preserveAspect = true;
            var rect = m_icon.transform as RectTransform;
            rect.anchorMax = new Vector2(0.5f, 0.5f);
            rect.anchorMin = rect.anchorMax;
            rect.sizeDelta = new Vector2(138, 138);
            rect.anchoredPosition = new Vector2(0, 6);
        }
        // m_data may be null here, because the Award setter passes null through, unlike AwardItem's
        // setter. A null award clears the icon sprite.
        m_icon.sprite = m_data != null ? ResourceManager.Instance.GetAsset<Sprite>(m_data.GetIcon()) : null;
    }

    /// <summary>
    /// 点击处理
    /// </summary>
    public void TouchHandler()
    {
        TipsDescCoontrol.Show(this);
    }

    #endregion Method
}

/// <summary>
/// Extension
/// </summary>
public partial class AwardIcon
{
    /// <summary>
    /// 工厂方法
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static AwardIcon Create(IDataDisplayIcon data)
    {
        // Setting Award on the next lines runs UpdateDisplay right away, before the new object's
        // Start has run.
        var go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Common/Award/AwardIcon.prefab");

        var component = go.GetComponent<AwardIcon>();

        component.Award = data;

        return component;
    }
}
