/*
 * Listens on the Default connection for message id 2002 and routes each big-map push event to the
 * manager that owns it. A message is read as a sid byte, then a UInt16 event count, then for each
 * event a type byte followed by that event's payload, which the called manager reads from the same
 * buffer. Because every event shares one buffer, each manager must consume exactly its own payload
 * for the next type byte to line up. A type with no case reads no payload, so the next type byte
 * is taken from where that payload begins. Start registers the listener and OnDestroy removes it;
 * RegistListener and UnregistListener do the same.
 */
using UnityEngine;
using Core;

/// <summary>
/// 大地图服务器推送处理
/// </summary>
internal class PushMapServer : CmdComponent
{
    // 推送类型
    private enum PushEventType : byte
    {
        MARCH = 1, // 行军
        ADD_CITY = 2,  // 添加角色
        REMOVE_CITY = 3,  // 移除角色
        ADD_NPC = 4, // 添加NPC
        REMOVE_NPC = 5, // 移除NPC
        PROTECTION_CHANGE = 6, // 保护状态改变
        ARMY_STATIONED = 7, // 军队驻扎
        UpdateNpcData = 8, // Npc数据
        UpdateMarch = 9,//刷新行军行军状态
        /// <summary>
        /// The members after this one take the implicit values 11 to 14 in declaration order.
        /// Inserting or reordering members here changes which type byte each name matches.
        /// </summary>
        AddLegionCity = 10,
        RemoveLegionCity,
        MiracleOpen,
        /// <summary>
        /// 城内状态变化推送
        /// </summary>
        Update_City,
        /// <summary>
        /// 神迹支配更新推送
        /// </summary>
        Update_MiracleDefensivePoint,
    }

    // 初始化
    protected override void Awake()
    {
        base.Awake();
    }


    // Use this for initialization
    private void Start()
    {
        // The ?. on the connection means a missing Default connection silently skips registration.
        NetworkManager.Instance.GetNetConnection(NetConnectName.Default.ToString())?.AddListener(2002, Handler);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Performs the same registration as Start, but also tolerates a null NetworkManager.Instance.
    /// </summary>
    protected void RegistListener()
    {
        // 监测大地图推送
        NetworkManager.Instance?.GetNetConnection(NetConnectName.Default.ToString())?.AddListener(2002, Handler);
    }

    protected void UnregistListener()
    {
        // 监测大地图推送
        NetworkManager.Instance?.GetNetConnection(NetConnectName.Default.ToString())?.RemoveListener(2002);
    }

    /// <summary>
    /// Every event in the message is handled in a single synchronous pass over the buffer.
    /// </summary>
    private void Handler(ByteArray data)
    {
        byte sid = data.ReadUInt8();
        // The count is a UInt16, so one message can carry up to 65535 events. The loop counter is
        // ushort to match.
        ushort number = data.ReadUInt16();
        for (ushort i = 0; i < number; i++)
        {
            // The byte is cast to the enum without validation, so an unknown value matches no case
            // below.
            PushEventType pushType = (PushEventType)data.ReadUInt8();
            Debug.LogFormat("大地图推送 type: {0}", (byte)pushType);
            switch (pushType)
            {
                case PushEventType.MARCH: // 行军
                    MapRouteManager.Instance.AddSingle(data);
                    break;
                case PushEventType.ADD_CITY: // 添加角色
                    MapDataManager.Instance.AddPlayerData(data);
                    break;
                case PushEventType.REMOVE_CITY: // 移除角色
                    MapDataManager.Instance.RemovePlayerData(data);
                    break;
                // Update_City is value 13 and is passed to UpdatePlayerLegion.
                case PushEventType.Update_City:
                    MapDataManager.Instance.UpdatePlayerLegion(data);
                    break;
                case PushEventType.ADD_NPC: // 添加NPC
                    MapDataManager.Instance.AddNpc(data);
                    break;
                case PushEventType.REMOVE_NPC: // 移除NPC
                    MapDataManager.Instance.RemoveNpc(data);
                    break;
                case PushEventType.PROTECTION_CHANGE: // 保护状态改变
                    MapDataManager.Instance.UpdatePlayerProtection(data);
                    break;
                case PushEventType.ARMY_STATIONED: // 军队驻扎
                    MapDataManager.Instance.UpdateResourcePlayer(data);
                    break;
                case PushEventType.UpdateMarch://行军推送
                    MapRouteManager.Instance.UpdateSingle(data);
                    break;
                case PushEventType.AddLegionCity:
                    MapDataManager.Instance.AddLegionCity(data);
                    break;
                case PushEventType.RemoveLegionCity:
                    MapDataManager.Instance.RemoveLegionCity(data);
                    break;

                // MiracleOpen reads no payload. It clears the miracle list, re-requests the
                // miracle state, and re-enters the map at the player's own position.
                case PushEventType.MiracleOpen:
                    //神迹开启
                    MapMiracleManager.Instance.ClearList();

                    new NetMapGetMiracleState().Exec();
                    //跳转武将位置
                    MapManager.Instance.EnterMap(MapWorldScene.Instance.MyPosX, MapWorldScene.Instance.MyPosY, false);
                    break;

                case PushEventType.Update_MiracleDefensivePoint:
                    MapMiracleManager.Instance.ChangeMiracleDefensePoint(data);
                    break;

            }
        }
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {

    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Removing the 2002 listener on destroy stops the connection from calling Handler on a
        // destroyed component.
        NetworkManager.Instance?.GetNetConnection(NetConnectName.Default.ToString())?.RemoveListener(2002);
    }
}
