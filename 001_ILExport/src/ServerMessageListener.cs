using Core;
using UnityEngine;

/// <summary>
/// Listens on the default connection for messages the server pushes on the Server2Client
/// channel; each push is a batch of world chat messages for the chat manager. The legion's pushes
/// (channel LegionJBack) go to the legion manager.
/// </summary>
public class ServerMessageListener
{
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
        Player.Instance.ChatMgr.ReceiveMessages(data);
    }
}
