/*
 * Decodes a legion tech gold donation record into four integers, taken in order from the shared
 * string list.
 */
using Core;
using UnityEngine;

public class LegionTechDonationMessage_Gold : LegionMessage
{
    protected int _donatedGold;
    protected int _getedDonationPoint;
    protected int _legionGetedTechPoint;
    protected int _legionGetedGold;

    public int DonatedGold { get { return _donatedGold; } }
    public int GetedDonationPoint { get { return _getedDonationPoint; } }
    public int LegionGetedTechPoint { get { return _legionGetedTechPoint; } }
    public int LegionGetedGold { get { return _legionGetedGold; } }

    /// <summary>
    /// Sets the type before reading, because Generate does not set it. Expects at least four
    /// strings, and int.Parse throws on any string that is not a valid integer.
    /// </summary>
    public LegionTechDonationMessage_Gold Decode(ByteArray data)
    {
        _type = MessageType.TechGoldDonationHistoryMessage;
        var arr = base.Decode(data);
        _donatedGold = int.Parse(arr[0]);
        _getedDonationPoint = int.Parse(arr[1]);
        _legionGetedTechPoint = int.Parse(arr[2]);
        _legionGetedGold = int.Parse(arr[3]);
        return this;
    }
}
