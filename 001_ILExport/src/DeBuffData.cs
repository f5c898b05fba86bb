using Core;

/// <summary>
/// One prison (debuff) slot of the landmark: the player it is set on (DeID 0 = not set).
/// </summary>
public class DeBuffData
{
    private int deId;
    public int DeID { get { return deId; } }

    private string deHead;
    public string DeHead { get { return deHead; } }

    private string deName;
    public string DeName { get { return deName; } }

    private string deLegionNickName;
    public string DeLegionNickName { get { return deLegionNickName; } }

    /// <summary>
    /// Reads the player id; head, name and legion short name follow only for a set slot.
    /// </summary>
    public DeBuffData BytesRead(ByteArray data)
    {
        deId = data.ReadInt32();
        if (deId != 0)
        {
            deHead = data.ReadUTF8();
            deName = data.ReadUTF8();
            deLegionNickName = data.ReadUTF8();
        }
        return this;
    }
}
