/// <summary>
/// A mission that listens for VIP_LEVELUP; InitMission sets progress to the player's current VIP
/// level.
/// </summary>
public class VipLevelMission : Mission
{
    private readonly static string[] Cmds = new string[]
    {
        // VIP等级更新
        "VIP_LEVELUP"
    };

    public override string[] GetCmds()
    {
        return Cmds;
    }

    public override void InitMission()
    {
        // VIP等级任务
        value = Player.Instance.VIPLevel;
    }
}
