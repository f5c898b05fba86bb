/// <summary>
/// Mission whose value is 1 while the player is in a legion, else 0; GetCmds returns join and leave
/// commands.
/// </summary>
public class JoinLegionMission : Mission
{
    static string[] Cmds = new string[] {
        CMDDef.Legion_Joined_Legion,
        CMDDef.Legion_OutLegion
        };
    public override string[] GetCmds()
    {
        return Cmds;
    }

    public override void InitMission()
    {
        value = Player.Instance.IsInLegion() ? 1 : 0;
    }
}
