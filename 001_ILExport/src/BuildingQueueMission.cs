/// <summary>
/// Mission whose value is 1 while base gain 4 exists and 0 otherwise; GetCmds returns the two
/// base-gain buff commands.
/// </summary>
public class BuildingQueueMission : Mission
{
    static string[] Cmds = new string[] {
        CMDDef.BaseGain_RefreshBuffTime,
        CMDDef.BaseGain_RemoveBuff
        };
    public override string[] GetCmds()
    {
        return Cmds;
    }

    public override void InitMission()
    {
        value = Player.Instance.BaseGainMgr.GetBaseGain(4) == null ? 0 : 1;
    }
}
