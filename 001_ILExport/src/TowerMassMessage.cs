/*
 * Decodes a mass-march record from a ByteArray in fixed wire order and tracks its remaining time
 * against the synced server clock; ChaneTime and Decode both copy EndTime into CompleteTime, which
 * IsCompleted checks.
 */
using System.Collections.Generic;
using Core;

public class TowerMassMessage : TimeQueue
{
    public int EndTime { private set; get; }
    public TowerPlayer LeftPlayer { set; get; }
    public int MassCount { private set; get; }
    private List<TowerPlayer> mass_Players;
    public string DefName { private set; get; }
    public string DefAlliance { private set; get; }
    public int DefLv { private set; get; }
    public string DefHead { private set; get; }
    public int DefUserID { private set; get; }
    public bool IsCompleted
    {
        // Turns true once server time reaches CompleteTime, with no new decode needed.
        get { return CompleteTime <= ServerDateSync.Instance.ServerUTC; }
    }

    public TowerMassMessage()
    {
        mass_Players = new List<TowerPlayer>();
    }

    public List<TowerPlayer> GetAllMassPlayers()
    {
        return mass_Players;
    }

    public void ChaneTime(int time)
    {
        EndTime = time;
        // With EndTime 1000 at server time 940, TotalTime is 60; it goes negative once EndTime has
        // passed.
        TotalTime = EndTime - ServerDateSync.Instance.ServerUTC;
        CompleteTime = EndTime;
    }

    public TowerMassMessage Decode(ByteArray data)
    {
        Id = data.ReadInt32();
        EndTime = data.ReadInt32();
        TotalTime = EndTime - ServerDateSync.Instance.ServerUTC;
        CompleteTime = EndTime;
        // Clearing first stops a repeated Decode on this instance from appending to the old list.
        mass_Players.Clear();
        TowerPlayer atk = new TowerPlayer();
        LeftPlayer = atk.MassDecode(data);
        MassCount = data.ReadInt8();
        for (int i = 0; i < MassCount; ++i)
        {
            DefUserID = data.ReadInt32();
            DefName = data.ReadUTF8();
            DefLv = data.ReadInt8();
            DefAlliance = data.ReadUTF8();
            DefHead = data.ReadUTF8();
            // Each entry's defender fields come before its player record, so these reads must stay
            // in this order.
            mass_Players.Add(new TowerPlayer().AtkDecode(data));
        }
        return this;
    }

}
