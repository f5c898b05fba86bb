
/// <summary>
/// 解锁区域任务
/// </summary>
public class UnlockAreaMission : Mission
{
    /// <summary>
    /// Both build-complete commands, by normal build and by coin, are returned from GetCmds.
    /// </summary>
    static string[] Cmds = new string[] {CMDDef.Building_BuildComplete,CMDDef.Building_BuildCompleteByCoin};
    public override string[] GetCmds()
    {
        return Cmds;
    }

    public override void InitMission()
    {
        // The SourceField status property, cast to int, becomes the value.
        value = (int)Player.Instance.Property.GetValue(StatusPropertyType.SourceField);
    }

}
