/*
 * Gives every request a shared status-byte reply format and broadcasts each send and each reply
 * through CMDCenter, with the requester as the argument. Decode reads the leading status byte into
 * _code and shows an error tip when it is nonzero. Subclasses call base.Decode first and then read
 * their own payload.
 */
using Core;
using UnityEngine;

public abstract class MyNetRequester : NetRequester
{
    public const string CMD_NETWORK_REQUEST = "CMD_NETWORK_REQUEST";
    public const string CMD_NETWORK_RESPONSE = "CMD_NETWORK_RESPONSE";

    protected byte _code;

    public byte Code { get { return _code; } }

    /// <summary>
    /// The channel enum is narrowed to short for the base class; the connection name defaults to
    /// the Default connection.
    /// </summary>
    protected MyNetRequester(NetChannels channel, NetConnectName connectName = NetConnectName.Default) : base((short)channel, connectName.ToString())
    {

    }

    public override void Exec()
    {
        base.Exec();
        Debug.LogFormat("Newwork had send , class is : {0},channel port is : {1}", GetType(), _channel);
        CMDCenter.DispatchCmd(CMD_NETWORK_REQUEST, this);
    }

    protected override void HandleResponse(ByteArray data)
    {
        // Listeners get the response command before base handling runs.
        CMDCenter.DispatchCmd(CMD_NETWORK_RESPONSE, this);
        base.HandleResponse(data);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        // A single unsigned byte in which 0 means success; it must be the first field of every
        // reply that goes through this method.
        _code = data.ReadUInt8();
        if (Code != 0)
        {
            ShowErrorTip();
        }
        else
        {
            Debug.LogFormat("Network Recive => Code: {0} , At Class:{1}", _code, GetType());
        }
        // No response object is built here; subclasses that need one build it after calling this.
        return null;
    }

    public virtual void ShowErrorCode()
    {
        Debug.LogWarningFormat("Server Response Error,Network Recive => Code: {0} , At Class:{1}", _code, GetType());
    }

    public virtual void ShowErrorTip()
    {
        ShowErrorCode();
        NetCode.ShowErrorTip(_code);
    }
}
