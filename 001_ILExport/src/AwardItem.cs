/*
 * Shows one award as a row made of an AwardIcon, a name and a coloured count. Assigning Award
 * pushes the same data into the inner icon and fills in the text. The inner icon's own touch is
 * turned off in Awake, so clicks reach this object's Button instead.
 */
using UnityEngine;
using Core;
using UnityEngine.UI;

/// <summary>
/// 奖励项
/// </summary>
public partial class AwardItem : MonoBehaviour
{
    /// <summary>
    /// 图标
    /// </summary>
    [SerializeField]
    protected AwardIcon m_icon = null;

    /// <summary>
    /// 名字
    /// </summary>
    [SerializeField]
    protected Text m_nameTxt = null;

    /// <summary>
    /// 数量
    /// </summary>
    [SerializeField]
    protected Text m_countTxt = null;
}

/// <summary>
/// View
/// </summary>
public partial class AwardItem
{
    #region Field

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
            if (m_data == value)
                return;

            m_data = value;

            // A null award is stored but nothing is redrawn, so the row keeps showing the previous
            // award.
            if (m_data != null)
            {
                UpdateDisplay();
            }
        }

        get { return m_data; }
    }

    #endregion Property

    #region Mthod

    // Use this for initialization
    protected void Awake()
    {
        // The inner icon's touch is switched off so it does not handle clicks itself.
        m_icon.TouchEnabled = false;

        GetComponent<Button>().onClick.AddListener(ClickHandler);
    }

    /// <summary>
    /// 刷新显示
    /// </summary>
    void UpdateDisplay()
    {
        m_icon.Award = m_data;
        m_nameTxt.text = m_data.GetName();

        // Negative counts are shown in red with no "×" prefix, and zero or more in yellow with
        // one. With "N0", a count of 1500 shows as "× 1,500" and -1500 as "-1,500". The group
        // separator follows the current culture.
        if (m_data.GetCount() < 0)
        {
            m_countTxt.color = ColorCC.RED;
            m_countTxt.text = m_data.GetCount().ToString("N0");
        }
        else
        {
            m_countTxt.color = ColorCC.YELLOW;
            m_countTxt.text = string.Format("× {0}", m_data.GetCount().ToString("N0"));
        }
    }

    /// <summary>
    /// 处理点击
    /// </summary>
    void ClickHandler()
    {
    }

    #endregion Mthod
}

/// <summary>
/// Extension
/// </summary>
public partial class AwardItem
{
    /// <summary>
    /// 工厂
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static AwardItem Create(IDataDisplayIcon data)
    {
        var go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Common/Award/AwardItem.prefab");

        var component = go.GetComponent<AwardItem>();

        component.Award = data;

        return component;
    }
}
