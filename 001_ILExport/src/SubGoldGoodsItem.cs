/*
 * Shows one limited goods entry in the sub-gold market. Create instantiates the prefab, parents it
 * and assigns the goods, and that assignment fills the icon, name, price and remaining-purchase
 * text. The buy button opens the prop-using window with mode 4 and this entry.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;
public class SubGoldGoodsItem : MonoBehaviour
{
    private SubGoldGoods subGoldGoods;
    /// <summary>
    /// Assigning a value runs UpdateInfo at once, so the serialized UI references must already be
    /// set.
    /// </summary>
    public SubGoldGoods SubGoldGoods
    {
        set
        {
            subGoldGoods = value;
            UpdateInfo();
        }
        get
        {
            return subGoldGoods;
        }
    }
    [SerializeField]
    protected PropIcon m_propIcon = null;
    [SerializeField]
    protected Text m_propName = null;
    [SerializeField]
    protected Text m_propValue = null;
    [SerializeField]
    protected Text m_desc = null;
    [SerializeField]
    protected UIButton m_buyBtn = null;
    [SerializeField]
    protected Text m_buyCount = null;
    void Start()
    {
        m_buyBtn.onClick.AddListener(OnClickBuyBtn);
    }
    protected void OnClickBuyBtn()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.PropUsingWindow, (byte)4, SubGoldGoods);
    }
    void UpdateInfo()
    {
        m_propIcon.Prop = subGoldGoods.GetProp();
        m_propName.text = subGoldGoods.GetName();
        m_propValue.text = subGoldGoods.GetRealPrice().ToString("N0");
        // With limit 5 and count 2, the text shows 3 left of 5. If the count exceeds the limit,
        // the text keeps its previous value.
        if (!(subGoldGoods.BuyCount > subGoldGoods.BuyLimit))
        {
            m_buyCount.text = Language.Trans("##10113", (subGoldGoods.BuyLimit - subGoldGoods.BuyCount), subGoldGoods.BuyLimit);
        }
        // At the limit the button turns grey and the text is replaced by the ##10646 variant with
        // 0 left.
        if (subGoldGoods.BuyCount == subGoldGoods.BuyLimit)
        {
            m_buyBtn.SetGray(true);
            m_buyCount.text = Language.Trans("##10646", (subGoldGoods.BuyLimit - subGoldGoods.BuyCount), subGoldGoods.BuyLimit);
        }
    }
    public static SubGoldGoodsItem Create(Transform t, SubGoldGoods goods)
    {
        var item = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Market/SubGoldGoodsItem.prefab").GetComponent<SubGoldGoodsItem>();
        // Passing false keeps the prefab's local layout instead of preserving its world position.
        item.transform.SetParent(t.transform, false);
        item.SubGoldGoods = goods;
        return item;
    }
}
