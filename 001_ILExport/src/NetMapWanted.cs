/*
 * Sends a Map-channel request, TYPE 14, with an NPC sid and a silver amount, both as Int32. On
 * result code 0 a flag tells whether the search succeeded. On success it reads Int16 x and y,
 * deducts the sent silver, increments the daily WantedCount and sends census 102. It then
 * dispatches three commands: move to the position, hint the NPC, and complete. A false flag shows
 * a translated tip; non-zero codes are logged.
 */
using Core;
using UnityEngine;

public class NetMapWanted : MyNetRequester
{
    public const byte TYPE = 14;
    private int npcSid;
    private int silver = 0;
    public NetMapWanted(int npcSid, int silver) :
        base(NetChannels.Maps, NetConnectName.Default)
    {
        this.npcSid = npcSid;
        this.silver = silver;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteInt32(npcSid);
        data.WriteInt32(silver);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            bool isSucess = data.ReadBoolean();
            if (isSucess)
            {
                // The coordinates arrive as Int16 and are widened to int before GamePosition is
                // built.
                int x = data.ReadInt16(), y = data.ReadInt16();
                // The silver deducted is the amount sent in the request, not a value read from the
                // response.
                Player.Instance.UpdateSource(0, 0, 0, -silver);

                // 添加 调兵遣将 计数
                Player.Instance.DailyState.SetState(DailyStateType.WantedCount,Player.Instance.DailyState.GetState(DailyStateType.WantedCount) + 1);

                Player.Instance.GuideCensusManager.SendCensus(102);

                CMDCenter.DispatchCmd(CMDDef.Map_Net_GoToPosition, new GamePosition(x, y));
                CMDCenter.DispatchCmd(CMDDef.Hint_Npc, x,y);
                CMDCenter.DispatchCmd(CMDDef.Map_Wanted_Complete);
            }
            else
            {
                TipsCoontrol.Show(Language.Trans("##3080"), 24);
            }
        }
        else
        {
            Debug.LogErrorFormat("{0} Response Error ,channel = {1},type = {2}, server result code = {3}", this.GetType().Name, _channel, TYPE, _code);
        }
        return null;
    }
}
