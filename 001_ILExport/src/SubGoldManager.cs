/*
 * Singleton that decodes the sub-gold shop (a countdown, then a list of goods) and announces it
 * with Goods_SubGold; buy counts are later updated in place by Sid.
 */
using System.Collections.Generic;
using Core;

public class SubGoldManager
{
    private static SubGoldManager instance;
    private int countDownTime;
    public int CountDownTime
    {
        get
        {
            return countDownTime;
        }
    }

    public static SubGoldManager Instance
    {
        get
        {
            if(instance == null)
                instance = new SubGoldManager();
            return instance;
        }
    }

    private List<SubGoldGoods> _subGoldList = new List<SubGoldGoods>();

    public void DecodeSubGoldGoodsList(ByteArray data)
    {
        _subGoldList.Clear();
        // Wire order is an Int32 countdown, an Int16 count, then each item; a count of zero or
        // less leaves the list empty.
        countDownTime = data.ReadInt32();
        var count = data.ReadInt16();
        for (int i = 0; i < count; i++)
        {
            _subGoldList.Add(new SubGoldGoods().BytesRead(data));
        }

        CMDCenter.DispatchCmd("Goods_SubGold");
    }

    public List<SubGoldGoods> GetSubGoldGoodsInfo()
    {
        // Returns a copy of the list that holds the same SubGoldGoods objects, so SetBuyCount
        // changes show through it.
        return new List<SubGoldGoods>(_subGoldList);
    }

    /// <summary>
    /// Updates only the first item whose Sid matches; with no match, nothing changes.
    /// </summary>
    public void SetBuyCount(SubGoldGoods sub, int index)
    {
        foreach (var item in _subGoldList)
        {
            if (item.Sid != sub.Sid)
                continue;
            item.SetBuyCount(index);
            break;
        }
    }

}
