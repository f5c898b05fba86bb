using System;

namespace Core
{
    /// <summary>
    /// Raised by NetConnection when the handler of a received packet throws: the packet's id and
    /// the exception text.
    /// </summary>
    public class DataHandleErrEventArgs : EventArgs
    {
        public int PacketId { get; private set; }
        public string ErrMessage { get; private set; }

        public DataHandleErrEventArgs(int packetId, string errMessage)
        {
            PacketId = packetId;
            ErrMessage = errMessage;
        }
    }
}
