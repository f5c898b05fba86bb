using Core;

/// <summary>
/// One legion bonus slot of the landmark: the member it is given to (MID 0 = not given).
/// </summary>
public class LegionBuffData
{
    private int mId;
    public int MID { get { return mId; } }

    private string mHead;
    public string MHead { get { return mHead; } }

    private string mName;
    public string MName { get { return mName; } }

    private string legionNick;
    public string LegionNick { get { return legionNick; } }

    /// <summary>
    /// Reads the member id; head, name and legion short name follow only for a given slot.
    /// </summary>
    public LegionBuffData BytesRead(ByteArray data)
    {
        mId = data.ReadInt32();
        if (mId != 0)
        {
            mHead = data.ReadUTF8();
            mName = data.ReadUTF8();
            legionNick = data.ReadUTF8();
        }
        return this;
    }
}
