/*
 * Decodes a legion tech prop donation record; the layout matches the gold record but carries three
 * integers and no legion gold.
 */
using Core;
using UnityEngine;

public class LegionTechDonationMessage_Prop : LegionMessage
{
    protected int _donatedPropCount;
    protected int _getedDonationPoint;
    protected int _legionGetedTechPoint;

    public int DonatedPropCount { get { return _donatedPropCount; } }
    public int GetedDonationPoint { get { return _getedDonationPoint; } }
    public int LegionGetedTechPoint { get { return _legionGetedTechPoint; } }

    /// <summary>
    /// Requires at least three strings, each parsed with int.Parse. Any extra strings are consumed
    /// from the stream but ignored.
    /// </summary>
    public LegionTechDonationMessage_Prop Decode(ByteArray data)
    {
        _type = MessageType.TechPropDonationHistoryMessage;
        var arr = base.Decode(data);
        _donatedPropCount = int.Parse(arr[0]);
        _getedDonationPoint = int.Parse(arr[1]);
        _legionGetedTechPoint = int.Parse(arr[2]);

        return this;
    }
}
