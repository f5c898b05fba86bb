/*
 * Shows the remaining build time and the completed fraction for one building, and refreshes both
 * on each "ServerTime" command while the component is enabled. The command is registered only
 * between OnEnable and OnDisable, so a disabled bar stops refreshing. UpdateState looks up the
 * build record for the stored building ID every time, and leaves the display as it was when there
 * is no record.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class BuildingBuildProgressBar : CmdComponent
{
    //***UI引用***
    [SerializeField]
    protected Image icon;
    [SerializeField]
    protected Text text;
    [SerializeField]
    protected ProgressBar progressBar;

    //***变量***
    //目标建筑ID
    protected ushort _buildingID = 0;
    public ushort BuidlingID
    {
        set
        {
            _buildingID = value;
        }
        get
        {
            return _buildingID;
        }
    }

    protected void OnEnable()
    {
        this.RegistCmd("ServerTime");

        UpdateState();
    }

    protected void OnDisable()
    {
        this.UnRegistCmd("ServerTime");
    }

    private void Start()
    {
        // Instantiate runs OnEnable before the creator can set BuidlingID, so that first refresh
        // uses ID 0. Start runs later, after the ID is assigned, and refreshes again with the
        // right building.
        UpdateState();
    }

    private void UpdateState()
    {
        var buildInfo = Player.Instance.City.BuildInfosMgr.GetByBuildingId(_buildingID);
        if (buildInfo != null)
        {
            int totalSecond = buildInfo.GetRemainingtime();
            text.text = Number2StringUtils.Number2TimeString(totalSecond);

            UpdatePercent(totalSecond, buildInfo.TotalTime);
        }
    }

    protected void UpdatePercent(float remainingSecond, float totalSecond)
    {
        // Elapsed fraction: a total of 100 with 25 remaining gives 0.75. When the remaining time
        // is at or above the total, the bar shows 0.
        progressBar.Percent = totalSecond > remainingSecond ? (totalSecond - remainingSecond) / totalSecond : 0;
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "ServerTime")
        {
            UpdateState();
        }
    }
}
