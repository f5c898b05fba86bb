namespace Core
{
    /// <summary>
    /// A command listener. CMDCenter calls HandlerCmd for every command the receiver registered
    /// without its own callback.
    /// </summary>
    public interface ICmdReceiver
    {
        void HandlerCmd(string cmd, params object[] args);
    }
}
