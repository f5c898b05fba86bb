/*
 * Holds one stage of a staged activity: its number, sid, translated description, time window and
 * two target lists. BranchStage.ReadByte fills the lists through the AddTarget overloads. Both
 * list getters return copies, so callers cannot change a stage's targets.
 */
using System.Collections.Generic;

public class BranchStageModel
{
    private List<BranchStageIntegralDescTarget> descList;
    private List<BranchStageIntegralTaskTarget> taskList;

    public List<BranchStageIntegralDescTarget> DescList
    {
        get
        {
            // A fresh list on each call; the target objects inside are shared.
            return new List<BranchStageIntegralDescTarget>(descList);
        }
    }

    public List<BranchStageIntegralTaskTarget> TaskList
    {
        get
        {
            return new List<BranchStageIntegralTaskTarget>(taskList);
        }
    }

    private int stage;
    public int Stage
    {
        get
        {
            return stage;
        }
        private set
        {
            stage = value;
        }
    }

    private int stageSid;
    public int StageSid
    {
        get
        {
            return stageSid;
        }
        private set
        {
            stageSid = value;
        }
    }

    private string desc;
    public string Desc
    {
        get
        {
            return desc;
        }
        private set
        {
            desc = value;
        }
    }

    private int startTime;
    public int StartTime
    {
        get
        {
            return startTime;
        }
        private set
        {
            startTime = value;
        }
    }

    private int endTime;
    public int EndTime
    {
        get
        {
            return endTime;
        }
        private set
        {
            endTime = value;
        }
    }

    public BranchStageModel(int stage, int stageSid, string desc, int startTime, int endTime)
    {
        descList = new List<BranchStageIntegralDescTarget>();
        taskList = new List<BranchStageIntegralTaskTarget>();

        Stage = stage;
        StageSid = stageSid;
        Desc = desc;
        StartTime = startTime;
        EndTime = endTime;
    }

    /// <summary>
    /// The overload is chosen by the argument's static type, which is why BranchStage keeps desc
    /// and task targets in separate typed loops.
    /// </summary>
    public void AddTarget( BranchStageIntegralDescTarget target )
    {
        descList.Add(target);
    }

    public void AddTarget( BranchStageIntegralTaskTarget target )
    {
        taskList.Add(target);
    }

    /// <summary>
    /// StartTime is inclusive and EndTime is exclusive: at exactly EndTime the stage is not current.
    /// </summary>
    public bool IsCurrent()
    {
        return ServerDateSync.Instance.ServerUTC >= StartTime && ServerDateSync.Instance.ServerUTC < EndTime;
    }

    public ushort[] GetIntegralDesc()
    {
        // Returns each desc target's DescSid in the order the targets were added; with no desc
        // targets the array is empty.
        ushort[] arr = new ushort[descList.Count];

        for (int i = 0; i < arr.Length; i++)
        {
            arr[i] = descList[i].DescSid;
        }
        return arr;
    }
}
