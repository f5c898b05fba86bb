/*
 * Sets up the application root object. Awake records the singleton, frame rate, screen-sleep
 * setting and exception logging. SetInitParamFromLauncher takes a reload flag, initializes
 * resources and creates the SDK and translation children. Start logs device details and starts the
 * launch scene. The reported Version is the stored hotfix version when it ranks above the built-in
 * core version, otherwise the core version.
 */
using System;
using System.Text;
using HotIL.Generated;
using UnityEngine;
using ILRuntime.Runtime.Intepreter;

using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Stack;
using ILRuntime.Reflection;
using ILRuntime.CLR.TypeSystem;

using UnityEngine.Scripting;
using Core;

#region 类型扩展
public sealed class Main : UApplication
{
    public const string CoreVersion = "0.0.11";

    /// <summary>
    /// Falls back to "0.0.0" when the stored entry is missing or empty; the setter saves null as an
    /// empty string, which reads back as "0.0.0".
    /// </summary>
    public static string HotfixVersion
    {
        get
        {
            var ver = LocalUserData.Instance.GetString("Version");
            return string.IsNullOrEmpty(ver) ? "0.0.0" : ver;
        }
        set
        {
            LocalUserData.Instance.SaveData("Version", value ?? "", true);
        }
    }

    public static string Version
    {
        get
        {
            // If VersionCompare ranks a stored "0.0.12" above "0.0.11", that hotfix value is
            // returned; an equal or lower one yields CoreVersion.
            return UpdateUtils.VersionCompare(HotfixVersion, CoreVersion) > 0 ? HotfixVersion : CoreVersion;
        }
    }

    public static Main Instance;//当前当前正在运行的系统

    protected override void Awake()
    {
        base.Awake();
        Instance = this;
        Application.targetFrameRate = 60;
        // -1 is Unity's SleepTimeout.NeverSleep, which keeps the screen on.
        Screen.sleepTimeout = -1;

        base.gameObject.AddComponent<Log>();

        
        System.AppDomain.CurrentDomain.UnhandledException += (sender, e) =>
        {
            Debug.LogError(e.ToString());
        };
    }

    /// <summary>
    /// Preserve keeps this private method from being stripped because nothing here calls it
    /// directly; param[0] must be a boxed bool or the cast throws.
    /// </summary>
    [PreserveAttribute]
    private void SetInitParamFromLauncher(object[] param)
    {
        bool isreload = (bool)param[0];

        ResourceManager.Instance.Init(isreload);

        // Each helper gets a child object named after its type, parented without keeping world
        // position.
        new GameObject(typeof(NativeSDKManager).Name).AddComponent<NativeSDKManager>().transform.SetParent(transform, false);
        new GameObject(typeof(LanguageTranslate).Name).AddComponent<LanguageTranslate>().transform.SetParent(transform, false);

        AudioManager.Instance.SetMusicFadeTime(1.2f, 1.2f);
    }

    void PrintSystemInfo()
    {
        StringBuilder sb = new StringBuilder();
        sb.AppendLine(SystemInfo.deviceName);
        sb.AppendLine(SystemInfo.deviceModel);
        sb.AppendLine(SystemInfo.deviceType.ToString());
        sb.AppendLine(SystemInfo.graphicsDeviceName);
        sb.AppendLine(SystemInfo.graphicsDeviceVendor);
        sb.AppendLine(SystemInfo.graphicsDeviceVersion);
        sb.AppendLine(SystemInfo.graphicsMemorySize.ToString());
        sb.AppendLine(SystemInfo.operatingSystem);
        sb.AppendLine(SystemInfo.processorType);
        sb.AppendLine(SystemInfo.systemMemorySize.ToString());

        Debug.Log(sb.ToString());
    }
    void Start()
    {
        PrintSystemInfo();

        SetupPreBundle();

        // The cast throws if the scene component is not a LaunchScene.
        LaunchScene scene = (LaunchScene)UIManager.Instance.SceneComponent;
        scene.DoStart();
    }

    void SetupPreBundle()
    {
    }

}
#endregion

public class HotILTest : MonoBehaviour
{
    protected System.Action<string> delegateTest;

    public void Test()
    {
        Instantiate<GameObject>("UPrefabs/MainScene/SourceBuildings/FaMuChang/FaMuChang_BuildingState.prefab", (go) =>
        {
            Debug.Log("热更测试成功！");
        }, UIManager.Instance.Stage);
    }

    public void Instantiate<T>(string url, System.Action<T> call, Transform parent = null, bool worldPositionStays = false) where T : UnityEngine.Object
    {
        Debug.Log("热更测试");
    }
}
