/// <summary>
/// 启动页工具类
/// </summary>
public class SplashUtils
{
    /// <summary>
    /// 启动页隐藏
    /// </summary>
    public static void Hide()
    {
        // Asks the native side to remove the splash screen; no argument is passed.
        NativeBridge.Call("hideSplash", null);
    }
}
