using System;

/// <summary>
/// Times are whole seconds since 1970-01-01 UTC.
/// </summary>
public class UTCUtils
{
    private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// The device's present time in seconds since the epoch.
    /// </summary>
    public static int LocalUTC
    {
        get { return (int)(DateTime.UtcNow - Epoch).TotalSeconds; }
    }

    /// <summary>
    /// The wall-clock time of a zone: utc seconds shifted by the zone's offset in seconds, plus one
    /// hour while daylight saving is in force.
    /// </summary>
    public static DateTime GetStandardUTCDateTime(int utc, int zone, bool isDst)
    {
        return Epoch.AddSeconds((long)utc + zone + (isDst ? 3600 : 0));
    }
}
