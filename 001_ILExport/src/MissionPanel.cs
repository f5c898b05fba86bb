/*
 * Shows the main mission list. Init subscribes to login and mission commands and builds the list,
 * and HandlerCmd routes later commands either to a full rebuild or to an update of a single row.
 * The recommended mission is shown by a dedicated RecoMissionItem and has no MissionItem row, so
 * each update checks it by Sid before searching missionItems. missionItems mirrors the rows under
 * content: both are cleared together, and a removed row is destroyed and dropped from the list at
 * once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Core;

public class MissionPanel : CmdComponent {

    /// <summary>
    /// 主线任务滚动区
    /// </summary>
    [SerializeField]
    private Transform content = null;

    [SerializeField]
    private RecoMissionItem m_recoMission = null;

    private List<MissionItem> missionItems = new List<MissionItem>();

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        this.RegistCmd("PlayerLogin");
        this.RegistCmd("MissionRefresh");
        this.RegistCmd("MissionRecived");

        Refresh();
    }

    /// <summary>
    /// 刷新任务数据
    /// </summary>
    public void Refresh()
    {
        missionItems.Clear();
        UIUtils.ClearAll(content);

        List<Mission> missionList = Player.Instance.MissionMgr.GetMissions();
        if (missionList != null)
        {
            m_recoMission.RecoMission = Player.Instance.MissionMgr.RecoMission;
            foreach (Mission mission in missionList)
            {
                // Every mission whose Sid differs from the recommended one gets a row; with no
                // recommendation, all missions get rows.
                if (m_recoMission.RecoMission == null || m_recoMission.RecoMission.Sid != mission.Sid)
                {
                    missionItems.Add(MissionItem.Create(content, mission));
                }
            }
        }
        else m_recoMission.RecoMission = null;
    }

    /// <summary>
    /// Updates the matching row in place without animation; if no row has that Sid, nothing
    /// changes.
    /// </summary>
    public void RefreshMission(Mission mission) {
        if (m_recoMission.RecoMission != null && m_recoMission.RecoMission.Sid == mission.Sid) {
            m_recoMission.Refresh(mission);
        } else {
            foreach (MissionItem item in missionItems) {
                if (item.MissionSid == mission.Sid) {
                    item.Refresh(mission);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 更新某个任务
    /// </summary>
    public void RefreshMission(Mission oldMission, Mission newMission) {
        if (m_recoMission.RecoMission != null && m_recoMission.RecoMission.Sid == oldMission.Sid) {
            m_recoMission.Refresh(newMission, true);
        } else {
            for (int i = 0; i < missionItems.Count; i++) {
                if (missionItems[i].MissionSid == oldMission.Sid) {
                    // A null replacement means the mission is gone, so its row is destroyed rather
                    // than refreshed.
                    if (newMission != null) {
                        missionItems[i].Refresh(newMission, true);
                    } else {
                        UnityEngine.Object.Destroy(missionItems[i].gameObject);
                        missionItems.RemoveAt(i);
                    }
                    // Stopping at the first match also keeps the loop from running on over indexes
                    // that RemoveAt just shifted.
                    break;
                }
            }
        }
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        if(cmd == "PlayerLogin")
        {
            Refresh();
        }
        else if(cmd == "MissionRecived")
        {
            // The received command carries the old mission first and its replacement second.
            RefreshMission(args[0] as Mission, args[1] as Mission);
        } else if (cmd == "MissionRefresh") {
            RefreshMission(args[0] as Mission);
        }
    }

    public static GameObject Create(Transform parent)
    {
        GameObject obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Mission/MissionPanel.prefab");
        MissionPanel panel = obj.GetComponent<MissionPanel>();
        // Parenting with worldPositionStays false keeps the prefab's local layout under the new
        // parent.
        panel.transform.SetParent(parent,false);
        panel.Init();
        return obj;
    }
}
