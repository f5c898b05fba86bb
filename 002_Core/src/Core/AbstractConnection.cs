using System;
using System.Collections.Generic;
using System.Net;

namespace Core
{
    /// <summary>
    /// A connection to a server. Its I/O may run on other threads, but every event is queued and
    /// raised by Update, on the thread that calls it.
    /// </summary>
    public abstract class AbstractConnection
    {
        public enum NetworkEventType
        {
            ConnectComplete,
            /// <summary>The attempt was refused or timed out.</summary>
            ConnectFail,
            /// <summary>Disconnect closed the connection.</summary>
            ConnectClose,
        }

        public enum NetworkErrorType
        {
            /// <summary>The socket could not be made.</summary>
            CreateFail,
            /// <summary>The connect could not be started.</summary>
            ConnectErr,
            EncodeErr,
            DecodeErr,
            SendErr,
            /// <summary>Reading failed or the server closed the connection.</summary>
            ReceiveErr,
        }

        public event Action<NetworkEventType, string> NetworkEvent;
        public event Action<NetworkErrorType, string> NetworkErrorEvent;
        public event Action<IPacket> ReceiveEvent;

        readonly Queue<Action> _pending = new Queue<Action>();

        public abstract bool IsConnected();
        public abstract void Connect(IPAddress address, int port);
        public abstract void Send(Packet packet);
        public abstract void Disconnect();

        /// <summary>
        /// Raises the events queued since the last call, in their order.
        /// </summary>
        public virtual void Update()
        {
            Action[] actions;
            lock (_pending)
            {
                actions = _pending.ToArray();
                _pending.Clear();
            }
            for (int i = 0; i < actions.Length; i++)
            {
                actions[i]();
            }
        }

        protected void PostNetworkEvent(NetworkEventType type, string message)
        {
            Post(() => NetworkEvent?.Invoke(type, message));
        }

        protected void PostNetworkError(NetworkErrorType type, string message)
        {
            Post(() => NetworkErrorEvent?.Invoke(type, message));
        }

        protected void PostReceive(IPacket packet)
        {
            Post(() => ReceiveEvent?.Invoke(packet));
        }

        void Post(Action action)
        {
            lock (_pending)
            {
                _pending.Enqueue(action);
            }
        }
    }
}
