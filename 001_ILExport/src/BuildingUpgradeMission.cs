/*
 * Tracks building upgrades in one of two modes chosen by Level (t_subData2). With Level 0, value
 * is the level of the one building with sid t_subData, and an upgrade already started counts as
 * done. Otherwise, value is how many source buildings of that type are at or above Level. Go, when
 * the target count is 1 and the building is not open, lists its unlock conditions in a prompt
 * before offering the upgrade hint.
 */
using System.Collections.Generic;
using Core;

 public class BuildingUpgradeMission : Mission
 {
    static string[] Cmds = new string[] { "Building_BuildComplete", "Building_BuildCompleteByCoin", "Building_BuildStart"  };
    protected readonly int t_subData2;
    public ushort BuildingSid
    {
        get
        {
            return (ushort)this.t_subData;
        }
    }

    public int Level
    {
        get
        {
            return this.t_subData2;
        }
    }

    public override string[] GetCmds()
    {
        return Cmds;
    }

    public override void InitMission()
    {
        if (this.Level == 0)
        {
            Building building = Player.Instance.City.GetBuildingBySid(this.BuildingSid);
            if (building != null)
            {
                BuildingBuildInfo info = Player.Instance.City.BuildInfosMgr.GetByBuildingId(building.Id);
                if (info != null)
                {
                    // A pending build entry counts as one level higher, so a level-4 building
                    // under construction gives 5. Building_BuildStart is among the commands.
                    this.value = building.Level + 1;
                }
                else
                {
                    this.value = building.Level;
                }
            }
            else
            {
                // A player who has no building with this sid is at level 0.
                this.value = 0;
            }
        }
        else
        {
            List<SourceBuilding> list = Player.Instance.City.GetSourceBuildings((SourceBuildingType)this.t_subData);
            this.value = 0;
            foreach (Building building3 in list)
            {
                // Example: with Level 3 and buildings at levels 2, 3 and 5, value ends at 2.
                if (building3.Level >= this.Level)
                {
                    this.value++;
                }
            }
        }
    }

    public override void Go()
    {
        if (this.t_count == 1)
        {
            Building building = Player.Instance.City.GetFuncBuilding(this.BuildingSid);
            if (building == null)
            {
                // The player has no such functional building, so an entity is built from config
                // with the sid only to read its open state, conditions and name.
                building = BaseConfig<Building, BuildingFactory>.CreateEntity(this.BuildingSid);
            }
            if (!building.IsOpen())
            {
                List<ConditionCell> condList = building.GetCondittion().GetBuildingCondition();
                string str = "";
                // Each condition cell becomes one translated fragment of required building name
                // and value. The fragments are joined by commas, with no leading or trailing
                // comma.
                int i = 0, count = condList.Count;
                for (; i < count; i++)
                {
                    if (i > 0)
                    {
                        str += ",";
                    }
                    str += Core.Language.Trans("##1098", BaseConfig<Building, BuildingFactory>.CreateEntity(condList[i].Sid).Name, condList[i].Value);
                }
                PromtInfo info = new PromtInfo();
                info.text = Core.Language.Trans("##1099", building.Name, str);
                info.confirmBtnName = Core.Language.Trans("##8210");
                info.callback = delegate(PromptResult result)
                {
                    // Only OK moves on to the GO_UPGRADE hint; any other result closes the prompt
                    // with no action.
                    if (result == PromptResult.OK)
                    {
                        HintExtendManger.Instance.Hint(HintConst.GO_UPGRADE, new object[0]);
                    }
                };
                info.buttonStatus = 1;
                PromptPop.Show(info);
            }
            else
            {
                HintExtendManger.Instance.Hint(this.t_guideSid);
            }
        }
        else
        {
            // For any target count other than 1, the mission's guide hint fires directly, without
            // the open check.
            HintExtendManger.Instance.Hint(this.t_guideSid);
        }
    }

    # region 构造/析构
    public BuildingUpgradeMission()
 		{
 			this.t_subData2 = 0;
 		}
    # endregion
}
