/// <summary>
/// Config row for one window: its type, path, class name, flags and name.
/// </summary>
public class WindowDefine : Core.BaseConfig<WindowDefine, WindowDefineFactory> {
    /// <summary>
    /// Type value 0; type value 1 is defined below.
    /// </summary>
    public const byte WIDNOW_TYPE_HIDE_FORWARD = 0;
    public const byte WIDNOW_TYPE_NORMAL = 1;
    public readonly byte type;
    public readonly string path;
    public readonly string windowClass;
    public readonly bool overClass;
    public readonly bool staticWindow;
    public readonly string name;
    private static object __c_fix_ctor__;
    public WindowDefine() {
        if (__c_fix_ctor__ != null) HotIL.Generated.FixerEx.__FixFunction_4__((HotIL.Fixer)__c_fix_ctor__, this);
    }
}
