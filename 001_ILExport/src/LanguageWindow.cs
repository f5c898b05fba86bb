/*
 * Builds a toggle for each supported LanguageInfo entry and pre-selects the one whose Path equals
 * the saved Change_Language value. Selecting a toggle saves its path and loads that language's
 * text file behind a mask. Once loading finishes, it dispatches Change_Language, hides the mask
 * and returns to the login scene.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Core;

public class LanguageWindow : UIWindow
{
    [SerializeField] ToggleGroup itemTf = null;

    protected override void Awake()
    {
        base.Awake();
        backButton.onClick.AddListener(Close);
    }

    protected override void Start()
    {
        base.Start();
        UpdateInfo();
    }

    void UpdateInfo()
    {
        var file = BaseConfig<LanguageInfo, LanguageInfoFactory>.CreateEntities();
        foreach (var item in file.Values)
        {
            if (item.IsSupport)
            {
                if (item.Path == LocalUserData.Instance.GetString("Change_Language"))
                {
                    LegionLanguageToggle.Create(item, itemTf, SetGameLanguage, true);
                }
                else
                {
                    LegionLanguageToggle.Create(item, itemTf, SetGameLanguage, false);
                }
            }
        }
    }

    void SetGameLanguage(bool value,LanguageInfo info)
    {
        // Calls with value false are ignored, so only a toggle being turned on changes the
        // language.
        if (value)
        {
            LocalUserData.Instance.SaveData("Change_Language", info.Path, true);
            // For a Path of P, the file loaded is Config/Language/P/languageIns.txt.
            Language.LoadConfig("Config/Language/" + info.Path + "/languageIns.txt", LanguageLoadComplete);
            UIManager.Instance.ShowMask(null, 60);
        }
    }
    protected void LanguageLoadComplete()
    {
        CMDCenter.DispatchCmd("Change_Language");
        UIManager.Instance.HideMask();
        UIManager.Instance.GotoScene(SCENE_DEF.LoginScene);

    }
}
