/*
 * Runs the login flow for this screen. Start drops any open network connection and asks
 * ServerInfoGetter_Default for server info, and the callback either shows a retry prompt or calls
 * LoginServer. LoginServer registers for the connect and login result commands and then starts the
 * network, message listener and mail services. HandlerCmd reacts to those results: on success it
 * sends follow-up requests, and on failure it unregisters and offers a retry. _isReconnected
 * controls both the loading mask and the switch to the main scene.
 */
using UnityEngine;
using Core;

public class LoginUI : CmdComponent 
{
    /// <summary>
    /// When true, the fetch shows a loading mask and a successful login moves to the main scene.
    /// </summary>
    protected bool _isReconnected = true;

    public bool IsReconnected
    {
        set { _isReconnected = value; }
        get { return _isReconnected; }
    }

    public void GotoHomeScene()
    { 
        UIManager.Instance.GotoScene (SCENE_DEF.MainScene);
    }

    protected void Start()
    { 
        // 强制断开网络
        NetworkManager_Default.Shutdown ();
        // The shutdown runs first, so the fetch and the later login begin with no earlier
        // connection still open.
        GetServerInfo ();
    }

    protected void Test()
    {
        var serverLst = new LitJson.JsonData() {
            new LitJson.JsonData() {["id"] = 1001 , ["name"] = "Test", ["addr"] = "192.168.0.198" , ["port"] = 8001},
        };

        var serverInfoData = new LitJson.JsonData() {
            ["uid"] = "<test-uid>",
            ["serverList"] = serverLst
        };

        // Stores a locally built response and goes straight to LoginServer, skipping the
        // server-info fetch.
        ServerInfoGetter_Default.SetLastUserResponse (new UserInfoResponse ().Decode (serverInfoData));

        LoginServer ();
    }

    protected void GetServerInfo()
    {
        if (_isReconnected) {
            // The mask is hidden in OnServerInfoReceived under the same flag, so showing and
            // hiding stay paired.
            UIManager.Instance.ShowMask (Language.Trans ("##Login_GetServerInfo"), 60);
        }
        ServerInfoGetter_Default.Startup (this.OnServerInfoReceived);
    }

    private void OnServerInfoReceived(UserInfoResponse userInfo)
    {
        Debug.Log ("GetServerInfo Complete!");
        if (_isReconnected) {
            UIManager.Instance.HideMask ();
        }
        // Failure is judged by the stored LastUserResponse being null, not by the userInfo
        // argument.
        if(ServerInfoGetter_Default.LastUserResponse == null)
        {
            GetServerInfoFail();
        }
        else
            LoginServer ();
    }

    private void GetServerInfoFail()
    {
        PromtInfo info = new PromtInfo ();
        info.text = Language.Trans ("##LoadingScene_GetServerInfoFailTip");
        info.buttonStatus = 1;
        // 返回键只有一个
        info.confirmBtnName = Language.Trans ("##LoadingScene_RetryGetServerInfoCaption");
        info.callback = this.OnRetryGetServerInfo;
        PromptPop.Show (info);
    }

    private void OnRetryGetServerInfo(PromptResult result)
    {
        // The retry re-enters GetServerInfo through this.Repeat with 0f and 1, so the mask and
        // callback are set up again.
        this.Repeat (0f, 1, (i)=>{
            GetServerInfo ();
        });
    }

    /// <summary>
    /// 登录游戏服务器
    /// </summary>
    protected void LoginServer()
    {
        (this as ICmdReceiver).RegistCmd ("CmdConnectFail");
        (this as ICmdReceiver).RegistCmd ("CmdLoginSucc");//进入游戏
        (this as ICmdReceiver).RegistCmd ("CmdLoginFail");
        // The commands are registered before the services start, so a result raised during startup
        // still reaches HandlerCmd.
        NetworkManager_Default.Startup();
        ServerMessageListener.Startup ();
        EmailJBack.Startup ();
    }

    /// <summary>
    /// CMD命令处理
    /// </summary>
    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "CmdLoginSucc") {
            new RqtGetLastMessage ().Exec ();
            TrackEventManager.Instance.LoginTrackEvent (Player.Instance.UserID);

            Player.Instance.PayGroup.RequestPayQuery ();
            if (IsReconnected) {
                GotoHomeScene ();
            }
        } else if (cmd == "CmdConnectFail" || cmd == "CmdLoginFail") { // 断开或连接失败
            (this as ICmdReceiver).UnRegistCmd ("CmdConnectFail");
            (this as ICmdReceiver).UnRegistCmd ("CmdLoginSucc");
            (this as ICmdReceiver).UnRegistCmd ("CmdLoginFail");
            // 进入游戏失败
            PromtInfo info = new PromtInfo ();
            info.text = Language.Trans ("##Login_FailureTip");
            info.buttonStatus = 1;
            // 返回键只有一个
            info.confirmBtnName = Language.Trans ("##Login_Retry");
            info.callback = this.OnLoginRetry;
            PromptPop.Show (info);
        }
    }

    private void OnLoginRetry(PromptResult result)
    {
        LoginServer ();
    }
}
