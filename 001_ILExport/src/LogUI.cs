/*
 * A debug log window that shows entries from LogInfoCache filtered by level and adds new ones as
 * they arrive. A static field points at the open window, so Show only instantiates the prefab when
 * none exists; Awake sets that field and OnDestroy clears it together with the cache listener
 * added in Start. The level buttons share one pattern: the previously selected button takes
 * raycasts again, the chosen one stops taking them, and the list is refilled for the new level.
 * Other buttons clear logs, wipe stored prefs and cookies, send a back-key command, show the data
 * path or run a property request.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Core;

#pragma warning disable 0649

public class LogUI : MonoBehaviour
{
    private static LogUI instance;

    [SerializeField]
    LoopListController scroll = null;

    [SerializeField]
    Button allBtn = null,
            warningBtn = null,
            errorBtn = null,
            clearBtn = null,
            clearAllBtn = null,
            CloseBtn = null,
            ClearUIDBtn = null,
            ChapterBtn = null,
            SimulationBackKeyBtn = null,
            PrintLogPathBtn = null,
        ProspretyBtn = null
        ;

    private Button selectBtn = null;
    /// <summary>
    /// normal also serves as the all-levels filter: while it is selected, LogListener appends every
    /// incoming entry.
    /// </summary>
    private LogInfoCache.LogLevel selectStatus = LogInfoCache.LogLevel.normal;

    void Awake()
    {
        instance = this;

        allBtn.onClick.AddListener(AllButtonHandler);
        warningBtn.onClick.AddListener(WarningButtonHandler);
        errorBtn.onClick.AddListener(ErrorButtonHandler);
        clearBtn.onClick.AddListener(ClearButtonHandler);
        clearAllBtn.onClick.AddListener(ClearAllButtonHandler);
        CloseBtn.onClick.AddListener(CloseButtonHandler);
        ClearUIDBtn.onClick.AddListener(ClearUIDButtonHandler);
        ChapterBtn.onClick.AddListener(ChapterMapEnter);
        SimulationBackKeyBtn.onClick.AddListener(SimulationBackKeyButtonHandler);
        PrintLogPathBtn.onClick.AddListener(PrintLogPathButtonHandler);
        ProspretyBtn.onClick.AddListener(Onclick_Prosperty);
    }

    void Start()
    {
        selectBtn = allBtn;
        List<Pair<LogInfoCache.LogLevel, string>> list = LogInfoCache.Instance.GetLogInfo(selectStatus);
        scroll.SetDatas(list.ToArray());
        // Subscribed after the first fill, so entries that arrive from now on are appended rather
        // than reloaded.
        LogInfoCache.Instance.listener += LogListener;
    }

    void AllButtonHandler()
    {
        // The old button is re-enabled first and the chosen one disabled second, so if they are
        // the same button it ends disabled.
        selectBtn.GetComponent<Graphic>().raycastTarget = true;
        allBtn.GetComponent<Graphic>().raycastTarget = false;
        selectBtn = allBtn;
        selectStatus = LogInfoCache.LogLevel.normal;
        scroll.SetDatas(LogInfoCache.Instance.GetLogInfo(selectStatus).ToArray());
    }
    void WarningButtonHandler()
    {
        selectBtn.GetComponent<Graphic>().raycastTarget = true;
        warningBtn.GetComponent<Graphic>().raycastTarget = false;
        selectBtn = warningBtn;
        selectStatus = LogInfoCache.LogLevel.warning;
        scroll.SetDatas(LogInfoCache.Instance.GetLogInfo(selectStatus).ToArray());
    }
    void ErrorButtonHandler()
    {
        selectBtn.GetComponent<Graphic>().raycastTarget = true;
        errorBtn.GetComponent<Graphic>().raycastTarget = false;
        selectBtn = errorBtn;
        selectStatus = LogInfoCache.LogLevel.error;
        scroll.SetDatas(LogInfoCache.Instance.GetLogInfo(selectStatus).ToArray());
    }
    void ClearButtonHandler()
    {
        LogInfoCache.Instance.Clear(selectStatus);
        // The cache is cleared only for the current level, and the list is emptied outright rather
        // than reloaded.
        scroll.SetDatas(new object[0]);
    }
    void ClearAllButtonHandler()
    {
        LogInfoCache.Instance.ClearAll();
        scroll.SetDatas(new object[0]);
    }
    void CloseButtonHandler()
    {
        Destroy(gameObject);
    }
    void ClearUIDButtonHandler()
    {
        // Deletes every PlayerPrefs key, not just the user id, then clears the cookies and the
        // resource update path.
        PlayerPrefs.DeleteAll();
        Cookie.Clear();
        ResourceManager.Instance.ClearUpdatePath();
    }
    void SimulationBackKeyButtonHandler()
    {
        CMDCenter.DispatchCmd(CMDDef.Native_KeyDown_Back);
    }
    void PrintLogPathButtonHandler()
    {
        Debug.Log(Application.persistentDataPath);
        // If showing the prompt throws, the exception is swallowed and the path goes to a tip
        // instead; the window closes only when the prompt succeeds.
        try
        {
        PromtInfo info = new PromtInfo();
        info.text = Application.persistentDataPath;
            info.buttonStatus = 1;
        PromptPop.Show(info);
        Destroy(gameObject);
        }
        catch (System.Exception)
        {
            TipsCoontrol.Show(Application.persistentDataPath);
        }
    }

    void ChapterMapEnter()
    {
    }

    void LogListener(Pair<LogInfoCache.LogLevel, string> info)
    {
        // An entry is appended when the view shows all levels or exactly that entry's level; for
        // example, a warning is added under normal or warning but not under error.
        if (selectStatus == LogInfoCache.LogLevel.normal || selectStatus == info.Key)
        {
            scroll.AppendDatas(info, false, true);
        }
    }

    void OnDestroy()
    {
        instance = null;
        // Unsubscribing stops the cache from calling into a destroyed window.
        LogInfoCache.Instance.listener -= LogListener;
    }

    //--------------静态方法-----------------

    public static void Show()
    {
        // The bool cast uses Unity's object check, so a destroyed window counts as absent; the new
        // prefab's Awake sets instance for later calls.
        if (!(bool)instance)
        {
            GameObject gm = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Log/LogUI.prefab");
            gm.transform.SetParent(UIManager.Instance.HintRoot, false);
            // The last sibling is drawn above the other UI under the hint root.
            gm.transform.SetAsLastSibling();
        }
    }


    void Onclick_Prosperty()
    {
        RqtProperty rqt = new RqtProperty();
        rqt.Exec();
    }
}
