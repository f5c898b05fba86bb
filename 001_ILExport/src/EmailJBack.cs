using Core;
using UnityEngine;

/// <summary>
/// Listens on the default connection for the server's new-mail push (channel EmailJBack); the
/// push only signals new mail, so the unread counts are asked for again.
/// </summary>
public class EmailJBack
{
    public static void Startup()
    {
        NetConnection conn = NetworkManager.Instance.GetNetConnection(NetConnectName.Default.ToString());
        if (conn == null)
        {
            Debug.LogErrorFormat("EmailJBack Error => connection {0} is null", NetConnectName.Default);
            return;
        }
        // A channel holds one listener, so an earlier one is replaced.
        conn.RemoveListener((short)NetChannels.EmailJBack);
        conn.AddListener((short)NetChannels.EmailJBack, OnNewMail);
    }

    private static void OnNewMail(ByteArray data)
    {
        new RqtGetAllUnreadCount().Exec();
    }
}
