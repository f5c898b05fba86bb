/*
 * A clickable tile for one technology. Assigning Technology redraws the name, icon, level text and
 * grey state, and a click opens TechnologyInfoWindow for that technology. Create instantiates the
 * prefab and assigns the technology in one step. TestAnimaEnabled shows an animation child while
 * the upgrade manager has info for this technology's Sid. The child is created once and then only
 * toggled.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class TechnologyItem : MonoBehaviour {
    /// <summary>
    /// The setter redraws at once, so the value must be a non-null Technology, because
    /// UpdateDisplay reads its fields.
    /// </summary>
    public Technology Technology {
        set {
            m_technology = value;
            UpdateDisplay();
        }
        get {
            return m_technology;
        }
    }

    [SerializeField]
    protected Core.UIImage           m_background;
    [SerializeField]
    protected Image         m_icon;
    [SerializeField]
    protected Text          m_nameTxt;
    [SerializeField]
    protected Text          m_levelTxt;
    [SerializeField]
    protected GameObject    m_nameBg;

    private Technology m_technology;

    void Start() {
        // The click listener is attached to the Button on the background image, so the whole
        // background opens the info window.
        m_background.GetComponent<Button>().onClick.AddListener(ClickHandler);
    }

    //动画逻辑
    protected GameObject animaObj = null;
    /// <summary>
    /// Callers must invoke this to refresh the state. The prefab loads on the first need only, and
    /// later calls just call SetActive on the same object.
    /// </summary>
    public void TestAnimaEnabled() {
        bool b = (m_technology != null) && (Player.Instance.TecMgr.UpgradingMgr.GetInfo(m_technology.Sid) != null);
        if (b) {
            if (animaObj == null) {
                animaObj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Arsenal/TecAnima.prefab");
                animaObj.transform.SetParent(this.transform, false);
            } else {
                animaObj.SetActive(true);
            }
        } else {
            if (animaObj != null) {
                animaObj.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Greys the background while the technology is locked. Level text is yellow at max or when the
    /// conditions are satisfied, and gray otherwise. The satisfied case uses a different
    /// translation key.
    /// </summary>
    public void UpdateGray() {
        m_background.SetGray(!m_technology.IsUnlock(), true);

        if (m_technology.IsMax()) {
            m_levelTxt.color = ColorCC.YELLOW;
            m_levelTxt.text = Language.Trans("##1243", m_technology.Level, m_technology.maxLevel);
        } else if (m_technology.GetCondittion().IsSatisfy()) {
            m_levelTxt.color = ColorCC.YELLOW;
            m_levelTxt.text = Language.Trans("##1254", m_technology.Level, m_technology.maxLevel);
        } else {
            m_levelTxt.color = ColorCC.GRAY;
            m_levelTxt.text = Language.Trans("##1243", m_technology.Level, m_technology.maxLevel);
        }
    }

    /// <summary>
    /// Locked technologies first get empty level text. UpdateGray is called last and writes the
    /// final level text and grey state.
    /// </summary>
    private void UpdateDisplay() {
        m_nameTxt.text = m_technology.Name;
        m_icon.sprite = ResourceManager.Instance.GetAsset<Sprite>(m_technology.icon);

        if (!m_technology.IsUnlock()) {
            m_levelTxt.text = "";
        } else {
            if (m_technology.IsMax()) {
                m_levelTxt.color = ColorCC.YELLOW;
                m_levelTxt.text = Language.Trans("##1243", m_technology.Level, m_technology.maxLevel);
            } else if (m_technology.GetCondittion().IsSatisfy()) {
                m_levelTxt.color = ColorCC.YELLOW;
                m_levelTxt.text = Language.Trans("##1254", m_technology.Level, m_technology.maxLevel);
            } else {
                m_levelTxt.color = ColorCC.GRAY;
                m_levelTxt.text = Language.Trans("##1243", m_technology.Level, m_technology.maxLevel);
            }
        }
        UpdateGray();
    }

    private void ClickHandler() {
        UIManager.Instance.ShowWindow(WINDOW_DEF.TechnologyInfoWindow, m_technology);
    }

    /// <summary>
    /// Loads the prefab synchronously and assigns tec, which triggers the first redraw before the
    /// item is returned.
    /// </summary>
    public static TechnologyItem Create(Technology tec) {
        GameObject obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Arsenal/TechnologyItem.prefab");
        TechnologyItem ret = obj.GetComponent<TechnologyItem>();
        ret.Technology = tec;

        return ret;
    }
}
