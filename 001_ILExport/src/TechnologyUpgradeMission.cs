/*
 * Uses the level of the technology with sid t_subData as progress, and an upgrade that has begun
 * counts one level higher.
 */
using Core;

 public class TechnologyUpgradeMission : Mission
 {
    static string[] Cmds = new string[]
        { "Tecnology_Complete", "Tecnology_Began"};
    public ushort TechnologySid
    {
        get
        {
            return (ushort) this.t_subData;
        }
    }

    public override string[] GetCmds()
    {
        return Cmds;
    }

    public override void InitMission()
    {
        TechnologyUpgradingInfo info = Player.Instance.TecMgr.UpgradingMgr.GetInfo(TechnologySid);
        // An UpgradingMgr entry means an upgrade is under way, so a level-2 technology being
        // upgraded reports 3. Tecnology_Began is one of the commands.
        if (info != null)
        {
            this.value = Player.Instance.TecMgr.GetTechnology(TechnologySid).Level + 1;
        }
        else
        {
            this.value = Player.Instance.TecMgr.GetTechnology(TechnologySid).Level;
        }
    }

    # region 构造/析构
    public TechnologyUpgradeMission()
 		{
 		}
    # endregion
}
