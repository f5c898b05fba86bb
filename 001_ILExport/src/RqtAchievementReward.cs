/*
 * Claims an achievement's reward by sending the achievement's sid. On a zero _code, the
 * achievement data is refreshed from the remaining bytes, and any non-null reward is shown and
 * then unpacked.
 */
using Core;
using UnityEngine;

public class RqtAchievementReward : MyNetRequester
{
    const byte Type = 1;
    Achievement _achievement = null;
    public RqtAchievementReward(Achievement achievement)
        : base(NetChannels.Achievement, NetConnectName.Default)
    {
        this._achievement = achievement;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(_achievement.Sid);
    }
    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.AchievementMgr.RefreshByte(data);
            AwardData award = this._achievement.Reward;
            if (award != null)
            {
                // The reward is handed to Show before UnpackAward is called on it.
                ShowAward.Show(this._achievement.Reward);
                award.UnpackAward();
            }
        }
        return null;
    }
}
