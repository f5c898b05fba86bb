using Core;
using UnityEngine;

/// <summary>
/// Listens on the default connection for messages the server pushes on the Server2Client
/// channel; each push starts with its kind's type byte (PushType), then the data its reader reads.
/// The legion's pushes (channel LegionJBack) go to the legion manager.
/// </summary>
public class ServerMessageListener
{
    /// <summary>
    /// The kinds of push on Server2Client and their type bytes, each read by the manager named.
    /// </summary>
    public enum PushType : byte
    {
        WorldChat = 1,          // ChatManager.ReceiveMessages: a batch of world chat lines
        LegionChat = 2,         // ChatManager.ReceiveLegionMessages: a batch of legion chat lines
        TowerAttack = 3,        // TowerManager.ReceiveMessages: an attack on the city
        TowerAttackRemove = 4,  // TowerManager.ReceiveRemoveId
        TowerAttackChange = 5,  // TowerManager.ReceiveChangeId
        LegionInvitation = 6,   // LegionManager.ReadInvatationOne
        LegionPost = 7,         // LegionManager.ReadPostAppointment
        LegionTimeHelp = 8,     // LegionManager.ReadTimeHelp
        Hospital = 9,           // HospitalManager.ReadHospitalData
        SoldierLost = 10,       // BattalionManager.SubBytesRead
        SoldierReset = 11,      // BattalionManager.ResetPartBytesRead
        Props = 12,             // PropManager.BatchBytesRead
        HeroAdd = 13,           // HeroManager.AddHeroBytesRead
        Equips = 14,            // HeroEquipManager.UpdateBytesRead
        EpicMission = 15,       // EpicMissionManager.UpdateBytes
        ChapterMission = 16,    // ChapterMissionManager.MissionConditionUpdate
        DailyActive = 17,       // DailyActiveManager.ReceiveMessage
        DailyActiveReset = 18,  // DailyActiveManager.ResetByte
        CommonActivity = 19,    // CommonActivityManager.UpdateByte
        RouteUpdate = 20,       // a RouteTypeEnum byte, then that PlayerRouteManager's UpdateBytesRead
    }

    public static void Startup()
    {
        NetConnection conn = NetworkManager.Instance.GetNetConnection(NetConnectName.Default.ToString());
        if (conn == null)
        {
            Debug.LogErrorFormat("ServerMessageListener Error => connection {0} is null", NetConnectName.Default);
            return;
        }
        // A channel holds one listener, so an earlier one is replaced.
        conn.RemoveListener((short)NetChannels.Server2Client);
        conn.AddListener((short)NetChannels.Server2Client, OnMessage);
        conn.RemoveListener((short)NetChannels.LegionJBack);
        conn.AddListener((short)NetChannels.LegionJBack, data => Player.Instance.LegionMgr.ReadLegionChange(data));
    }

    private static void OnMessage(ByteArray data)
    {
        Player player = Player.Instance;
        switch ((PushType)data.ReadUInt8())
        {
            case PushType.WorldChat: player.ChatMgr.ReceiveMessages(data); break;
            case PushType.LegionChat: player.ChatMgr.ReceiveLegionMessages(data); break;
            case PushType.TowerAttack: player.TowerMgr.ReceiveMessages(data); break;
            case PushType.TowerAttackRemove: player.TowerMgr.ReceiveRemoveId(data); break;
            case PushType.TowerAttackChange: player.TowerMgr.ReceiveChangeId(data); break;
            case PushType.LegionInvitation: player.LegionMgr.ReadInvatationOne(data); break;
            case PushType.LegionPost: player.LegionMgr.ReadPostAppointment(data); break;
            case PushType.LegionTimeHelp: player.LegionMgr.ReadTimeHelp(data); break;
            case PushType.Hospital: player.HospitalMgr.ReadHospitalData(data); break;
            case PushType.SoldierLost: player.BattalionMgr.SubBytesRead(data); break;
            case PushType.SoldierReset: player.BattalionMgr.ResetPartBytesRead(data); break;
            case PushType.Props: player.PropMgr.BatchBytesRead(data); break;
            case PushType.HeroAdd: player.HeroMgr.AddHeroBytesRead(data); break;
            case PushType.Equips: player.EquipMgr.UpdateBytesRead(data); break;
            case PushType.EpicMission: player.EpicMissionMgr.UpdateBytes(data); break;
            case PushType.ChapterMission: player.ChapterMission.MissionConditionUpdate(data); break;
            case PushType.DailyActive: player.DailyManager.ReceiveMessage(data); break;
            case PushType.DailyActiveReset: player.DailyManager.ResetByte(data); break;
            case PushType.CommonActivity: player.CommonActivityMgr.UpdateByte(data); break;
            case PushType.RouteUpdate: player.RouteGroup.GetRouteManagerByType((RouteDataBase.RouteTypeEnum)(sbyte)data.ReadUInt8()).UpdateBytesRead(data); break;
        }
    }
}
