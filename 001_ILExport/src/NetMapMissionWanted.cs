using Core;

/// <summary>
/// Asks the server for a map NPC that a mission wants attacked and goes there.<para />
/// request: npc sid(ushort), level(byte)<para />
/// response: code, found(bool), then x(short), y(short) when found
/// </summary>
public class NetMapMissionWanted : MyNetRequester
{
    public const byte TYPE = 15;

    private ushort npcSid;
    private byte level;

    public NetMapMissionWanted(ushort npcSid, byte level) : base(NetChannels.Maps, NetConnectName.Default)
    {
        this.npcSid = npcSid;
        this.level = level;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(npcSid);
        data.WriteUInt8(level);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            if (data.ReadBoolean())
            {
                int x = data.ReadInt16(), y = data.ReadInt16();
                // Enters the world map if needed, centres on the NPC and highlights it.
                MapManager.Instance.EnterMap(x, y, true);
            }
            else
            {
                TipsCoontrol.Show(Language.Trans("##3080"), 24);
            }
        }
        return null;
    }
}
