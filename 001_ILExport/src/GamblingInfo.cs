/*
 * Holds the casino state received from the server: gambling coin balance, game status, draw
 * prices, free draw count and two prize lists. BytesRead parses one status packet whose layout
 * after the status byte depends on that status: roulette, mystery poker house preview, or
 * otherwise card flipping. In the last two cases each real prize is also passed to
 * GamblingManager, and preview mode also sends RqtMysteryPokerPreview. The other methods change
 * the local counters between packets, and Clear empties the lists and the coin balance.
 */
using System.Collections.Generic;
using Core;
using UnityEngine;

/// <summary>
/// 赌场相关
/// </summary>
public class GamblingInfo
{
    /// <summary>
    /// 赌金
    /// </summary>
    int gamblingCion;

    /// <summary>
    /// 赌场状态
    /// </summary>
    GamblingType gameStatus;

    /// <summary>
    /// 单抽金额
    /// </summary>
    short signleCoin;

    /// <summary>
    /// 10连抽金额
    /// </summary>
    short tenCoin;

    /// <summary>
    /// 抽奖盒子次数
    /// </summary>
    byte casionBox;

    /// <summary>
    /// 抽奖金额
    /// </summary>
    byte prizeCoin;

    /// <summary>
    /// sids金额
    /// </summary>
    byte sidsCoin;

    /// <summary>
    /// 已翻牌数
    /// </summary>
    byte openSidsCoin;

    /// <summary>
    /// 抽奖列表
    /// </summary>
    List<GamblingPrizeData> data;

    /// <summary>
    /// 神秘扑克屋列表
    /// </summary>
    List<GamblingPrizeData> mysteryPokerData;
    /// <summary>
    /// 赌金
    /// </summary>
    public int GamblingCion
    {
        get { return gamblingCion; }
    }

    /// <summary>
    /// 单抽金额
    /// </summary>
    public short SignleCion
    {
        get { return signleCoin; }
    }

    /// <summary>
    /// 10连抽金额
    /// </summary>
    public short TenCion
    {
        get { return tenCoin; }
    }

    public byte CasionBox
    {
        get { return casionBox; }
    }

    /// <summary>
    /// 赌场状态
    /// </summary>
    public GamblingType GameStatus
    {
        get { return gameStatus; }
    }

    /// <summary>
    /// 抽奖金额
    /// </summary>
    public byte PrizlCoin { get { return prizeCoin; } }

    /// <summary>
    /// sids金额
    /// </summary>
    public byte SidsCoin { get { return sidsCoin; } }

    /// <summary>
    /// 已翻牌数
    /// </summary>
    public byte OpenSidsCoin { get { return openSidsCoin; } }
    /// <summary>
    /// 抽奖列表
    /// </summary>
    public List<GamblingPrizeData> Data { get { return data; } }

    /// <summary>
    /// 神秘扑克屋列表
    /// </summary>
    public List<GamblingPrizeData> MysteryPokerData { get { return mysteryPokerData; } }

    public GamblingInfo()
    {
        // These capacities only preallocate space, and both lists can grow past them.
        data = new List<GamblingPrizeData>(12);
        mysteryPokerData = new List<GamblingPrizeData>(15);
    }

    /// <summary>
    /// 数据
    /// </summary>
    /// <param name="data"></param>
    public void BytesRead(ByteArray data,bool isFirst)
    {
        //数据
        gamblingCion = data.ReadInt32();

        //状态
        gameStatus = (GamblingType)data.ReadUInt8();

        Debug.Log("状态"+gameStatus);

        //轮盘抽奖
        if (gameStatus == GamblingType.IN_ROULETTE)
        {
            signleCoin = data.ReadInt16();
            tenCoin = data.ReadInt16();
            casionBox = data.ReadUInt8();//剩余抽奖次数
            Debug.Log("免费抽奖次数" + casionBox);
            // Only the first roulette packet carries the prize list. Data is appended to and not
            // cleared here, so another first read without Clear would add duplicates.
            if (isFirst)
            {
                //第一次包含12个奖品
                bool isClean = data.ReadBoolean();
                byte count = data.ReadUInt8();
                for (int i = 0; i < count; i++)
                {
                    short itemType = data.ReadInt16();
                    // Type 0 marks an empty slot. It gets a default entry to keep its position,
                    // and no further bytes are read for it.
                    if (itemType == 0)
                    {
                        this.Data.Add(new GamblingPrizeData());
                    }
                    else
                    {
                        // BytesData reads the rest of this prize from the stream and returns the
                        // same instance, so the stream moves on to the next entry.
                        this.Data.Add(new GamblingPrizeData(itemType).BytesData(data));
                    }
                }
            }
            else
            {
                // Later roulette packets still carry this boolean, and it is read only to keep the
                // stream aligned.
                data.ReadBoolean();
            }
        }
        else if (gameStatus  == GamblingType.IN_PREVIEW) //神秘扑克屋
        {
            // The preview list is rebuilt from each packet, and after parsing, a preview request
            // is sent to the server.
            mysteryPokerData.Clear();
            byte count = data.ReadUInt8();
            for (int i = 0; i < count; i++)
            {
                short itemType = data.ReadInt16();
                if (itemType == 0)
                {
                    this.MysteryPokerData.Add(new GamblingPrizeData());
                }
                else
                {
                    GamblingPrizeData prizeData = new GamblingPrizeData(itemType).BytesData(data);
                    this.MysteryPokerData.Add(prizeData);
                    //所有扑克物品的数据
                    GamblingManager.Instance.AddGamblingDrawData(prizeData);
                }
            }
            //主动请求查看扑克屋
             new RqtMysteryPokerPreview().Exec();
        }
        else
        {
            mysteryPokerData.Clear();
            //翻牌
            openSidsCoin = data.ReadUInt8();
            // The entry count here is the number of cards already flipped, so openSidsCoin both
            // stores that count and drives the loop.
            for (int i = 0; i < this.openSidsCoin; i++)
            {
                short itemType = data.ReadInt16();
                if (itemType == 0)
                {
                    GamblingPrizeData prizeData=new GamblingPrizeData();
                    // Empty flipped slots are marked as not opened so they can be told apart from
                    // real prizes.
                    prizeData.SetPirzeOpenData(false);
                    this.MysteryPokerData.Add(prizeData);
                }
                else
                {
                    GamblingPrizeData prizeData = new GamblingPrizeData(itemType).BytesData(data);
                    this.MysteryPokerData.Add(prizeData);
                    //所有物品 生成场景的数据
                    GamblingManager.Instance.AddGamblingDrawData(prizeData);
                }
            }
        }
    }

    /// <summary>
    /// 设置赌金
    /// </summary>
    /// <param name="coin"></param>
    public void SetGamblingCion(int coin)
    {
        // Adds to the balance instead of replacing it, so a negative amount spends coin.
        // DispatchCmd notifies listeners of the change.
        this.gamblingCion += coin;
        CMDCenter.DispatchCmd("Player_SourceChanged");
    }

    /// <summary>
    /// 更新免费抽奖盒子次数
    /// </summary>
    public void UpdateFreeLuckDrawCoin()
    {
        // The count is a byte, so an increment at 255 wraps it to 0.
        casionBox++;
    }

    /// <summary>
    /// 改变状态
    /// </summary>
    public void ChangeGamblingState(GamblingType type)
    {
        gameStatus = type;
    }

    /// <summary>
    /// 是否免费抽奖
    /// </summary>
    /// <returns></returns>
    public bool IsFreeLuckDrawCoin()
    {
        // Returns true only when the draw count is exactly 0.
        return CasionBox==0;
    }

    /// <summary>
    /// 设置免费抽奖盒子次数
    /// </summary>
    public void SetLuckDrawCoin()
    {
        // The count is a byte, so a decrement at 0 wraps it to 255.
        casionBox--;
    }

    /// <summary>
    /// 清除数据
    /// </summary>
    public void Clear()
    {
        // Status, prices and the free draw and flip counters keep their values after this.
        data.Clear();
        mysteryPokerData.Clear();
        gamblingCion = 0;
    }
}
