/*
 * Drives the Default connection's life cycle and the UI around it from the connection commands.
 * Startup parents this component under UApplication, creates the connection with reconnecting
 * enabled and connects to the last known server. Command handling hides or shows the mask, starts
 * a login or relogin, and gives up after repeated reconnect failures. Outside the login scene, a
 * disconnect shuts everything down and prompts the user to go back there. Loginer_Default is a
 * short-lived component that exists while a login request waits for its reply.
 */
using Core;
using UnityEngine;

public class NetworkManager_Default : CmdComponent
{
    public const string CmdConnectSucc = "CmdConnectSucc";
    public const string CmdReconnectSucc = "CmdReconnectSucc";
    public const string CmdConnectFail = "CmdConnectFail";
    public const string CmdDisconnected = "CmdDisconnected";
    public const string CmdLoginSucc = "CmdLoginSucc";
    public const string CmdLoginFail = "CmdLoginFail";
    /// <summary>
    /// After a disconnect, the failure reports arrive with ReconnectNumber at 1, 2 and then 3, so
    /// the third failed reconnect ends the retries.
    /// </summary>
    public const int MaxRetryConnectCount = 3;

    protected override void Awake()
    {
        base.Awake();

        this.RegistCmd(MyNetConnection.CmdNetworkConnected);
        this.RegistCmd(MyNetConnection.CmdNetworkReconnect);
        this.RegistCmd(MyNetConnection.CmdNetworkReconnected);
        this.RegistCmd(MyNetConnection.CmdNetworkConnectFail);
        this.RegistCmd(MyNetConnection.CmdNetworkReconnectFail);
        this.RegistCmd(MyNetConnection.CmdNetworkDisconnected);
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        // Only commands with a single string argument naming the Default connection are handled;
        // events for other connections are ignored.
        if (args.Length == 1 && args[0] is string)
        {
            string name = args[0] as string;
            if (name == NetConnectName.Default.ToString())
            {
                HandleNetEvent(cmd, name);
            }
        }
    }

    protected void HandleNetEvent(string evtName, string netName)
    {
        if (evtName == MyNetConnection.CmdNetworkConnected)
        {
            UIManager.Instance.HideMask();
            CMDCenter.DispatchCmd(CmdConnectSucc);

            Loginer_Default.Login();
        }
        else if (evtName == MyNetConnection.CmdNetworkReconnect)
        {
            // A reconnect attempt needs no UI change here, so the mask stays as it is.
            return;
        }
        else if (evtName == MyNetConnection.CmdNetworkReconnected)
        {
            UIManager.Instance.HideMask();
            CMDCenter.DispatchCmd(CmdReconnectSucc);

            // After a reconnect, login is requested again over the new link.
            Loginer_Default.Relogin();
        }
        else if (evtName == MyNetConnection.CmdNetworkConnectFail)
        {
            UIManager.Instance.HideMask();
        }
        else if (evtName == MyNetConnection.CmdNetworkReconnectFail)
        {
            // ReconnectNumber has already been advanced by the connection's earlier WaitReconnect
            // calls, so it counts the attempts made so far.
            var conn = NetworkManager.Instance.GetNetConnection(netName) as MyNetConnection;
            if (conn.ReconnectNumber >= MaxRetryConnectCount)
            {
                UIManager.Instance.HideMask();
                // The failure command is dispatched before the connection's own WaitReconnect
                // runs. Shutdown's Disconnect therefore clears IsAllowReconnect first, and no
                // further attempt is scheduled.
                Shutdown();
                if (UIManager.Instance.IsScene(SCENE_DEF.LoginScene)) // 登录时断网
                {
                    // CmdConnectFail is raised only when this happens during login; elsewhere
                    // nothing more is dispatched.
                    CMDCenter.DispatchCmd(CmdConnectFail);
                }
                return;
            }
        }
        else if (evtName == MyNetConnection.CmdNetworkDisconnected)
        {
            CMDCenter.DispatchCmd(CmdDisconnected);
            ServerDateSync.Instance.StopSync();

            // In the login scene the mask stays up while automatic reconnecting runs. In any other
            // scene, reconnecting is stopped and the user is sent back to the login scene.
            if (UIManager.Instance.IsScene(SCENE_DEF.LoginScene))
            {
                UIManager.Instance.ShowMask();
            }
            else
            {
                UIManager.Instance.HideMask();

                // Shutdown disconnects, which also disables reconnecting, so recovery happens only
                // through the prompt.
                Shutdown();

                PromtInfo info = new PromtInfo();
                info.text = Language.Trans("##Network_Disconnect");
                info.buttonStatus = 3;
                info.confirmBtnName = Language.Trans("##Network_ImmediateReconnection");
                info.callback = delegate (PromptResult result)
                {
                    UIManager.Instance.GotoScene(SCENE_DEF.LoginScene);
                };

                PromptPop.Show(info);
            }
        }
    }

    public static void Startup()
    {
        // The object is named after the type so Shutdown can find it with transform.Find.
        var go = new GameObject(typeof(NetworkManager_Default).Name);
        var ins = go.AddComponent<NetworkManager_Default>();
        ins.transform.SetParent(UApplication.Instance.transform, false);
        MyNetConnection conn = new MyNetConnection(NetConnectName.Default, null);
        // Without this flag, WaitReconnect would drop straight to Unconnected after a failure or
        // disconnect.
        conn.IsAllowReconnect = true;
        // A missing last user response is treated the same as missing server info.
        UserInfoResponse.ServerInfo info = ServerInfoGetter_Default.LastUserResponse?.Server;
        if (info != null)
        {
            UIManager.Instance.ShowMask();
            conn.Connect(info.Addr, info.Port);
        }
        else
        {
            Debug.LogErrorFormat("ServerInfo Error => server info is null");
            CMDCenter.DispatchCmd(CmdConnectFail);
        }
    }

    public static void Shutdown()
    {
        var trans = UApplication.Instance.transform.Find(typeof(NetworkManager_Default).Name);
        if (trans != null)
        {
            GameObject.Destroy(trans.gameObject);
        }

        // The null-conditional call tolerates the case where no Default connection is registered.
        NetworkManager.Instance.GetNetConnection(NetConnectName.Default.ToString())?.Disconnect();
    }

    /// <summary>
    /// 给登录服发送网络协议
    /// </summary>
    public class Loginer_Default : NetWorkCmdComponent
    {
        private static string InstanceName { get { return typeof(Loginer_Default).Name; } }
        private static void Startup()
        {
            UIManager.Instance.ShowMask();
            // Any earlier instance is removed first, so repeated Login or Relogin calls leave just
            // one waiting component.
            Shutdown();

            // This component receives the login reply in HandlerNetWorkCmd and removes itself
            // there.
            Loginer_Default ins = new GameObject(InstanceName).AddComponent<Loginer_Default>();
            ins.transform.SetParent(UApplication.Instance.transform, false);
        }

        private static void Shutdown()
        {
            UIManager.Instance.HideMask();

            var ins = UApplication.Instance.transform.Find(InstanceName);
            if (ins != null)
            {
                GameObject.Destroy(ins.gameObject);
            }
        }

        public static void Login()
        {
            Startup();
            RequestLogin();
        }

        public static void Relogin()
        {
            // Relogin follows the same steps as Login.
            Startup();
            RequestLogin();
        }
        /// <summary>
        /// 临时代码，用来判断是谁第一次登陆的。
        /// </summary>
        private static void RequestLogin()
        {
            // The value comes from the Android bridge and is narrowed to a byte when it goes into
            // the request.
            int netstate = NativeSDKManager.Instance.CallAndroid<int>("GetNetState");
            string uid = null;
            // The UID comes from the last server response if there is one, otherwise from the
            // saved cookie; after a successful login the response is cleared, so a relogin uses
            // the cookie.
            if (ServerInfoGetter_Default.LastUserResponse != null)
            {
                uid = ServerInfoGetter_Default.LastUserResponse.UID;
            }
            else
            {
                uid = Cookie.GetUserInfo().UID;
            }
            // First-time users also send system info JSON: from the native bridge on Android, from
            // Cookie.GetMobileFalseData elsewhere. An empty result is logged but still sent.
            if (UUidRecord.Instance.IsGreenHand(uid))
            {
                string _sysinfojson = string.Empty;
                if (Application.platform == RuntimePlatform.Android)
                {
                    _sysinfojson = NativeBridge.Call<string>("GetSysteInfoJson");
                    if (string.IsNullOrEmpty(_sysinfojson))
                    {
                        Debug.LogErrorFormat("GetSysteInfoJson Failure!");
                    }
                }
                else
                {
                    _sysinfojson = Cookie.GetMobileFalseData();
                }
                new RqtLogin(uid, (byte)netstate, true, _sysinfojson).Exec();
            }
            else
            {
                new RqtLogin(uid, (byte)netstate).Exec();
            }
        }

        public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
        {
            if (requester is RqtLogin)
            {
                // Any login reply, success or failure, removes the waiting component.
                Shutdown();

                if (requester.Code == 0)
                {
                    UserInfoResponse serverInfo = ServerInfoGetter_Default.LastUserResponse;
                    // 保存服务器cookie  userInfo ， 指定服务器
                    if (serverInfo != null)
                    {
                        // The chosen server and UID are saved to the cookie before
                        // ServerInfoGetter is cleared, since later relogins read them from there.
                        Cookie.GetUserInfo().Set(serverInfo.UID, serverInfo.Server.Id, serverInfo.Server.Addr, serverInfo.Server.Port);
                        Cookie.Save();
                    }
                    ServerInfoGetter_Default.Clear();
                    CMDCenter.DispatchCmd(NetworkManager_Default.CmdLoginSucc);
                }
                else
                {
                    CMDCenter.DispatchCmd(NetworkManager_Default.CmdLoginFail);
                }
            }
        }
    }
}
