/*
 * Keeps the player's current epic chapter and connects its missions to game commands. ReadBytes
 * replaces the chapter from server data, then InitCmds registers PlayerLogin plus every command a
 * mission asks for, mapping each command to the missions that listen for it. HandlerCmd uses that
 * map to feed events to missions and asks for a refresh when one reports progress. Recive handles
 * a finished chapter: it takes the old chapter's award, loads the next chapter, then shows the
 * award and any new dialogue.
 */
using System.Collections.Generic;
using Core;
using UnityEngine;

public class EpicMissionManager : ICmdReceiver
{
    private EpicMissionChapter chapter = null;

    public EpicMissionChapter Chapter
    {
        get
        {
            return chapter;
        }
    }

    public int ChapterCount
    {
        get
        {
            return EpicMissionChapter.ChapterCount;
        }
    }

    /// <summary>
    /// 是否完成所有章节
    /// </summary>
    public bool Finish
    {
        get;
        private set;
    }

    public void Recive(ByteArray data)
    {
        // The award must be read before ReadBytes, which swaps in the next chapter or null.
        AwardData award = chapter.Award;
        award.UnpackAward();
        ReadBytes(data);
        UIManager.Instance.CloseAllWindows();
        ShowAward.Show(award, () =>
        {
            // chapter is null here once every chapter is done, so only the refresh is sent.
            if (chapter != null)
            {
                if (string.IsNullOrEmpty(chapter.dialogue))
                {
                    CMDCenter.DispatchCmd("RefreshEpicMission", null);
                }
                else
                {
                    DialogueUI.StartDialogue(chapter.dialogue, () =>
                    {
                        CMDCenter.DispatchCmd("RefreshEpicMission", null);
                        UIManager.Instance.ShowWindow(WINDOW_DEF.EpicMissionWindow);
                    }, DialogueUI.ShowType.PrintModel, 0.05f);
                }
            }
            else
            {
                CMDCenter.DispatchCmd("RefreshEpicMission", null);
            }
        });
    }

    public void ReciveMission(ushort missionSid, ByteArray data)
    {
        chapter.Recive(missionSid);
    }

    public void StartChapter()
    {
        if (chapter != null)
        {
            UIManager.Instance.CloseAllWindows();
            DialogueUI.StartDialogue(chapter.dialogue, () =>
            {
                UIManager.Instance.ShowWindow(WINDOW_DEF.EpicMissionWindow);
            }, DialogueUI.ShowType.PrintModel, 0.05f);
        }
    }

    public void ReadBytes(ByteArray data, bool dispatcher = false)
    {
        // Cleared first so that a finished line or a bad sid leaves no old chapter behind.
        chapter = null;

        Finish = data.ReadBoolean();

        if (!Finish)
        {
            byte sid = data.ReadUInt8();
            // A zero sid logs a warning and returns before InitCmds and the optional refresh, with
            // chapter left null.
            if(sid <= 0)
            {
                Debug.LogWarningFormat("史诗任务读取异常，章节sid：{0}",sid);
                return;
            }
            chapter = EpicMissionChapter.CreateEntity(sid).ReadBytes(data);

        }

        // Also runs when Finish is true, which leaves only PlayerLogin registered.
        InitCmds();

        if (dispatcher)
        {
            CMDCenter.DispatchAsynCmd("RefreshEpicMission", 0f);
        }

    }
    /// <summary>
    /// Maps each command name to the missions that asked for it; InitCmds rebuilds it.
    /// </summary>
    private Dictionary<string, List<Mission>> cmdDict = new Dictionary<string, List<Mission>>();

    private void InitCmds()
    {
        // Unregistering first stops the previous chapter's commands from still reaching
        // HandlerCmd.
        this.UnRegistAllCmd();
        this.RegistCmd("PlayerLogin", false);
        cmdDict.Clear();
        if (chapter != null)
        {
            foreach (Mission mission in chapter.Missions)
            {
                string[] cmds = mission.GetCmds();
                if (cmds != null)
                {
                    foreach (string cmd in cmds)
                    {
                        if (!cmdDict.ContainsKey(cmd))
                        {
                            cmdDict.Add(cmd, new List<Mission>());
                        }
                        cmdDict[cmd].Add(mission);
                    }
                }
            }
        }

        foreach (string cmd in cmdDict.Keys)
        {
            this.RegistCmd(cmd, false);
        }
    }

    public void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "PlayerLogin")
        {
            // On PlayerLogin, each mission recomputes its progress from the player's current
            // state.
            if (chapter != null)
                chapter.InitMissions();
        }
        else
        {

            List<Mission> missions;
            if (cmdDict.TryGetValue(cmd, out missions))
            {
                foreach (Mission mission in missions)
                {
                    // Only missions whose UpdateEvent returns true trigger a refresh, and that
                    // mission is passed along with it.
                    if (mission.UpdateEvent(cmd, args))
                    {
                        CMDCenter.DispatchAsynCmd("RefreshEpicMission", 0f, mission);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 更新任务内容
    /// </summary>
    public void UpdateBytes(ByteArray data)
    {
        if (chapter != null)
            chapter.UpdateMission(data);
        else
        {
            Debug.LogError("当前史诗章节不存在，请检查史诗任务！");
        }
    }
}
