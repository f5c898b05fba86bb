/*
 * A plain market row. Create instantiates the prefab and assigns Goods, which shows the name, the
 * price from GetRealPrice, an empty count and the prop icon; a click opens PropUsingWindow with
 * the byte 3 and the good.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class GoodsItem : MonoBehaviour
{
    [SerializeField]
    protected PropIcon m_propIcon;
    [SerializeField]
    protected Text m_nameTxt;
	[SerializeField]
	protected Text m_valueTxt;
    [SerializeField]
    protected Text m_countTxt;

  

    private Goods m_goods;
    public Goods Goods
    {
        set
        {
            m_goods = value;
            UpdateDisplay();
        }
        get
        {
            return m_goods;
        }
    }
   

    public void ClickBuyHandler()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.PropUsingWindow, (byte)3, m_goods);
    }


    private void UpdateDisplay()
    {
		m_nameTxt.text = m_goods.GetName();
        m_valueTxt.text =   m_goods.GetRealPrice().ToString("N0");
         // The count text is always cleared, and nothing else in this class fills it.
         m_countTxt.text ="";
        m_propIcon.Prop = m_goods.GetProp();
    }

    public static GoodsItem Create(Goods goods)
    {
        GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Market/GoodsItem.prefab");
        GoodsItem component = go.GetComponent<GoodsItem>();
        component.Goods = goods;
        return component;
    }
}
