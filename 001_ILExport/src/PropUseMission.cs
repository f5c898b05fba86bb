/// <summary>
/// Mission whose value is 1 when the player holds fewer than one of the prop with sid t_subData,
/// else 0; GetCmds returns the batch prop update command.
/// </summary>
public class PropUseMission : Mission
{
    static string[] Cmds = new string[] {
        CMDDef.Prop_UpdateBatch
        };
    public override string[] GetCmds()
    {
        return Cmds;
    }

    public override void InitMission()
    {
        if (Player.Instance.PropMgr.GetPropCount((ushort)t_subData) < 1)
        {
            value = 1;
        }
        else
        {
            value = 0;
        }
    }
}
