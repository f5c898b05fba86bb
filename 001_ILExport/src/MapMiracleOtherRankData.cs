/*
 * Holds a rank snapshot made of three groups of fields: another player's entry, a "last" entry and
 * the player's own rank and integral. Each decode method fills only its own group from the
 * ByteArray and returns this, so calls can be chained. The group a caller decodes depends on which
 * method it calls.
 */
using Core;

public class MapMiracleOtherRankData
{
    private byte otherRank;
    public byte OtherRank { get { return otherRank; } }
    private int otherId;
    public int OtherID { get { return otherId; } }
    private string otherName;
    public string OtherName { get { return otherName; } }
    private int otherIntegral;
    public int OtherIntegral { get { return otherIntegral; } }

    private byte lastRank;
    public byte LastRank { get { return lastRank; } }
    private int lastId;
    public int LastID { get { return lastId; } }
    private string lastName;
    public string LastName { get { return lastName; } }
    private int lastIntegral;
    public int LastIntegral { get { return lastIntegral; } }
    private int myRank;
    public int MyRank { get { return myRank; } }
    private int myIntegral;
    public int MyIntegral { get { return myIntegral; } }


    /// <summary>
    /// Reads only the player's own rank and integral, as two Int32 values in that order.
    /// </summary>
    public MapMiracleOtherRankData DecodeData(ByteArray data)
    {
        myRank = data.ReadInt32();
        myIntegral = data.ReadInt32();
        return this;
    }

    /// <summary>
    /// The field order must match the stream: a UInt8 rank, an Int32 id, a UTF-8 name and an Int32
    /// integral.
    /// </summary>
    public MapMiracleOtherRankData BytesRead(ByteArray data )
    {
        otherRank = data.ReadUInt8();
        otherId = data.ReadInt32();
        otherName = data.ReadUTF8();
        otherIntegral = data.ReadInt32();
        return this;
    }

    public MapMiracleOtherRankData Decode(ByteArray data)
    {
        lastRank = data.ReadUInt8();
        // A rank of 0 ends the read after one byte. The id, name and integral keep their earlier
        // values, which are the defaults on a new instance.
        if(LastRank == 0)
        {
            return this;
        }
        lastId = data.ReadInt32();
        lastName = data.ReadUTF8();
        lastIntegral = data.ReadInt32();
        return this;
    }
}
