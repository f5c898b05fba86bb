/*
 * Login prompt that lists servers from Config/ServerList.json and connects to the chosen one.
 * Start builds one item per entry and selects the first. OnClickLogin packs the choice into a
 * single-server user-info response, starts the networking services and locks the button. The
 * registered commands then lead either to the main scene or to an error tip that unlocks the
 * button.
 */
using Core;
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ServerSelectPrompt : CmdComponent
{
    [SerializeField]
    protected ServerSelectItem ServerSelectItem_t;

    [SerializeField]
    protected Transform _uiServerListContainer;

    [SerializeField]
    protected UIButton _uiLoginButton;

    protected JsonData serverListJson;

    /// <summary>
    /// Starts at -1 so the first selection has no previous highlight to clear.
    /// </summary>
    protected int currentIndex = -1;
    protected List<ServerSelectItem> itemList = new List<ServerSelectItem>();

    protected override void Awake()
    {
        base.Awake();
        this.RegistCmd("CmdConnectFail", false, CmdPriority.General);
        this.RegistCmd("CmdLoginSucc", false, CmdPriority.General);
        this.RegistCmd("CmdLoginFail", false, CmdPriority.General);
    }

    protected void Start()
    {

        UpdateServerList();
    }

    protected void UpdateServerList()
    {
        TextAsset asset = ResourceManager.Instance.LoadSync<TextAsset>("Config/ServerList.json");
        if (asset == null)
        {
            Debug.LogErrorFormat("加载失败：url = {0}", "Config/ServerList.json");
            return;
        }

        string content = asset.text;
        JsonData serverListJsonHead = JsonMapper.ToObject(content);

        // The config needs a top-level ServerList array, and each entry needs the Name, IP and
        // Port strings.
        serverListJson = serverListJsonHead["ServerList"];

        for (int i = 0; i < serverListJson.Count; i++)
        {
            ServerSelectItem item = GameObject.Instantiate(ServerSelectItem_t, _uiServerListContainer, false);
            item.Index = i;
            item.Data = serverListJson[i];
            // Each item reports clicks back here, so only one border is lit at a time.
            item.selectedEvent = ItemSelectedHandler;

            itemList.Add(item);
        }
        // Selecting index 0 here requires at least one server entry.
        ItemSelectedHandler(0);
    }

    protected void ItemSelectedHandler(int index)
    {
        if (index == currentIndex)
        {
            return;
        }

        // Range check skips clearing when nothing is selected yet, as with -1 on the first call.
        if (currentIndex >= 0 && currentIndex < itemList.Count)
        {
            itemList[currentIndex].Selected = false;
        }
        currentIndex = index;
        itemList[currentIndex].Selected = true;
    }

    public void OnClickLogin()
    {
        JsonData node = serverListJson[currentIndex];
        string Name = (string)node["Name"];
        string IP = (string)node["IP"];
        // The port string is turned into an integer here, so a non-numeric value throws.
        int PORT = Convert.ToInt32((string)node["Port"]);
        JsonData json = new JsonData();
        // Only the chosen server goes into the list, always with id 0.
        json.Add(new JsonData() { ["id"] = 0, ["name"] = Name, ["addr"] = IP, ["port"] = PORT });

        JsonData userInfoData = new JsonData()
        {
            ["uid"] = Cookie.GetUserInfo().UID ?? CreateUID(),
            ["serverList"] = json
        };
        ServerInfoGetter_Default.SetLastUserResponse(new UserInfoResponse().Decode(userInfoData));

        NetworkManager_Default.Startup();
        ServerMessageListener.Startup();
        EmailJBack.Startup();
        // Greying and disabling raycasts blocks repeat logins until a failure command turns them
        // back on.
        _uiLoginButton.SetGray(true);
        _uiLoginButton.GetComponent<UIImage>().raycastTarget = false;
    }

    public string CreateUID()
    {
        long time;
        DateTime baseTime = DateTime.UtcNow;
        // The value is already UTC, so this conversion leaves it unchanged.
        baseTime = baseTime.ToUniversalTime();
        time = baseTime.Ticks - 621355968000000000;

        // The ID joins a tick-based number, a random float below 10000 and the graphics device ID.
        return string.Format("U{0}_{1}_{2}", time, UnityEngine.Random.value * 10000, SystemInfo.graphicsDeviceID);
    }

    public static void Show()
    {


        GameObject gameObject = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/LoginScene/ServerSelectPrompt.prefab");
        gameObject.transform.SetParent(UIManager.Instance.PromptRoot, false);
        // Moving it to the last sibling draws it above other prompts under PromptRoot.
        gameObject.transform.SetAsLastSibling();

    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "CmdLoginSucc")
        {
            new RqtGetLastMessage().Exec(); //建连成功之后添加消息获取
            TrackEventManager.Instance.LoginTrackEvent(Player.Instance.UserID);

            UIManager.Instance.GotoScene(SCENE_DEF.MainScene);
        }
        else if (cmd == "CmdConnectFail" || cmd == "CmdLoginFail")
        {
            // Both connection failure and login failure land here and let the user try another
            // server.
            TipsCoontrol.Show("网络连接失败！请选择其他服务器。");
            _uiLoginButton.SetGray(false);
            _uiLoginButton.GetComponent<UIImage>().raycastTarget = true;
        }
    }
}
