/*
 * Changes the legion's language id; the reply carries no payload, so on a zero result code the
 * locally held id is applied to LegionSelf.
 */
using Core;

/// <summary>
/// 修改军团语言<para />
/// request:语言id(ushort)<para />
/// response:空
/// </summary>
public class RqtLegionChangeLanguage : MyNetRequester
{
    public const byte TYPE = 18;
    protected ushort _language;

    public RqtLegionChangeLanguage(ushort language)
        : base(NetChannels.Legion, NetConnectName.Default)
    {
        _language = language;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(_language);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            // The id is applied only on success, so a rejected change leaves the language held in
            // LegionSelf untouched.
            Player.Instance.LegionMgr.Self.SetLanguage(_language);
        }
        return null;
    }
}
