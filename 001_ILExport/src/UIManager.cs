/*
 * Keeps one lazily created manager that tracks the current scene, the UI camera, the canvas roots
 * and a list of open windows ordered from bottom to top. Each scene's UIScene calls Reset from
 * Awake, which clears window state and finds the canvas objects in the new scene, so Reset has to
 * run before windows are shown there. ShowWindow and CloseWindow edit the list and set sibling
 * order, then recompute which windows and whether the stage stay visible. ShowMask and HideMask
 * share one blocking mask through a counter. GotoScene moves the log button under Main's transform
 * before loading, and Reset puts it back under HintRoot.
 */
using Core;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public enum PROMPT_DEF
{
    PROMPT_TIP,
}

public sealed class UIManager
{
    /// <summary>
    /// Created on first access of Instance; the constructor starts the current scene at
    /// LaunchScene.
    /// </summary>
    private static UIManager sInstance;
    public static UIManager Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = new UIManager();
            }
            return sInstance;
        }
    }

    private UIScene sceneComponent;
    public UIScene SceneComponent
    {
        private set { sceneComponent = value; }
        get { return sceneComponent; }
    }

    private SCENE_DEF currentSceneName;
    public SCENE_DEF CurrentSceneName
    {
        private set { currentSceneName = value; }
        get { return currentSceneName; }
    }

    private UnityEngine.Camera uiCamera;
    public UnityEngine.Camera UICamera
    {
        private set { uiCamera = value; }
        get { return uiCamera; }
    }

    private Transform stage;
    public Transform Stage
    {
        get { return stage; }
        private set { stage = value; }
    }

    private Transform float_;
    public Transform Float
    {
        get { return float_; }
        private set { float_ = value; }
    }

    private Transform windowRoot;
    public Transform WindowRoot
    {
        get { return windowRoot; }
        private set { windowRoot = value; }
    }

    private Transform customRoot;
    public Transform CustomRoot
    {
        get { return customRoot; }
        private set { customRoot = value; }
    }

    private Transform promptRoot;
    public Transform PromptRoot
    {
        private set { promptRoot = value; }
        get { return promptRoot; }
    }

    private Transform hintRoot;
    public Transform HintRoot
    {
        private set { hintRoot = value; }
        get { return hintRoot; }
    }

    public Vector2 CurrentStageResolution
    {
        get
        {
            // Cast of Stage to RectTransform; it only works after Reset has assigned Stage.
            return (Stage as RectTransform).sizeDelta;
        }
    }

    public Vector2 CurrentFloatResolution
    {
        get
        {
            return (Float as RectTransform).sizeDelta;
        }
    }

    private MyUIMask mask;
    private LogButton logBtn;
    /// <summary>
    /// Anchored position saved by GotoScene and restored by Reset, so the log button keeps its
    /// place across scenes.
    /// </summary>
    private Vector2 logBtnPos;
    /// <summary>
    /// Number of ShowMask calls not yet matched by HideMask; the mask hides when it drops back to
    /// zero.
    /// </summary>
    private int maskCount;
    /// <summary>
    /// Set in the scene-load callback to the scene being left.
    /// </summary>
    private SCENE_DEF lastScene;
    public SCENE_DEF LastScene
    {
        get
        {
            return lastScene;
        }
    }

    /// <summary>
    /// 窗口渲染顺序
    /// </summary>
    int WindowOrder = 0;

    /// <summary>
    /// 记录打开的窗口
    /// key:窗口id,  value:UIWindow组件
    /// </summary>
    List<Pair<int, UIWindow>> windows = new List<Pair<int, UIWindow>>();

    public UIManager()
	{
        //刚进游戏记录的索引
        CurrentSceneName = SCENE_DEF.LaunchScene;
    }

    /// <summary>
    /// 重置(场景跳转时调用)
    /// </summary>
    public void Reset()
    {
        // Only references are dropped; no window is closed here.
        windows.Clear();
        WindowOrder = 0;
        maskCount = 0;
        //根据新场景获取相应组件索引
        UICamera = GameObject.Find("UIRootCamera").GetComponent<Camera>();
        Stage = GameObject.Find("Stage").transform;
        Stage.GetComponent<Canvas>().sortingOrder = 0;
        Stage.GetComponent<Canvas>().pixelPerfect = false;
        SceneComponent = Stage.GetComponent<UIScene>();
        Float = GameObject.Find("Float").transform;
        Float.GetComponent<Canvas>().sortingOrder = 1;
        Float.GetComponent<Canvas>().pixelPerfect = false;

        //分辨率比9：16更窄则适配宽度
        if (((float)Screen.width / Screen.height) < 0.5625f)
        {
            Stage.GetComponent<CanvasScaler>().matchWidthOrHeight = 0f;
            Float.GetComponent<CanvasScaler>().matchWidthOrHeight = 0f;
        }

        WindowRoot = Float.Find("WindowRoot");
        // The child name "CoustomRoot" has to match the scene object exactly as spelled.
        CustomRoot = Float.Find("CoustomRoot");
        PromptRoot = Float.Find("PromptRoot");
        HintRoot = Float.Find("HintRoot");
        mask = HintRoot.Find("Mask").GetComponent<MyUIMask>();
        // The first Reset picks the button up from HintRoot. Later Resets reuse the button that
        // GotoScene moved out, restoring its parent, last-sibling draw order, scale and saved
        // position.
        if (logBtn == null)
        {
            //获取在Hint上挂着的LogBtn
            if (HintRoot.Find("LogBtn") != null)
                logBtn = HintRoot.Find("LogBtn").GetComponent<LogButton>();
        }
        else
        {
            logBtn.transform.SetParent(HintRoot);
            logBtn.transform.SetAsLastSibling();
            logBtn.transform.localScale = new Vector3(1, 1, 1);
            (logBtn.transform as RectTransform).anchoredPosition = logBtnPos;
        }
    }

    //客户端logbtn
    public void ShowLogBtn()
    {
        // Depends on logBtn having been found under HintRoot in an earlier Reset.
        logBtn.SetActive(true);
    }

    /// <summary>
    /// 场景跳转
    /// </summary>
    /// <param name="nameType"></param>
    public void GotoScene(SCENE_DEF nameType,params object[] args)
    {
        //场景相同时不跳转
        if (this.CurrentSceneName == nameType)
            return;
        Debug.LogFormat("<Scene 跳转> 进入场景 name ： {0}", nameType.ToString());
        // The try keeps a missing log button from stopping the scene change; the error is only
        // logged.
        try
        {
            //先取出logbtn放到最外
            logBtnPos = (logBtn.transform as RectTransform).anchoredPosition;
            logBtn.transform.SetParent(Main.Instance.transform);
        }
        catch (Exception e)
        {
            Debug.LogError(e.ToString());
        }

        // The path and the Unity scene name both come from the enum value name, so
        // SCENE_DEF.LaunchScene gives "Scenes/LaunchScene.unity". Inside the callback, lastScene
        // and CurrentSceneName switch before SceneManager.LoadScene is requested.
        ResourceManager.Instance.LoadScene(string.Format("Scenes/{0}.unity", nameType.ToString()), () =>
        {
            PromptPop.ClearAll();
            lastScene = this.CurrentSceneName;
            this.CurrentSceneName = nameType;
            SceneManager.LoadScene(nameType.ToString());
            //让要删除的资源删除
            Resources.UnloadUnusedAssets();
        });
    }

    /// <summary>
    /// 检查场景是否相等
    /// </summary>
    /// <param name="nameType"></param>
    /// <returns></returns>
    public bool IsScene(SCENE_DEF nameType)
    {
        return this.CurrentSceneName == nameType;
    }

    /// <summary>
    /// 显示窗口
    /// </summary>
    /// <param name="key"></param>
    /// <param name="args"></param>
    /// <returns></returns>
    public UIWindow ShowWindow(WINDOW_DEF key, params object[] args)
    {
        // The enum goes through ushort and then int, so the id matches the ushort config lookup in
        // ShowWindow(int) and the ushort comparison in IsOpen.
        return ShowWindow((int)(ushort)key, args);
    }

    /// <summary>
    /// 关闭指定窗口
    /// </summary>
    /// <param name="key"></param>
    public void CloseWindow(WINDOW_DEF key)
    {
        CloseWindow((int)(ushort)key);
    }

    /// <summary>
    /// 窗口数量
    /// </summary>
    /// <returns></returns>
    public int GetWindowCount()
    {
        return windows.Count;
    }

    /// <summary>
    /// 显示窗口，客户端可以通过这个方法自定义类型参数打开窗口
    /// </summary>
    /// <param name="sid"></param>
    /// <param name="args"></param>
    /// <returns></returns>
    public UIWindow ShowWindow(int sid, params object[] args)
    {
        // If the id is already listed, there are three cases. A static window that is not on top
        // is closed and then created anew on top. A static window already on top is returned as
        // is. A non-static window moves to the end of the list, takes the next sibling index and
        // is reshown with the new args.
        int index = windows.FindIndex((p) => p.Key == sid);
        if (index >= 0)
        {
            Pair<int, UIWindow> p = windows[index];
            if (p.Value.Key.staticWindow)
            {
                if (index < windows.Count - 1)
                {
                    CloseWindow(p.Value.Key.Sid);
                }
                else
                {
                    return p.Value;
                }
            }
            else
            {
                windows.RemoveAt(index);
                windows.Add(p);
                if (p.Value)
                {
                    p.Value.gameObject.transform.SetSiblingIndex(WindowOrder++);
                    UpdateDownWindowDisplay();
                    p.Value.ReShow(args);
                }
                return p.Value;
            }
        }

        // The pair goes in with a null window before loading, so it already holds the top slot. It
        // is removed again if no UIWindow is found.
        Pair<int, UIWindow> pair = new Pair<int, UIWindow>(sid, null);
        windows.Add(pair);

        WindowDefine cd = BaseConfig<WindowDefine, WindowDefineFactory>.GetConfig((ushort)sid);
        //创建窗口
        ShowMask(null);
        GameObject go;
        // An asset that is already loaded is cloned; otherwise ResourceManager loads and
        // instantiates it synchronously.
        GameObject asset = ResourceManager.Instance.TryGetAsset<GameObject>(cd.path);
        if (asset != null)
        {
            go = GameObject.Instantiate(asset) as GameObject;
        }
        else
        {
            go = ResourceManager.Instance.InstantiateSync<GameObject>(cd.path);
        }
        HideMask();

        //尝试查找脚本
        UIWindow success = null;
        // With overClass, the script type is resolved by name, first in the named assembly and
        // then by the plain name, and added to the instance. Otherwise the prefab must already
        // carry a UIWindow.
        if (cd.overClass)
        {
            string assemblyQualifiedName = cd.windowClass + ", CSharp-Demo";
            Type ddd = Type.GetType(assemblyQualifiedName); //可能会返回空，容灾需要去默认指定空间下查
            ddd = ddd ?? Type.GetType(cd.windowClass);
            success = go.AddComponent(ddd) as UIWindow;
            go.name = cd.windowClass;
        }
        else
        {
            success = go.GetComponent<UIWindow>();
        }

        if (success == null)
        {
            Debug.LogErrorFormat("{0} not found UIWindow Component !", cd.path);
            windows.Remove(pair);
            UnityEngine.Object.Destroy(go);
            return null;
        }
        else
        {
            success.Key = cd;
            pair.Value = success;
            // Passing false keeps the prefab's local layout under WindowRoot. Visibility is
            // updated before the init params are set, and the "UI_ShowWindow" command is
            // dispatched with the config last.
            go.transform.SetParent(this.WindowRoot, false);
            go.transform.SetSiblingIndex(WindowOrder++);
            UpdateDownWindowDisplay();
            pair.Value.SetInitParams(args);
            CMDCenter.DispatchCmd("UI_ShowWindow", cd);
            return pair.Value;
        }
    }

    /// <summary>
    /// 关闭指定窗口
    /// </summary>
    /// <param name="key"></param>
    public void CloseWindow(int key)
    {
        // Only the first matching entry is removed. RealyClose runs only while the window object
        // still exists, and the GameObject is not destroyed here, unlike in CloseAllWindows.
        int index = windows.FindIndex((p) => p.Key == key);
        if (index < 0)
        {
            return;
        }
        Pair<int, UIWindow> pair = windows[index];

        windows.RemoveAt(index);
        if (pair.Value)
        {
            pair.Value.RealyClose();
        }
        UpdateDownWindowDisplay();
    }

    // 检查窗口是否打开
    public bool IsOpen(WINDOW_DEF key)
    {
        // The comparison is at ushort width; a pair whose window is still being created counts as
        // open.
        ushort nKey = (ushort)key;
        for (int i = 0; i < windows.Count; i++)
        {
            if (windows[i].Key == nKey)
            {
                return true;
            }
        }
        return false;
    }

    public void CloseAllWindows()
    {
        // Walks from top to bottom, closing each window and then destroying its GameObject.
        for (
            int i = windows.Count - 1;
            0 <= i;
            --i
            )
        {
            Pair<int, UIWindow> pair = windows[i];
            pair.Value.RealyClose();
            UnityEngine.Object.Destroy(windows[i].Value.gameObject);
        }
        windows.Clear();
        UpdateDownWindowDisplay();
    }

    /// <summary>
    /// 获取最上面一个窗口
    /// </summary>
    /// <returns></returns>
    public UIWindow GetTopWindow()
    {
        if (windows.Count > 0)
        {
            // Null while the top pair's window is still being created.
            return windows[windows.Count - 1].Value;
        }
        return null;
    }

    // 更新下面窗口的显示
    void UpdateDownWindowDisplay()
    {
        if (windows.Count < 1)
        {
            // An empty list shows the stage again and restarts sibling numbering at 0.
            Stage.GetComponent<UIScene>().SetVisible(true);
            WindowOrder = 0;
        }
        else
        {
            // The walk goes from the top down. The top window is always shown. Every lower window
            // is shown only if the window directly above it is a normal (not full-screen) one. The
            // stage is shown only if the bottom window is a normal one.
            int topIndex = windows.Count - 1;
            // Example, bottom to top: normal A, full-screen B, normal C. C is shown and, being
            // normal, leaves B shown; B is full-screen, so A is hidden; A is normal, so the stage
            // is shown. A pair with a null window is skipped and leaves the flag unchanged.
            bool visable = true;
            for (int i = topIndex; 0 <= i; --i)
            {
                Pair<int, UIWindow> pair = windows[i];
                if (pair.Value)
                {
                    /// 显示最顶层窗口和后续所有的全屏窗口
                    pair.Value.SetVisible(visable);
                    /// 如果全屏, 下面那个窗口不需要显示
                    visable = (pair.Value.Key.type == WindowDefine.WIDNOW_TYPE_NORMAL);
                }
            }
            Stage.GetComponent<UIScene>().SetVisible(visable);
        }
    }

    #region 屏蔽层

    /// <summary>
    /// Each call raises the count and shows the mask again with the new text and alpha, so the
    /// latest caller's values win. The default alpha of 60 out of 255 gives a light black overlay.
    /// </summary>
    public void ShowMask(string text = null, byte alpha = 60)
    {
        maskCount++;
        mask.Show(text);
        mask.GetComponent<Image>().color = new Color32(0, 0, 0, alpha);
    }

    /// <summary>
    /// The count drops first and the mask hides only at exactly zero; surplus calls clamp it to
    /// zero without hiding again.
    /// </summary>
    public void HideMask()
    {
        if (--maskCount == 0)
        {
            mask.Hide();
        }
        if (maskCount < 0)
        {
            maskCount = 0;
        }
    }
    #endregion
}

public abstract class UIScene : CmdComponent
{
	/// <summary>
	/// Reset runs before base.Awake, so the manager's roots point at this scene's objects from the
	/// start.
	/// </summary>
	protected override void Awake()
    {
        UIManager.Instance.Reset();
        base.Awake();
    }

    /// <summary>
    /// Commands are ignored unless a subclass overrides this.
    /// </summary>
    public override void HandlerCmd(string cmd, params object[] args)
    {
    }

    /// <summary>
    /// UpdateDownWindowDisplay calls this on the Stage's component, so hiding deactivates the whole
    /// Stage object under full-screen windows.
    /// </summary>
    public virtual void SetVisible(bool value)
    {
        gameObject.SetActive(value);
    }
}
