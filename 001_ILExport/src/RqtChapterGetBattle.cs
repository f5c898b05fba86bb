/*
 * Sends a chapter battle request carrying a formation and a battle sid on the chapter battle
 * channel. On a success code, it passes the rest of the reply to the chapter manager along with
 * the sid, then completes the chapter-battle guide step. It always returns null as the response.
 */
using Core;

public class RqtChapterGetBattle : MyNetRequester
{
    public const byte TYPE = 1;
    /// <summary>
    /// 阵型
    /// </summary>
    private int formation = 0;
    /// <summary>
    /// 关卡id
    /// </summary>
    private ushort battleSid = 0;

	/// <summary>
	/// 构造
	/// </summary>
    public RqtChapterGetBattle(int formation, ChapterBattleData battleData)
        : base(NetChannels.ChapterBattle)
    {
        this.formation = formation;
        this.battleSid = battleData.Sid;
    }

    protected override void Encode(ByteArray data)
    {
        // The payload is the formation as Int32 followed by the battle sid as UInt16.
        data.WriteInt32(formation);
        data.WriteUInt16(battleSid);
    }

	/// <summary>
	/// 第一个参数格式:
	/// ========NAME==DESC====SIZE
	/// ret           结果                  INT8
	/// </summary>
	/// <param name="data">Data.</param>
    override protected INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            // The remaining payload goes to the manager first. The guide step is completed
            // afterwards, and only if it is not already complete.
            Player.Instance.ChapterBattleMgr.Battle(data, battleSid);
            if (!GuideTriggerControl.Instance.IsCompleteGuide(GuideEnum.STEP_TROOPS_CHAPTER_BATTLE))
            {
                GuideTriggerControl.Instance.CompleteGuide(GuideEnum.STEP_TROOPS_CHAPTER_BATTLE);
            }
        }
        return null;
    }
}
