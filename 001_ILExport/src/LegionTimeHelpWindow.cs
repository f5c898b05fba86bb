/*
 * Lists the legion's time-help requests, the player's honor earned today and a help-all button.
 * Start fetches a fresh list only if the last update is at least the minimum interval old;
 * otherwise it draws the stored list. The ServerTime command re-checks the age on each tick. Once
 * a fetch has been issued, further timed fetches wait for the maximum interval instead. Each list,
 * help or help-all response calls UpdateState, which rebuilds the rows and enables help-all only
 * when some entry belongs to another player.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class LegionTimeHelpWindow : UIWindow
{
    #region UI Members
    [SerializeField]
    protected Text _uiHonor = null;
    [SerializeField]
    protected ProgressBar _uiHonorProgressBar = null;
    [SerializeField]
    protected Transform _uiHelpItemContainer = null;
    [SerializeField]
    protected UIButton _uiHelpAllButton = null;
    #endregion

    #region fields
    [SerializeField]
    protected string _helpItemTemplateURL = "UPrefabs/Window/Legion/LegionTimeHelp/LegionTimeHelpItem.prefab";
    /// <summary>
    /// This flag turns true once a list fetch has been issued from this window. From then on the
    /// ServerTime check uses the maximum interval instead of the minimum.
    /// </summary>
    protected bool _isRequsetTimeHelpList = false;
    #endregion
    protected override void Awake()
    {
        base.Awake();
        backButton.onClick.AddListener(Close);
        _uiHelpAllButton.onClick.AddListener(OnClickHelpAllButton);
    }
    protected override void Start()
    {
        ExtensionICmdReceiver.RegistCmd(this, "Legion_OutLegion");
        ExtensionICmdReceiver.RegistCmd(this, "ServerTime");
        ExtensionICmdReceiver.RegistCmd(this, "Legion_ApplyTimeHelp");

        // The button stays disabled until UpdateState decides whether there is anyone to help.
        _uiHelpAllButton.SetGray(true, true);
        _uiHelpAllButton.GetComponent<UIImage>().raycastTarget = false;
        if(ServerDateSync.Instance.ServerUTC - Player.Instance.LegionMgr.Self.SelfMemberInfo.LastUpdateTimeHelpListTime >= LegionCfg.LegionTimeHelpListUpdateMinInterval)
        {
            _isRequsetTimeHelpList = true;
            new RqtGetLegionTimeHelpList().Exec();
        }
        else
        {
            _isRequsetTimeHelpList = false;
            UpdateState();
        }
    }

    protected void UpdateState()
    {
        var legion = Player.Instance.LegionMgr.Self;
        _uiHonor.text = Language.Trans("##Public_CurrentAndMax", legion.SelfMemberInfo.HonorOfTodayGeted, LegionCfg.LegionHonorPerDayGetedLimit);
        // The bar shows honor as a fraction of the daily limit, so 30 of 100 gives 0.3.
        _uiHonorProgressBar.Percent = (float)legion.SelfMemberInfo.HonorOfTodayGeted / (float)LegionCfg.LegionHonorPerDayGetedLimit;

        // Destroy is deferred to the end of the frame, so removing children while enumerating the
        // Transform is allowed. Every call rebuilds all rows from scratch.
        foreach(Transform item in _uiHelpItemContainer)
        {
            GameObject.Destroy(item.gameObject);
        }
        var itemTemplate = ResourceManager.Instance.LoadSync<GameObject>(_helpItemTemplateURL).GetComponent<LegionTimeHelpItem>();
        var itemDatas = legion.TimeHelpList;
        // availableIn stays true only while every entry so far has the player's own ID; the first
        // foreign entry makes it false for good. For example, [own, other, own] gives false, which
        // enables the button. An empty list leaves it true, so the button stays gray.
        bool availableIn = true;
        foreach (var item in itemDatas)
        {
            if(availableIn)
                availableIn = item.PlayerID == Player.Instance.UserID;

            var go = GameObject.Instantiate<LegionTimeHelpItem>(itemTemplate, _uiHelpItemContainer, false);
            go.Data = item;
        }
        _uiHelpAllButton.SetGray(availableIn, true);
        // Turning off raycastTarget blocks clicks whenever the button is gray.
        _uiHelpAllButton.GetComponent<UIImage>().raycastTarget = !availableIn;
    }
    public void OnClickHelpAllButton()
    {
        new RqtDoTimeHelpAll().Exec();
        // The button is grayed at once so repeated presses are blocked until the response's
        // UpdateState re-evaluates it.
        _uiHelpAllButton.SetGray(true, true);
        _uiHelpAllButton.GetComponent<UIImage>().raycastTarget = false;
    }
    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == "ServerTime")
        {
            var deltaTime = ServerDateSync.Instance.ServerUTC - Player.Instance.LegionMgr.Self.SelfMemberInfo.LastUpdateTimeHelpListTime;
            // For example, with a minimum of 10 and a maximum of 60, an age of 12 triggers the
            // first fetch and sets the flag. After that, only an age of 60 or more triggers
            // another fetch.
            if (_isRequsetTimeHelpList)
            {
                if (deltaTime >= LegionCfg.LegionTimeHelpListUpdateMaxInterval)
                {
                    new RqtGetLegionTimeHelpList().Exec();
                }
            }
            else if(deltaTime >= LegionCfg.LegionTimeHelpListUpdateMinInterval)
            {
                    _isRequsetTimeHelpList = true;
                    new RqtGetLegionTimeHelpList().Exec();
            }
        }
        else if (cmd == "Legion_OutLegion")
        {
            UIManager.Instance.CloseAllWindows();
            UIManager.Instance.ShowWindow(WINDOW_DEF.LegionListWindow, LegionListWindow.PageIndex.LegionList);
        }
        else if(cmd == "Legion_ApplyTimeHelp")
        {
            // A new help application fetches the list right away, whatever its age.
            new RqtGetLegionTimeHelpList().Exec();
        }
    }
    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        if(requester is RqtGetLegionTimeHelpList)
        {
            // The list redraws after this response whatever its error code.
            UpdateState();
        }
        else if(requester is RqtDoTimeHelp)
        {
            // The success tip, with the honor gained, appears only on ErrCode 0, but the list
            // redraws either way.
            if((response as MyErrResponse).ErrCode == 0)
                TipsCoontrol.Show(Language.Trans("##LegionTimeHelp_HelpSuccTip", (requester as RqtDoTimeHelp).GetedHonor));
            UpdateState();
        }
        else if(requester is RqtDoTimeHelpAll)
        {
            UpdateState();
        }
    }
}
