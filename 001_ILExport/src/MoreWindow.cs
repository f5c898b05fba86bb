/*
 * A settings menu that sends each button to another window or action. Most buttons just open a
 * window through UIManager. Help passes the player's UserID and Name to the native ShowFaq call.
 * The assign-guide button sends four RqtGetMyRank requests before opening its window. Back closes
 * this menu.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Core;

public class MoreWindow : UIWindow
{
    [SerializeField] Button HelpBtn = null;
    [SerializeField] Button ServerListBtn = null;
    [SerializeField] Button IDManagerBtn = null;
    [SerializeField] Button AssignGuideBtn = null;
    [SerializeField] Button LanguageBtn = null;
    [SerializeField] Button ShieldCheckBtn = null;
    [SerializeField] Button PushCheckBtn = null;
    [SerializeField] Button SoundBtn = null;
    [SerializeField] Button StartGameBtn = null;

    protected override void Awake()
    {
        base.Awake();
        HelpBtn.onClick.AddListener(OnClickHelp);
        ServerListBtn.onClick.AddListener(OnClickServerList);
        IDManagerBtn.onClick.AddListener(OnClickIDManager);
        AssignGuideBtn.onClick.AddListener(OnClickAssignGuide);
        LanguageBtn.onClick.AddListener(OnClickLanguage);
        ShieldCheckBtn.onClick.AddListener(OnClickShieldCheck);
        PushCheckBtn.onClick.AddListener(OnClickPushCheck);
        SoundBtn.onClick.AddListener(OnClickSound);
        StartGameBtn.onClick.AddListener(OnClickStartNewGame);
        backButton.onClick.AddListener(Close);
    }
    void OnClickStartNewGame()
    {
        // Opens StartNewGameWindow directly, with no confirmation step here.
        UIManager.Instance.ShowWindow(WINDOW_DEF.StartNewGameWindow);
    }

    void OnClickHelp()
    {
        // Goes to the Android side through NativeSDKManager instead of opening a Unity window.
        NativeSDKManager.Instance.CallAndroid("ShowFaq",Player.Instance.UserID.ToString(), Player.Instance.Name);
    }
    void OnClickServerList()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.ServerListWindow);
    }

    void OnClickIDManager()
    {
        // The ID button opens the window registered as BindPlatformWindow.
        UIManager.Instance.ShowWindow(WINDOW_DEF.BindPlatformWindow);
    }

    void OnClickAssignGuide()
    {
        // Each request is created and executed in turn before ShowWindow is called, so all four
        // are issued before the guide window opens.
        new RqtGetMyRank(3).Exec();
        new RqtGetMyRank(5).Exec();
        new RqtGetMyRank(7).Exec();
        new RqtGetMyRank(9).Exec();
        UIManager.Instance.ShowWindow(WINDOW_DEF.AssignGuideWindow);
    }
    void OnClickLanguage()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.LanguageWindow);
    }

    void OnClickShieldCheck()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.ShieldCheckWindow);
    }

    void OnClickPushCheck()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.PushMangerWindow);
    }

    void OnClickSound()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.SoundControlWindow);
    }
}
