/*
 * A detail panel for a selected icon that shows its name and description, points an arrow at the
 * icon's slot, and runs the use button. Data is either a Prop or, otherwise, treated as a
 * HeroEquip. A Prop's button uses it directly or opens a quantity window, while a HeroEquip's
 * button opens its equipment window.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;


public class PropTipItem : MonoBehaviour
{
    [SerializeField] protected Text m_nameTxt = null;
    [SerializeField] protected Text m_descTxt = null;
    [SerializeField] protected UIButton m_useBtn = null;
    [SerializeField] protected Image m_arrowIcon = null;

    private IDataDisplayIcon m_data = null;
    /// <summary>
    /// The slot index of the icon, used only for the arrow's offset.
    /// </summary>
    private int m_index;

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="data"></param>
    /// <param name="index">左侧第几个显示</param>
    public void SetProp(IDataDisplayIcon data, int index)
    {
        m_data = data;
        m_index = index;
        UpdateDisplay();
    }


	void Awake()
	{
		m_useBtn.onClick.AddListener(UseButtonClick);
	}

	/// <summary>
	/// The arrow's third offset component grows by 177 per slot from 94, e.g. index 2 gives 448.
	/// </summary>
	void UpdateDisplay()
	{
        //计算指针位置
        m_arrowIcon.transform.RelativeRect(transform, new Vector3(0, 0.5f, 94 + 177 * m_index), new Vector3(1, 0, -4));

        m_descTxt.text = m_data.GetDesc();
        if (m_data is Prop)
        {
            m_nameTxt.text = m_data.GetName();
            // Passive props keep the button hidden.
            m_useBtn.gameObject.SetActive((m_data as Prop).useType != UseType.Passive);
        }else
        {
            // The name is formatted through a language key together with the equipment level, and
            // the button label switches to another key.
            m_nameTxt.text = Language.Trans("##1363", m_data.GetName(), (m_data as HeroEquip).Level);
            m_useBtn.uiText.GetComponent<LanguageTransUtils>().Text = "##10015";
        }
	}

	void UseButtonClick()
	{
        //---------使用普通道具-----------
        if (m_data is Prop)
        {
            //需要选择使用数量
            var prop = m_data as Prop;
            // Several items of a non-Simple prop open the quantity window. A single item or a
            // Simple prop is used at once when CanUse allows; otherwise its limit text is shown.
            if (prop.Count > 1 && prop.useType != UseType.Simple)
            {
                //打开选择数量界面
                UIManager.Instance.ShowWindow(WINDOW_DEF.PropUsingWindow, (byte)0, prop);
            }
            else
            {
                if (prop.CanUse())
                {
                    new RqtUseProp(prop).Exec();
                }
                else
                {
                    TipsCoontrol.Show(prop.LimitDesc);
                }
            }
        }else//打开能力界面
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.HeroEquipmentInfodWindow, m_data, null);
        }
	}

	public static PropTipItem Create(IDataDisplayIcon data,int index)
	{
        GameObject obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Common/Prop/PropTipItem.prefab");
		PropTipItem ret = obj.GetComponent<PropTipItem>();
		ret.SetProp(data, index);
		return ret;
	}
}
