using Core;

/// <summary>
/// One row of the landmark's occupation score ranking: a legion and its score.
/// </summary>
public class MapMiracleOccupyIntegralData
{
    private int legionIcon;
    public int LegionIcon { get { return legionIcon; } }

    private string legionNickName;
    public string LegionNickName { get { return legionNickName; } }

    private string legionName;
    public string LegionName { get { return legionName; } }

    private int integral;
    public int Integral { get { return integral; } }

    /// <summary>
    /// Reads the legion flag value, short name, name, then the score.
    /// </summary>
    public MapMiracleOccupyIntegralData BytesRead(ByteArray data)
    {
        legionIcon = data.ReadInt32();
        legionNickName = data.ReadUTF8();
        legionName = data.ReadUTF8();
        integral = data.ReadInt32();
        return this;
    }
}
