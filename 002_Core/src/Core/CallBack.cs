namespace Core
{
    /// <summary>
    /// Callback shapes shared by the framework: commands and global events take their arguments as
    /// an object array; the typed forms carry one or two values; CallBack0 takes none.
    /// </summary>
    public delegate void CallBack(params object[] args);

    public delegate void CallBack<T>(T arg);

    public delegate void CallBack<T1, T2>(T1 arg1, T2 arg2);

    public delegate void CallBack0();
}
