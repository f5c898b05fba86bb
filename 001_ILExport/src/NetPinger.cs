/*
 * Pings one connection over and over while it is connected and measures the round trip. On a
 * connected or reconnected command for its connection name it waits _interval, sends the ping and
 * starts a _timeout timer. A matching reply cancels that timer, records Delay and schedules the
 * next ping. If no reply comes in time, CmdNetworkPingTimeout is dispatched with the connection
 * name. The interval timer and the timeout timer share _timerID.
 */
using Core;
using UnityEngine;

public class NetPinger : ICmdReceiver
{
    public const string CmdNetworkPingTimeout = "CmdNetworkPingTimeout";

    protected NetRequester _ping;
    protected float _timeout = 0.5f;
    protected float _interval = 1;
    protected float _lastPingTime = 0;
    protected int _timerID = 0;
    /// <summary>
    /// Seconds between the last send and its matching reply.
    /// </summary>
    protected float lastRequestDelay = 0;

    public float Delay { get { return lastRequestDelay; } }

    public NetPinger(NetRequester ping, float interval = 1, float timeout = 0.5f)
    {
        _ping = ping;
        _interval = interval;
        _timeout = timeout;

        this.RegistCmd(MyNetConnection.CmdNetworkConnected);
        this.RegistCmd(MyNetConnection.CmdNetworkReconnected);
        this.RegistCmd(MyNetConnection.CmdNetworkDisconnected);
        this.RegistCmd("cmd_network");
    }

    protected void DelayPing()
    {
        _timerID = TimerManager.AddTimer(_interval, delegate (float f)
        {
            _timerID = 0;
            _Ping();
        }, true);
    }

    protected void _Ping()
    {
        // Unscaled time keeps the measurement independent of Time.timeScale.
        _lastPingTime = Time.unscaledTime;
        _ping.Exec();
        // This overwrites _timerID, so a reply cancels the timeout timer, not the interval timer
        // that has just fired.
        _timerID = TimerManager.AddTimer(_timeout, delegate (float f)
        {
            _timerID = 0;
            // Nothing here schedules another ping after a timeout; only a reply restarts the
            // cycle.
            CMDCenter.DispatchCmd(CmdNetworkPingTimeout, _ping.ConnectionName);
        }, true);
    }

    public void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "cmd_network")
        {
            System.Type requestType = args[0].GetType();
            RqtPing.RspPing response = args[1] as RqtPing.RspPing;
            // A reply counts only if it came from this exact requester instance of the same type;
            // replies to other requesters are ignored.
            if (requestType == _ping.GetType() && response != null && response.Requester == _ping)
            {
                if (_timerID != 0)
                {
                    TimerManager.Remove(_timerID);
                }

                // For example, a ping sent at 10.00 and answered at 10.12 gives a Delay of 0.12
                // seconds.
                lastRequestDelay = Time.unscaledTime - _lastPingTime;

                DelayPing();
            }
        }
        else if (cmd == MyNetConnection.CmdNetworkConnected || cmd == MyNetConnection.CmdNetworkReconnected)
        {
            // Connection commands carry the connection name, so events from other connections are
            // ignored.
            if (args[0] as string == _ping.ConnectionName)
            {
                DelayPing();
            }
        }
        else if (cmd == MyNetConnection.CmdNetworkDisconnected)
        {
            if (args[0] as string == _ping.ConnectionName)
            {
                if (_timerID != 0)
                {
                    TimerManager.Remove(_timerID);
                }
            }
        }
    }
}
