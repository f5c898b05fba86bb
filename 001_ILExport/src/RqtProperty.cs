using Core;
using UnityEngine;

/// <summary>
/// Debug check: asks for the prosperity the server computes and logs it beside the client's.<para />
/// request: empty<para />
/// response: code, prosperity(int)
/// </summary>
public class RqtProperty : MyNetRequester
{
    public const byte TYPE = 3;

    public RqtProperty() : base(NetChannels.PlayerInfo, NetConnectName.Default)
    {
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Debug.LogFormat("Prosperity => server:{0}, client:{1}", data.ReadInt32(), Player.Instance.Prosperity);
        }
        return null;
    }
}
