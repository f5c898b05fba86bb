/*
 * Completes when the soldier whose sid is in t_subData is unlocked. InitMission sets value to 1 if
 * BattalionMgr reports it unlocked and to 0 otherwise.
 */
using Core;

 public class SoldierUnlockMission : Mission
 {
    static string[] Cmds = new string[]
        { "Recruit_UnlockSoldier"};
    public ushort SoldierSid
    {
        get
        {
            return (ushort)this.t_subData;
        }
    }

    public override string[] GetCmds()
    {
        return Cmds;
    }

    public override void InitMission()
    {
        this.value = Player.Instance.BattalionMgr.IsUnlock(this.SoldierSid) ? 1 : 0;
    }

    # region 构造/析构
    public SoldierUnlockMission()
 		{
 		}
    # endregion
}
