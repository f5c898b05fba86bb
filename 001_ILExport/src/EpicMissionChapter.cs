/*
 * Holds one chapter of the epic missions, built from config and then filled from server bytes.
 * Init must run before ReadBytes, because ReadBytes adds into the two dictionaries that Init
 * creates. The missions map holds each mission's progress by sid, and finishDict records by sid
 * whether that mission's reward was received. IsCompleted and HaveRecive compare the two maps.
 * Recive and UpdateMission change this state and dispatch RefreshEpicMission.
 */
using System.Collections.Generic;
using Core;
using UnityEngine;

public class EpicMissionChapter : BaseConfig<EpicMissionChapter, EpicMissionChpterFactory>
{
    protected readonly ushort[] tasks;
    protected readonly ushort award;
    protected readonly string title;
    protected readonly string desc;

    public readonly string dialogue;
    private Dictionary<ushort, Mission> missions;

    /// <summary>
    /// Per mission sid, true once its reward has been received; a sid missing here reads as not
    /// received.
    /// </summary>
    private Dictionary<ushort, bool> finishDict;

    public static int ChapterCount
    {
        get
        {
            return ConfigFactory<EpicMissionChpterFactory>.Instance.GetAllSample().Count;
        }
    }

    public AwardData Award
    {
        get
        {
            return BaseConfig<AwardData, AwardFactory>.CreateEntity(award);
        }
    }

    public List<Mission> Missions
    {
        get
        {
            // Returns a new list on each call, so callers can't change the chapter's map through
            // it.
            return new List<Mission>(missions.Values);
        }
    }

    public string Desc
    {
        get
        {
            // An empty key yields null; otherwise the key is prefixed with ## before translation.
            return string.IsNullOrEmpty(desc) ? null : Language.Trans("##" + desc);
        }
    }

    public string Title
    {
        get
        {
            return string.IsNullOrEmpty(title) ? null : Language.Trans("##" + title);
        }
    }

    /// <summary>
    /// 章节是否完成
    /// </summary>
    public bool IsCompleted
    {
        get
        {
            // With no missions the loop never runs, so the chapter counts as completed.
            foreach (bool t in finishDict.Values)
            {
                if (!t)
                    return false;
            }
            return true;
        }
    }

    /// <summary>
    /// 任务是否完成
    /// </summary>
    public bool CheckMission(Mission mission)
    {
        return CheckMission(mission.Sid);
    }

    public bool CheckMission(ushort missionSid)
    {
        if (finishDict.ContainsKey(missionSid))
            return finishDict[missionSid];
        return false;
    }

    /// <summary>
    /// 是否有奖励没有领取
    /// </summary>
    public bool HaveRecive()
    {
        foreach (Mission mission in missions.Values)
        {
            if (mission.IsCompleted && !CheckMission(mission))
                return true;
        }
        return false;
    }

    public override void Init()
    {
        base.Init();
        missions = new Dictionary<ushort, Mission>();
        finishDict = new Dictionary<ushort, bool>();
    }

    public EpicMissionChapter ReadBytes(ByteArray data)
    {
        // Layout: a one-byte mission count, then for each mission its UInt16 sid, the mission's
        // own data and a received flag. A repeated sid makes Dictionary.Add throw.
        int missionCount = data.ReadUInt8();

        for (int i = 0; i < missionCount; ++i)
        {
            ushort missionSid = data.ReadUInt16();
            // The mission must read exactly its own bytes, or the flag and the later sids come
            // from the wrong offset.
            missions.Add(missionSid, Mission.CreateEpicMission(missionSid).ReadByte(data, true));

            finishDict.Add(missionSid, data.ReadBoolean());
        }
        return this;
    }
    public void Recive(ushort missionSid)
    {
        // A sid that was never loaded still gets flagged; the payout below happens only for loaded
        // missions.
        if (finishDict.ContainsKey(missionSid))
            finishDict[missionSid] = true;
        else
            finishDict.Add(missionSid, true);
        Mission m;
        if (missions.TryGetValue(missionSid, out m))
        {
            // Shows the mission's sliver amount as a prop with sid 65003 and passes the same
            // amount as UpdateSource's fourth argument.
            Prop sliver = BaseConfig<Prop, PropFactory>.CreateEntity((ushort)65003);
            sliver.Count = m.sliver;
            Player.Instance.UpdateSource(0, 0, 0, m.sliver);
            ShowAward.Show(sliver);

            CMDCenter.DispatchCmd("RefreshEpicMission", missions[missionSid]);
        }
    }

    public void InitMissions()
    {
        if (missions != null)
        {
            foreach (Mission mission in missions.Values)
            {
                mission.InitMission();
            }
        }
    }

    public void UpdateMission(ByteArray data)
    {
        ushort missionSid = data.ReadUInt16();
        if (missions.ContainsKey(missionSid))
        {
            missions[missionSid].ReadByte(data, false);
            CMDCenter.DispatchCmd("RefreshEpicMission", missions[missionSid]);
        }
        else
        {
            // For an unknown sid, the error is logged and the mission's remaining bytes are left
            // unread.
            Debug.LogErrorFormat("当前史诗任务不存在，请检查前后台配置，当前史诗任务sid：{0}",missionSid);
        }
    }
}
