/*
 * Wraps an AbstractConnection with DNS resolution, request/response matching, per-channel
 * listeners and connection-state events. Connect resolves the host and tries each resolved address
 * in turn, and each failure callback from the connection moves on to the next one until one
 * succeeds or the list runs out. Incoming packets on channel 0 go to the one-shot callback stored
 * under their id by Request, while packets on other channels go to the listener registered for
 * that channel. Update has to be called regularly so the wrapped connection can do its work.
 */
using System;
using System.Net;
using System.Collections.Generic;
using UnityEngine;

namespace Core
{
    public class NetConnection : IMessageAdapter
    {
        protected string _name;
        protected string _address;
        protected int _port;
        /// <summary>
        /// Addresses resolved by the last successful DNS lookup, tried in order by
        /// ConnectNextIPAddr.
        /// </summary>
        protected IPAddress[] addresses;
        /// <summary>
        /// Index of the next address to try, not of the one currently being tried, because
        /// ConnectNextIPAddr increments it after reading.
        /// </summary>
        protected int connectingAddrIndex = 0;
        
        public string Name        { get { return _name; } }
        public string Address     { get { return _address; } }
        public int Port           { get { return _port; } }
        public AbstractConnection Connection { get { return _connection; } }

        /// <summary>
        /// Pending request callbacks keyed by flow id; each entry is removed when its response
        /// arrives.
        /// </summary>
        protected Dictionary<int, Action<ByteArray>> _requestCallbackDict = new Dictionary<int, Action<ByteArray>>();
        /// <summary>
        /// One handler per channel, because Dictionary.Add throws on a duplicate key.
        /// </summary>
        protected Dictionary<short, Action<ByteArray>> _listenerDict = new Dictionary<short, Action<ByteArray>>();
        /// <summary>
        /// Last flow id issued; Request pre-increments it, so request ids start at 1 and 0 stays
        /// free for notices.
        /// </summary>
        protected int _flowId = 0;
        protected AbstractConnection _connection = null;

        public event Action<NetConnection, DataHandleErrEventArgs> DataHandleErrEvent
        {
            // Removing before adding keeps a handler from being registered twice; removing one
            // that is absent does nothing. The other three events do the same.
            add
            {
                _dataHandleErrEvent -= value;
                _dataHandleErrEvent += value;
            }
            remove
            {
                _dataHandleErrEvent -= value;
            }
        }
        
        public event Action<NetConnection> NetworkConnectedEvent
        {
            add
            {
                _networkConnectedEvent -= value;
                _networkConnectedEvent += value;
            }
            remove
            {
                _networkConnectedEvent -= value;
            }
        }
        
        public event Action<NetConnection> NetworkDisconnectedEvent
        {
            add
            {
                _networkDisconnectedEvent -= value;
                _networkDisconnectedEvent += value;
            }
            remove
            {
                _networkDisconnectedEvent -= value;
            }
        }
        
        public event Action<NetConnection> NetworkConnectFailEvent
        {
            add
            {
                _networkConnectFailEvent -= value;
                _networkConnectFailEvent += value;
            }
            remove
            {
                _networkConnectFailEvent -= value;
            }
        }

        private Action<NetConnection, DataHandleErrEventArgs> _dataHandleErrEvent = null;
        private Action<NetConnection> _networkConnectedEvent = null;
        private Action<NetConnection> _networkDisconnectedEvent = null;
        private Action<NetConnection> _networkConnectFailEvent = null;

        public NetConnection(string name, AbstractConnection connection)
        {
            _name = name;
            _connection = connection;
            _connection.NetworkEvent += OnNetworkEvent;
            _connection.NetworkErrorEvent += OnNetworkErrorEvent;
            _connection.ReceiveEvent += OnReceiveDataEvent;
        }

        /// <summary>
        /// The response is expected on channel 0 with the same packet id. OnReceiveDataEvent then
        /// looks up this handler, calls it once and forgets it.
        /// </summary>
        public void Request(short channel, ByteArray data, Action<ByteArray> handler)
        {
            _requestCallbackDict.Add(++_flowId, handler);
            _connection.Send(new Packet(_flowId, channel, data));
        }
        
        /// <summary>
        /// Listeners on channel 0 are never called, because channel 0 packets are always routed to
        /// the request table.
        /// </summary>
        public void AddListener(short channel, Action<ByteArray> handler)
        {
            _listenerDict.Add(channel, handler);
        }
        
        /// <summary>
        /// Does nothing if no listener is registered for the channel.
        /// </summary>
        public void RemoveListener(short channel)
        {
            _listenerDict.Remove(channel);
        }
        
        /// <summary>
        /// Id 0 marks a packet that expects no reply; no callback is stored for it.
        /// </summary>
        public void SendNotice(short channel, ByteArray data)
        {
            _connection.Send(new Packet(0, channel, data));
        }

        /// <summary>
        /// The address and port are stored before resolving, so Reconnect can repeat this call
        /// later.
        /// </summary>
        public virtual void Connect(string address, int port)
        {
            Debug.LogFormat("Connect => address:{0}, port:{1}", address, port);
            _address = address;
            _port = port;

            try
            {
                addresses = Dns.GetHostAddresses(address);
            }
            catch(Exception e)
            {
                // On a DNS failure, addresses keeps its previous value, and no attempt is made.
                Debug.LogException(e);
                if(_networkConnectFailEvent != null)
                {
                    lock(_networkConnectFailEvent)
                    {
                        _networkConnectFailEvent(this);
                    }
                }
                return;
            }
            
            // Restarting at 0 makes a new Connect walk the whole freshly resolved list.
            connectingAddrIndex = 0;
            ConnectNextIPAddr();
        }

        public virtual void Reconnect()
        {
            // A null address or port 0 means Connect has never stored a target, so there is
            // nothing to reconnect to.
            if(_address == null || _port == 0)
            {
                Debug.LogErrorFormat("Reconnect error => address:{0}, port:{1}", _address, _port);
                if(_networkConnectFailEvent != null)
                {
                    lock(_networkConnectFailEvent)
                    {
                        _networkConnectFailEvent(this);
                    }
                }
                return;
            }
            
            Connect(_address, _port);
        }

        public virtual void Disconnect()
        {
            _connection.Disconnect();
        }

        public void Update(float seconds)
        {
            _connection.Update();
        }

        /// <summary>
        /// Needs addresses to be set by Connect first. Example with two addresses: the first
        /// attempt uses index 0 and sets it to 1, a failure tries index 1 and sets it to 2, and a
        /// second failure finds 2 &gt;= 2 and raises the connect-fail event.
        /// </summary>
        protected void ConnectNextIPAddr()
        {
            if(connectingAddrIndex >= addresses.Length)
            {
                if(_networkConnectFailEvent != null)
                {
                    lock(_networkConnectFailEvent)
                    {
                        _networkConnectFailEvent(this);
                    }
                }
                return;
            }

            var addr = addresses[connectingAddrIndex++];
            Debug.LogFormat("Connect IPAddress => addr:{0}, port:{1}", addr.ToString(), _port);
            _connection.Connect(addr, _port);
        }

        /// <summary>
        /// Success raises the connected event, and a failed attempt moves on to the next resolved
        /// address.
        /// </summary>
        protected void OnNetworkEvent(AbstractConnection.NetworkEventType type, string additionalMessage)
        {
            switch(type)
            {
                case AbstractConnection.NetworkEventType.ConnectComplete:
                    Debug.LogFormat("Connect succ => connect:{0}", _name);
                    if(_networkConnectedEvent != null)
                    {
                        lock(_networkConnectedEvent)
                        {
                            _networkConnectedEvent(this);
                        }
                    }
                    break;
                    
                case AbstractConnection.NetworkEventType.ConnectFail:
                    ConnectNextIPAddr();
                    break;

                // A close notice raises nothing here; disconnect notification comes from
                // OnNetworkErrorEvent.
                case AbstractConnection.NetworkEventType.ConnectClose:
                    break;
            }
        }

        protected void OnNetworkErrorEvent(AbstractConnection.NetworkErrorType type, string errMessage)
        {
            // Creation and connect errors count as a failed attempt on the current address, so
            // they retry with the next one instead of reporting a disconnect.
            if(type == AbstractConnection.NetworkErrorType.CreateFail)
            {
                Debug.LogErrorFormat("Create connect fail => connect:{0}\n{1}", _name, errMessage);
                ConnectNextIPAddr();
                return;
            }

            if(type == AbstractConnection.NetworkErrorType.ConnectErr)
            {
                Debug.LogFormat("Connect error => connect:{0}\n{1}", _name, errMessage);
                ConnectNextIPAddr();
                return;
            }
            
            // Only the log text differs between these branches. Every error type not handled
            // above, including ones not named here, ends in the disconnected event.
            if(type == AbstractConnection.NetworkErrorType.EncodeErr || type == AbstractConnection.NetworkErrorType.DecodeErr)
            {
                Debug.LogErrorFormat("Encode/Deconde error => connect:{0}\n{1}", _name, errMessage);
            }
            else if(type == AbstractConnection.NetworkErrorType.SendErr || type == AbstractConnection.NetworkErrorType.ReceiveErr)
            {
                Debug.LogFormat("Send/Receive data fail => connect:{0}\n{1}", _name, errMessage);
            }
            
            if(_networkDisconnectedEvent != null)
            {
                lock(_networkDisconnectedEvent)
                {
                    _networkDisconnectedEvent(this);
                }
            }
        }
        
        /// <summary>
        /// Packets whose id has no pending request, or whose channel has no listener, are dropped
        /// silently.
        /// </summary>
        protected void OnReceiveDataEvent(IPacket packet)
        {
            Action<ByteArray> callback = null;
            short channel = packet.Channel;
            
            if(channel == 0)
            {
                var requestId = packet.Id;
                if(_requestCallbackDict.TryGetValue(requestId, out callback))
                {
                    // Removing the entry means a repeated response with the same id finds nothing
                    // and is ignored.
                    _requestCallbackDict.Remove(requestId);
                }
            }
            else
            {
                _listenerDict.TryGetValue(channel, out callback);
            }
            
            if(callback != null)
            {
                // When an error handler is subscribed, exceptions from the callback are caught and
                // reported with the packet id. Without one, they propagate to whoever raised
                // ReceiveEvent.
                if(_dataHandleErrEvent != null)
                {
                    try
                    {
                        callback(packet.Data);
                    }
                    catch(Exception e)
                    {
                        lock(_dataHandleErrEvent)
                        {
                            _dataHandleErrEvent(this, new DataHandleErrEventArgs(packet.Id, e.ToString()));
                        }
                    }
                }
                else
                {
                    callback(packet.Data);
                }
            }
        }
    }
}
