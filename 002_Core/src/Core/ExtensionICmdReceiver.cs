/// <summary>
/// 注意在监听的时候会有重复添加问题，在开发中可以合理的处理，如果统一处理要控制效率问题
/// </summary>
namespace Core
{
    /// <summary>
    /// Lets a receiver call its CMDCenter registration methods on itself; every method forwards
    /// unchanged with self as the receiver.
    /// </summary>
    public static class ExtensionICmdReceiver
    {
        /// <summary>
        /// Without a callback, dispatch calls the receiver's HandlerCmd; a repeat registration of
        /// the same command updates only callback and once-flag, not priority.
        /// </summary>
        public static void RegistCmd(this ICmdReceiver self, string cmd, bool onlyOnce = false, CmdPriority priority = CmdPriority.Level_5)
        {
            CMDCenter.AddCmd(self, cmd, null, onlyOnce, priority);
        }

        public static void RegistCmd(this ICmdReceiver self, string cmd, CallBack cb, bool onlyOnce = false, CmdPriority priority = CmdPriority.Level_5)
        {
            CMDCenter.AddCmd(self, cmd, cb, onlyOnce, priority);
        }

        public static void UnRegistCmd(this ICmdReceiver self, string cmd)
        {
            CMDCenter.RemoveCmd(self, cmd);
        }

        public static void ChangeCmdPriority(this ICmdReceiver self, string cmd, CmdPriority priority)
        {
            CMDCenter.ChangeCmdPriority(self, cmd, priority);
        }

        /// <summary>
        /// Removes every command this receiver registered and drops its agent.
        /// </summary>
        public static void UnRegistAllCmd(this ICmdReceiver self)
        {
            CMDCenter.RemoveCmd(self);
        }

        public static CmdPriority GetPriority(this ICmdReceiver self, string cmd)
        {
            return CMDCenter.GetPriority(self, cmd);
        }
    }
}
