/*
 * Reads legion statistics counters from a ByteArray and exposes them through read-only properties.
 * The setters are private, so only DecodeMsg assigns them.
 */
using Core;
using UnityEngine; 
public class LegionStatisticsMessage : LegionMessage
{
    private int destroyCount;
    private int winCount;
    private int smallMiracleCount;
    private int greatMiracleCount;
    private int activeAwardCount;
    private int militaryAwardCount;
    private int prosperityCount;
    public int DestroyCount { get { return destroyCount; } private set { destroyCount = value; } }
    public int WinCount { get { return winCount; } private set { winCount = value; } }
    public int SmallMiracleCount { get { return smallMiracleCount; } private set { smallMiracleCount = value; } }
    public int GreatMiracleCount { get { return greatMiracleCount; } private set { greatMiracleCount = value; } }
    public int ActiveAwardCount { get { return activeAwardCount; } private set { activeAwardCount = value; } }
    public int MilitaryAwardCount { get { return militaryAwardCount; } private set { militaryAwardCount = value; } }
    public int ProsperityCount { get { return prosperityCount; } private set { prosperityCount = value; } }

    /// <summary>
    /// Unlike the other legion messages, this reads fixed-width numbers instead of a string list. A
    /// two-byte prosperity value comes first, then five four-byte counts in the order destroy, win,
    /// small miracle, great miracle, military award: 22 bytes in all (2 + 5 × 4). Reordering these
    /// reads shifts every later field.
    /// </summary>
    public LegionStatisticsMessage DecodeMsg(ByteArray data)
    { 
        ProsperityCount=data.ReadInt16();
        DestroyCount=data.ReadInt32();
        WinCount=data.ReadInt32();
        SmallMiracleCount=data.ReadInt32();
        GreatMiracleCount=data.ReadInt32();
        MilitaryAwardCount=data.ReadInt32();
        Debug.LogFormat("军团统计=》繁荣度排名：{0}，击杀数量：{1},胜利场次：{2}，占领小奇迹次数：{3}，占领大奇迹次数：{4}，军事嘉奖次数：{5}", ProsperityCount, DestroyCount, WinCount, SmallMiracleCount, GreatMiracleCount, MilitaryAwardCount);
        return this;
    }
}
