using System;
using Core;

/// <summary>
/// 世界BOSS数据: the state of a world boss activity.<para />
/// request: activity sid(ushort), boss sid(ushort)<para />
/// response: code, active(bool), time(int), then when active: current hp(int), total hp(int),
/// own rank(int), own damage(int), x(ushort), y(ushort)
/// </summary>
public class NetGetWorldBossData : MyNetRequester
{
    public const byte TYPE = 10;

    private ushort activitySid;
    private ushort bossSid;
    private Action<WorldBossModel> callBack;

    public NetGetWorldBossData(ushort activitySid, ushort bossSid, Action<WorldBossModel> callBack) : base(NetChannels.TimeLimitActivity, NetConnectName.Default)
    {
        this.activitySid = activitySid;
        this.bossSid = bossSid;
        this.callBack = callBack;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(activitySid);
        data.WriteUInt16(bossSid);
    }

    /// <summary>
    /// On success the model is sent with TimeLimit_WorldBoss_Get, then handed to the callback; on
    /// failure the callback gets null.
    /// </summary>
    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        WorldBossModel model = null;
        if (_code == 0)
        {
            model = BaseConfig<WorldBossModel, WorldBossFactory>.CreateEntity(bossSid);
            model.Init(activitySid);
            bool isActive = data.ReadBoolean();
            int time = data.ReadInt32();
            if (isActive)
            {
                int currentHp = data.ReadInt32();
                int totalHp = data.ReadInt32();
                int rankIndex = data.ReadInt32();
                int damage = data.ReadInt32();
                ushort x = data.ReadUInt16();
                ushort y = data.ReadUInt16();
                model.SetRequestData(time, currentHp, totalHp, rankIndex, damage, x, y);
            }
            else
            {
                model.SetRequestData(time);
            }
            CMDCenter.DispatchCmd(CMDDef.TimeLimit_WorldBoss_Get, model);
        }
        if (callBack != null)
        {
            callBack(model);
        }
        return null;
    }
}
