/// <summary>
/// Mission whose value is 1 when the chapter map with sid t_subData is passed, else 0.
/// </summary>
public class ChapterMapPassMission : Mission
{
    static string[] Cmds = new string[] {
        CMDDef.ChapterUpdate
        };
    public override string[] GetCmds()
    {
        return Cmds;
    }

    public override void InitMission()
    {
        value = Player.Instance.ChapterBattleMgr.GetChapterMapBySid((ushort)t_subData).Pass ? 1 : 0;
    }
}
