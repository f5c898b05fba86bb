/*
 * Drives the map screen's bottom bar: click handlers that open windows, plus quick buttons for
 * miracles and a world boss. Awake registers two commands, and Start sends a time-limit data
 * request and sets up the miracle button. HandlerCmd then refreshes the miracle button on
 * Map_GetMiracleInfo, but only while the battle map scene is current. It sets up the boss button
 * on Activity_TimeLimit_Get. Most click handlers dispatch Click_MapBtn before opening their
 * window.
 */
using UnityEngine;
using System.Collections.Generic;
using Core;

/// <summary>
/// 地图界面下边的界面
/// </summary>
public class MapUiBottomView : CmdComponent
{
    [SerializeField]
    private UIButton mapMiracleQuickSign = null;
    [SerializeField]
    private UIButton mapWorldBossQuickSign = null;

    protected override void Awake()
    {
        base.Awake();

        // Both registered commands arrive in HandlerCmd below.
        this.RegistCmd("Map_GetMiracleInfo");
        this.RegistCmd("Activity_TimeLimit_Get");
    }

    void Start()
    {
        // The boss button is not set up here; that happens only when Activity_TimeLimit_Get
        // reaches HandlerCmd.
        new NetGetTimeLimitData(0).Exec();
        InitQuickSignBtn();
    }

    void InitQuickMiracleCutIcon()
    {
        List<MpaMiracleData> mapMiraclesList = MapMiracleManager.Instance.GetMiracleInfo();
        // Both branches return, so only the first list entry decides the icon. It is big when
        // IsStateBySMiracle holds for its SID and small otherwise. An empty list leaves the sprite
        // as it was.
        foreach (MpaMiracleData MapMiraclesData in mapMiraclesList)
        {
            if (MapMiracleManager.Instance.IsStateBySMiracle(MapMiraclesData.SID))
            {
                mapMiracleQuickSign.GetComponent<UIImage>().sprite = ResourceManager.Instance.GetAsset<Sprite>("map_bigMiracle");
                // SetNativeSize resizes the image to the sprite just assigned, since the two icons
                // may differ in size.
                mapMiracleQuickSign.GetComponent<UIImage>().SetNativeSize();
                return;
            }
            mapMiracleQuickSign.GetComponent<UIImage>().sprite = ResourceManager.Instance.GetAsset<Sprite>("map_smallMiracle");
            mapMiracleQuickSign.GetComponent<UIImage>().SetNativeSize();
            return;
        }
    }

    /// <summary>
    /// 切换主城
    /// </summary>
    public void OnSwitchButtonClick()
    {
        CloudLoadResourcesManager.Instance.GotoAndLoadScene(SCENE_DEF.MainScene, 1,null);
    }

    /// <summary>
    /// 好友
    /// </summary>
    public void OnFriendButtonClick()
    {
        TipsCoontrol.Show("盟友,此功能尚未实现！", 24);
    }

    /// <summary>
    /// 物品
    /// </summary>
    public void OnItemsButtonClick()
    {
        Core.CMDCenter.DispatchCmd("Click_MapBtn");
        UIManager.Instance.ShowWindow(WINDOW_DEF.MarketWindow, 1);
    }

    /// <summary>
    /// 公会
    /// </summary>
    public void OnGongHuiButtonClick()
    {
        Core.CMDCenter.DispatchCmd("Click_MapBtn");
        // When LegionMgr.Self is null, the legion list page opens instead of LegionWindow.
        if (Player.Instance.LegionMgr.Self == null)
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.LegionListWindow, LegionListWindow.PageIndex.LegionList);
        }
        else
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.LegionWindow);
        }
    }

    /// <summary>
    /// 英雄
    /// </summary>
    public void OnHeroButtonClick()
    {
        Core.CMDCenter.DispatchCmd("Click_MapBtn");
        UIManager.Instance.ShowWindow(WINDOW_DEF.HeroListWindow, (byte)0);
    }

    /// <summary>
    /// 等级
    /// </summary>
    public void OnLevelButtonClick()
    {
        Core.CMDCenter.DispatchCmd("Click_MapBtn");
        UIManager.Instance.ShowWindow(WINDOW_DEF.PlayerInfoWindow);
        Debug.Log("OnLevelButtonClick");
    }

    /// <summary>
    /// 7日
    /// </summary>
    public void BaseGainOnClick()
    {
        Core.CMDCenter.DispatchCmd("Click_MapBtn");
        UIManager.Instance.ShowWindow(WINDOW_DEF.ActivityCommonWindow);
    }

    public void OnMoreButtonClick()
    {
        Core.CMDCenter.DispatchCmd("Click_MapBtn");
        UIManager.Instance.ShowWindow(WINDOW_DEF.MoreWindow);
    }

    public void WantedOnClick()
    {
        Core.CMDCenter.DispatchCmd("Click_MapBtn");
        UIManager.Instance.ShowWindow(WINDOW_DEF.MapWantedWindow);
    }
    public void OnMessageClick()
    {
        Core.CMDCenter.DispatchCmd("Click_MapBtn");
        UIManager.Instance.ShowWindow(WINDOW_DEF.MailWindow);
    }

    //快捷方式 神迹————战斗
    void InitQuickSignBtn()
    {
        List<MpaMiracleData> mapMiraclesList = MapMiracleManager.Instance.GetMiracleInfo();
        // An empty list hides the button; otherwise it is shown and InitQuickMiracleCutIcon picks
        // its icon.
        if (mapMiraclesList.Count == 0)
        {
            mapMiracleQuickSign.gameObject.SetActive(false);
        }
        else
        {
            mapMiracleQuickSign.gameObject.SetActive(true);
            InitQuickMiracleCutIcon();
        }
    }

    //快捷方式 世界boss————战斗
    void InitQuickBossBtn()
    {
        List<LimitBossData> bosslist = Player.Instance.FixedActivityMgr.GetBossList();
        foreach (LimitBossData item in bosslist)
        {
            // Only the first open boss is used: the loop breaks even when the button reference is
            // null. If no boss is open, the button's visibility is left unchanged.
            if (item.Open == true)
            {
                if (mapWorldBossQuickSign != null)
                {
                    mapWorldBossQuickSign.gameObject.SetActive(true);
                    // Each open-boss refresh replaces the button's runtime listener.
                    mapWorldBossQuickSign.onClick.RemoveAllListeners();
                    // The listener reads Sid and TypeSid from item, the matched iteration's loop
                    // variable, when clicked.
                    mapWorldBossQuickSign.onClick.AddListener(() => {
                        MapWorldBossWindow.ShowWorldBoosWindow(item.Sid, item.TypeSid);
                    });

                }
                break;
            }
        }
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        // Miracle updates are ignored outside BattleMapScene, and any other command falls through
        // both branches.
        if (cmd == "Map_GetMiracleInfo" && UIManager.Instance.CurrentSceneName == SCENE_DEF.BattleMapScene)
        {
            InitQuickSignBtn();
        }
        else if (cmd == "Activity_TimeLimit_Get")
        {
            InitQuickBossBtn();
        }
    }
}
