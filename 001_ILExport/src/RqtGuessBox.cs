/*
 * Opens one mystery card on the Gambling channel by index, sending whether the pick is free. On
 * success it shows the award, puts the first award prop on the card item and records the prize in
 * GamblingManager. Unless the pick is free, it then charges the item's price.
 */
using System;
using Core;

public class RqtGuessBox : MyNetRequester
{
    public const byte TYPE = 4;
    byte index;
    AwardData data;
    MysteryPokerItem item;
    bool isFree;
    public RqtGuessBox(byte index,MysteryPokerItem item,bool isFree)
        : base(NetChannels.Gambling, NetConnectName.Default)
    {
        this.index = index;
        this.item = item;
        this.isFree = isFree;
    }

    protected override void Encode(ByteArray data)
    {
        // The item is the card the reply updates; the index names it.
        data.WriteUInt8(index);
        data.WriteBoolean(isFree);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            AwardData awards = new AwardData().BytesRead(data);
            awards.UnpackAward();
            ShowAward.Show(awards);
            // The index byte follows the award block, so the awards must be read first for the
            // buffer to line up.
            int index = data.ReadUInt8();
            // Only the first award is applied to the card, and it is cast to Prop.
            Prop prop = awards.GetAllAward()[0] as Prop;
            item.SetProp(prop);
            item.SetPokerStatus(true);
            item.GamblingPrizeData.SetValue(prop.Count);
            GamblingManager.Instance.AddGamblingDrawData(new GamblingPrizeData().Create(prop.type, prop.Sid, prop.Count));

            if(!isFree)
            {
                // The price goes in as a negative first argument of UpdateSource, with the other
                // three at 0.
                Player.Instance.UpdateSource(-item.GetPrice(),0,0,0);
            }
        }
        
        return null;
    }
}
