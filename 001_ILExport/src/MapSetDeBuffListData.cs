/*
 * Decodes one ranked player entry from a ByteArray, made of an id, a name, a head string and a
 * prosperity value.
 */
using Core;

public class MapSetDeBuffListData
{
    private int rankPlayerId;
    public int RankPlayerId { get { return rankPlayerId; } }
    private string rankPlayerName;
    public string RankPlayerName { get { return rankPlayerName; } }
    private string rankPlayerHead;
    public string RankPlayerHead { get { return rankPlayerHead; } }
    private int rankPlayerProsperity;
    public int RankPlayerProsperity { get { return rankPlayerProsperity; } }

    /// <summary>
    /// The field order is fixed: Int32 id, UTF-8 name, UTF-8 head, Int32 prosperity. It returns
    /// this so it can be used inline.
    /// </summary>
    public MapSetDeBuffListData ByteRead(ByteArray data)
    {
        rankPlayerId = data.ReadInt32();
        rankPlayerName = data.ReadUTF8();
        rankPlayerHead = data.ReadUTF8();
        rankPlayerProsperity = data.ReadInt32();
        return this;
    }
}
