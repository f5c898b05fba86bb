using Core;

/// <summary>
/// One occupation record of a landmark: the legion that took it and when.
/// </summary>
public class MapMiracleOccRecordData
{
    private string legionNickName;
    public string LegionNickName { get { return legionNickName; } }

    private string legionName;
    public string LegionName { get { return legionName; } }

    private string occTime;
    public string OccTime { get { return occTime; } }

    /// <summary>
    /// Reads legion short name, legion name, then the occupation time text.
    /// </summary>
    public MapMiracleOccRecordData BytesRead(ByteArray data)
    {
        legionNickName = data.ReadUTF8();
        legionName = data.ReadUTF8();
        occTime = data.ReadUTF8();
        return this;
    }
}
