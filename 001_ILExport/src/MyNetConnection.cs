/*
 * Keeps one named TCP connection, built on an encrypting serializer, in a small state machine, and
 * announces each result through CMDCenter with the connection name as the only argument. Connect
 * adds one-shot handlers for the connected and failed events. OnConnectComplete then runs the
 * outcome through UICall and either marks the link Connected or hands it to WaitReconnect. A
 * disconnect goes the same way. WaitReconnect schedules a timer that calls Reconnect after a
 * back-off delay. Disconnect turns automatic reconnecting off, cancels any pending timer and takes
 * the connection out of NetworkManager.
 */
using Core;
using System.Collections.Generic;
using UnityEngine;

public class MyNetConnection : NetConnection, ICmdReceiver
{
    /// <summary>
    /// OnConnectComplete tells a first connect from a reconnect by state alone: Connecting is
    /// reported as a first connect, and any other state as a reconnect.
    /// </summary>
    public enum MyNetState
    {
        Unconnected,
        Connecting,
        Connected,
        WaitingReconnect,
        Reconnecting,
    }

    public const string CmdNetworkConnected = "CmdNetworkConnected";
    public const string CmdNetworkReconnect = "CmdNetworkReconnect";
    public const string CmdNetworkReconnected = "CmdNetworkReconnected";
    public const string CmdNetworkConnectFail = "CmdNetworkConnectFail";
    public const string CmdNetworkReconnectFail = "CmdNetworkReconnectFail";
    public const string CmdNetworkDisconnected = "CmdNetworkDisconnected";

    protected MyNetState _state;

    protected bool _isAllowReconnect;
    protected int _reconnectNumber;
    /// <summary>
    /// Back-off delays in seconds, indexed by _reconnectNumber; once the index reaches the last
    /// slot it stays there, so repeated failures wait 0.2, 1, 2, 10, 20, 20, ... seconds.
    /// </summary>
    protected readonly float[] reconnectInterval = { 0.2f, 1, 2, 10, 20 };
    /// <summary>
    /// Zero means no reconnect timer is pending; the timer callback and Disconnect both reset it.
    /// </summary>
    protected int reconnectDelayTimerID;
    protected NetPinger pinger;

    public MyNetState State { get { return _state; } }

    public bool IsAllowReconnect
    {
        set { _isAllowReconnect = value; }
        get { return _isAllowReconnect; }
    }

    public int ReconnectNumber { get { return _reconnectNumber; } }

    /// <summary>
    /// The enum name becomes the connection name that NetworkManager lookups and every dispatched
    /// command use.
    /// </summary>
    public MyNetConnection(NetConnectName name, NetRequester ping) : base(name.ToString(), new TcpConnection(new Serializer(new Encryption())))
    {
        _state = MyNetState.Unconnected;
    }

    public override void Connect(string address, int port)
    {
        // Connect is accepted only from Unconnected, which also registers the connection with
        // NetworkManager, or from WaitingReconnect; any other state is logged and ignored.
        if (_state == MyNetState.Unconnected)
        {
            _state = MyNetState.Connecting;
            NetworkManager.Instance.AddNetConnection(this);
        }
        else if (_state == MyNetState.WaitingReconnect)
        {
            _state = MyNetState.Reconnecting;
            Debug.LogFormat("network reconnect start => name:{0}, number:{1}", _name, _reconnectNumber);
        }
        else
        {
            Debug.LogFormat("network connect error => name:{0}, state:{1}", _name, _state.ToString());
            return;
        }

        // Both events share one handler, which removes itself, so each attempt leaves exactly one
        // pair subscribed; it is added before base.Connect so a result raised during that call is
        // not missed.
        NetworkConnectedEvent += OnConnectComplete;
        NetworkConnectFailEvent += OnConnectComplete;

        base.Connect(address, port);
    }

    public override void Reconnect()
    {
        // Listeners hear of the attempt before base.Reconnect starts it.
        CMDCenter.DispatchCmd(CmdNetworkReconnect, _name);
        base.Reconnect();
    }

    public override void Disconnect()
    {
        base.Disconnect();

        // With the flag cleared, any later WaitReconnect, such as one from a completion already
        // queued, drops to Unconnected instead of scheduling a timer.
        _isAllowReconnect = false;

        if (reconnectDelayTimerID != 0)
        {
            TimerManager.Remove(reconnectDelayTimerID);
            reconnectDelayTimerID = 0;
        }

        NetworkManager.Instance.RmvNetConnection(_name);
    }

    protected void OnConnectComplete(NetConnection net)
    {
        // Unsubscribing first keeps the next Connect from stacking a second copy of this handler.
        NetworkConnectedEvent -= OnConnectComplete;
        NetworkConnectFailEvent -= OnConnectComplete;

        UICall.AddCall(delegate
        {
            // The outcome comes from the live connection status, not from which of the two events
            // fired.
            if (_connection.IsConnected())
            {
                // The disconnect handler is attached only after a success and removes itself when
                // it fires, so each connected period adds one.
                NetworkDisconnectedEvent += OnDisconnected;

                if (_state == MyNetState.Connecting)
                {
                    Debug.LogFormat("network connect success => name:{0}", _name);
                    CMDCenter.DispatchCmd(CmdNetworkConnected, _name);
                }
                else
                {
                    Debug.LogFormat("network reconnect success => name:{0}", _name);
                    CMDCenter.DispatchCmd(CmdNetworkReconnected, _name);
                }
                _state = MyNetState.Connected;
            }
            else
            {
                if (_state == MyNetState.Connecting)
                {
                    Debug.LogFormat("network connect failure => name:{0}", _name);
                    CMDCenter.DispatchCmd(CmdNetworkConnectFail, _name);
                    // A failed first connect restarts the back-off at the shortest delay; failed
                    // reconnects keep counting up.
                    _reconnectNumber = 0;
                }
                else
                {
                    Debug.LogFormat("network reconnect failure => name:{0}", _name);
                    CMDCenter.DispatchCmd(CmdNetworkReconnectFail, _name);
                }

                WaitReconnect();
            }
        });
    }

    protected void OnDisconnected(NetConnection net)
    {
        // Unsubscribing at once means one disconnect yields one notification, however many times
        // the event is raised.
        net.NetworkDisconnectedEvent -= OnDisconnected;
        UICall.AddCall(delegate
        {
            Debug.LogFormat("network disconnectd => name:{0}", _name);
            CMDCenter.DispatchCmd(CmdNetworkDisconnected, _name);

            // A fresh disconnect restarts the back-off, so the first retry comes after 0.2
            // seconds.
            _reconnectNumber = 0;
            WaitReconnect();
        });
    }

    protected void WaitReconnect()
    {
        // Nothing is scheduled unless reconnecting was enabled (NetworkManager_Default enables it
        // for the default connection); without it the connection is Unconnected again, so a later
        // Connect can start afresh.
        if (!_isAllowReconnect)
        {
            _state = MyNetState.Unconnected;
            return;
        }

        _state = MyNetState.WaitingReconnect;

        // The delay is read before the counter advances: with _reconnectNumber 2 the wait is 2
        // seconds and the counter becomes 3.
        float delay = reconnectInterval[_reconnectNumber];
        Debug.LogFormat("network wait reconnect => name:{0}, delay:{1}", _name, delay);
        reconnectDelayTimerID = TimerManager.AddTimer(delay, delegate (float t)
        {
            // The ID is cleared before Reconnect so Disconnect does not try to remove a timer that
            // has already fired.
            reconnectDelayTimerID = 0;
            Reconnect();
        }, true);

        // Once the counter passes the table's end it is pinned to the last index, 4, so the delay
        // stays at 20 seconds.
        if (++_reconnectNumber < reconnectInterval.Length)
        {
            return;
        }

        _reconnectNumber = reconnectInterval.Length - 1;
    }

    public void HandlerCmd(string cmd, params object[] args)
    {

    }
}
