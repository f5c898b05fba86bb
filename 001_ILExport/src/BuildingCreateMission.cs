/*
 * Sets progress to how many source buildings the player owns of the type in t_subData. The count
 * is recomputed in InitMission, and GetCmds names the normal and coin build-complete commands.
 */
using Core;

public class BuildingCreateMission : Mission
{
    static string[] Cmds = new string[] { "Building_BuildComplete", "Building_BuildCompleteByCoin" };
    public ushort BuildingSid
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
        this.value = Player.Instance.City.GetSourceBuildings((SourceBuildingType)this.BuildingSid).Count;
    }

    # region 构造/析构
    public BuildingCreateMission()
 		{
        }
    # endregion
}
