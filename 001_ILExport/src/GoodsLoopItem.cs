/*
 * Shows a row of up to two goods in a looping list. GoodsLoopData packs two goods, either of which
 * may be null, and GoodsLoopItem turns each serialized GoodsItem slot on with its goods, or off
 * when that slot is null.
 */
using System.Collections.Generic;
using UnityEngine;

public class GoodsLoopItem : MonoBehaviour, ILoopIItem
{
    [SerializeField]
    protected GoodsItem[] items = null;

    GoodsLoopData m_data;

    RectTransform ILoopIItem.GetMyRectTransform()
    {
        return this.transform as RectTransform;
    }

    void ILoopIItem.SetLoopItemData(object data)
    {
        // data must be a GoodsLoopData, and items needs at least as many entries as goods, which
        // the constructor fixes at two.
        m_data = data as GoodsLoopData;

        var goods = m_data.goods;

        for (int i = 0; i < m_data.goods.Count; i++)
        {
            if (goods[i] != null)
            {
                items[i].gameObject.SetActive(true);
                items[i].Goods = goods[i];
            }
            else
            {
                items[i].gameObject.SetActive(false);
            }
        }
    }
}

public class GoodsLoopData
{
    public List<Goods> goods;
    public GoodsLoopData(Goods goods1 = null, Goods goods2 = null)
    {
        goods = null;

        var temp_goods = new List<Goods>();
        temp_goods.Add(goods1);
        temp_goods.Add(goods2);
        goods = temp_goods;
    }
}
