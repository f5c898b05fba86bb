/*
 * Models one chapter mission from configuration. Init turns the t_conditions id array into
 * ChapterMissionCondition objects, and BytesRead later fills those objects with server progress.
 * IsSatisfy combines the conditions' results according to type. That result decides which dialogue
 * GetCurrentSession returns and where Goto sends the player. Name and the NPC lookup read through
 * to ChapterSession via t_session. The condition list is only built in Init, so the query methods
 * treat a null list as a mission with no conditions.
 */
using UnityEngine;
using Core;
//编写数据类时请带上 public class，并用中文注释，给类和变量添加上summary。
using ILRuntime.Runtime.Intepreter;
using UnityEngine.UI;

public class ChapterMission : BaseConfig<ChapterMission, ChapterMissionFactory>
{
    /// <summary>
    /// Values for type: DEFAULT requires every condition, while any other value, such as DYMANIC,
    /// needs only one (see IsSatisfy).
    /// </summary>
    public const byte DEFAULT = 0;
    public const byte DYMANIC = 1;

    /// <summary>
    /// 任务类型
    /// </summary>
    public readonly byte type;

    protected readonly string t_name;

    /// <summary>
    /// 所属帷幄位置
    /// </summary>
    public readonly ushort chapter;

    /// <summary>
    /// 任务对话
    /// </summary>
    protected readonly ushort t_session;

    /// <summary>
    /// 等待完成后播放的对话
    /// </summary>
    protected readonly ushort t_waitSession;

    protected readonly ushort[] t_conditions;

    /// <summary>
    /// Built by Init in the same order as t_conditions, and stays null when t_conditions is null.
    /// </summary>
    protected ChapterMissionCondition[] m_conditionlist;

    /// <summary>
    /// 可以选择的策略id
    /// </summary>
    ushort _selectCondition;

    /// <summary>
    /// 任务名称
    /// </summary>
    public string Name
    {
        get
        {
            // Only DEFAULT missions pass the first condition's description as format arguments to
            // the translated t_name. Other types, a null list or a null description fall back to
            // the plain translation.
            if (type == DEFAULT)
            {
                if (m_conditionlist != null)
                {
                    string[] desc = m_conditionlist[0].GetDescription();
                    if (desc != null)
                    {
                        return Language.Trans("##" + t_name, m_conditionlist[0].GetDescription());
                    }
                }
            }
            return Language.Trans("##" + t_name);
        }
    }

    /// <summary>
    /// 可选择策略
    /// </summary>
    public ushort SelectCondition
    {
        get
        {
            return _selectCondition;
        }
        set
        {
            _selectCondition = value;
        }
    }

    /// <summary>
    /// 获取本任务npcid
    /// </summary>
    public int GetNPCID()
    {
        // Reads the npc field of the t_session dialogue, never of t_waitSession, so the result
        // does not change with progress.
        return ChapterSession.GetConfig(t_session).npc;
    }

    /// <summary>
    /// id 是否是本任务的npcid
    /// </summary>
    public bool IsRelationNPC(int id)
    {
        return GetNPCID() == id;
    }

    public bool IsSatisfy()
    {
        // A null list counts as satisfied for both types.
        if (m_conditionlist == null)
        {
            return true;
        }

        // DEFAULT is an AND over all conditions and returns false at the first failure; other
        // types are an OR and return true at the first success. For results true, false, true,
        // DEFAULT returns false at the second condition and any other type returns true at the
        // first.
        for (int i = 0; i < m_conditionlist.Length; i++)
        {
            if (type == DEFAULT)
            {
                if (!m_conditionlist[i].IsSatisfy())
                {
                    return false;
                }
            }
            else
            {
                if (m_conditionlist[i].IsSatisfy())
                {
                    return true;
                }
            }
        }
        // Reached only when the loop never returned early, which includes an empty array. DEFAULT
        // then means every condition passed (true); other types mean none passed (false).
        return type== DEFAULT;
    }

    public ChapterMissionCondition GetCondition(ushort sid)
    {
        if (m_conditionlist == null)
        {
            return null;
        }

        // Linear search by Sid: the first match wins if two conditions share a Sid, and null means
        // no match.
        for (int i = 0; i < m_conditionlist.Length; i++)
        {
            if (m_conditionlist[i].Sid == sid)
            {
                return m_conditionlist[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 获取第一条策略
    /// </summary>
    public ChapterMissionCondition GetFirstCondition()
    {
        if (m_conditionlist != null)
        {
            return m_conditionlist[0];
        }

        return null;
    }


    /// <summary>
    /// 获取当前任务对话
    /// </summary>
    public ChapterSession GetCurrentSession()
    {
        // The ONTEST switch skips the progress check and always plays t_session.
        if (ChapterSessionWindow.ONTEST)
        {
            return ChapterSession.CreateEntity(t_session);
        }
        else if (type == DEFAULT && !IsSatisfy())
        {
            // Only an unsatisfied DEFAULT mission shows the waiting dialogue; other types always
            // use t_session.
            return ChapterSession.CreateEntity(t_waitSession);
        }
        return ChapterSession.CreateEntity(t_session);
    }

    public override void Init()
    {
        // The base Init runs before the condition objects are created from t_conditions.
        base.Init();

        if (t_conditions != null)
        {
            // One condition object is created per id at the same index, so m_conditionlist[0]
            // comes from the first id in t_conditions; Name and GetFirstCondition rely on this.
            m_conditionlist = new ChapterMissionCondition[t_conditions.Length];
            for (int i = 0; i < t_conditions.Length; i++)
            {
                m_conditionlist[i] = ChapterMissionCondition.CreateEntity(t_conditions[i]);
            }
        }
    }

    public ChapterMission BytesRead(ByteArray data)
    {
        // Payload layout: a byte count, then for each entry a ushort condition Sid followed by
        // that condition's own data, which the matching condition reads.
        int count = (int)data.ReadUInt8();
        for (int i = 0; i < count; i++)
        {
            ushort sid= data.ReadUInt16();
            for (int j = 0; j < m_conditionlist.Length; j++)
            {
                if(m_conditionlist[j].Sid == sid)
                {
                    m_conditionlist[j].BytesRead(data);
                    // Stops at the first condition with that Sid, so each entry is read by at most
                    // one condition.
                    break;
                }
            }
        }
        // Returns itself so the call can be chained after CreateEntity, as
        // ChapterMissionManager.BytesRead does.
        return this;
    }

    public void Goto()
    {
        // A satisfied mission, or any non-DEFAULT one, sends the player to the chapter map. It
        // scrolls to the mission point when ChapterScene is already current and loads that scene
        // otherwise.
        if (type != DEFAULT || IsSatisfy())
        {
            if (UIManager.Instance.CurrentSceneName == SCENE_DEF.ChapterScene)
            {
                ChapterScene.mapContainer.ScrollToCurrentMissionPoint();
            }
            else
            {
                CloudLoadResourcesManager.Instance.GotoAndLoadScene(SCENE_DEF.ChapterScene);
            }
        }
        else
        {
            // Otherwise the first condition alone picks the shortcut; condition types not listed
            // in the switch leave the player where they are.
            ChapterMissionCondition condition = GetFirstCondition();

            switch (condition.type)
            {
                case CONDITION_TYPE.GOLD:
                    UIManager.Instance.ShowWindow(WINDOW_DEF.PayWindow, PayWindow.PageIndex.Gold);
                    break;

                case CONDITION_TYPE.LEVEL:
                case CONDITION_TYPE.PEOPLE:
                case CONDITION_TYPE.LEGION_LEVEL:
                    // 跳转角色面板
                    UIManager.Instance.ShowWindow(WINDOW_DEF.PlayerInfoWindow);
                    break;

                case CONDITION_TYPE.BUILD_UPGRADE:
                    // subValue is cast to both SourceBuildingType and BuildingType, and the loc
                    // found for it is handed to the upgrade hint.
                    Player.Instance.City.GetSourceOrLoc((SourceBuildingType)condition.subValue, out byte loc);
                    HintUtils.ToBuilding_Upgrade_ByBuildingType((BuildingType)condition.subValue, loc);
                    // The hint is set before the switch to MainScene, and the switch is skipped
                    // when MainScene is already current.
                    if (UIManager.Instance.CurrentSceneName != SCENE_DEF.MainScene)
                    {
                        UIManager.Instance.GotoScene(SCENE_DEF.MainScene);
                    }
                    break;

                case CONDITION_TYPE.HERO_LEVEL:
                case CONDITION_TYPE.HERO_STAR:
                case CONDITION_TYPE.HERO_QUALITY:
                    UIManager.Instance.ShowWindow(WINDOW_DEF.HeroListWindow, (byte)0);
                    break;
                /*医护*/
                case CONDITION_TYPE.HOS_CURE_ARMY_NUM:
                case CONDITION_TYPE.HOS_TEND_ARMY_NUM:
                case CONDITION_TYPE.HOS_TEND_ALL_ARMY:
                case CONDITION_TYPE.HOS_CURE_ALL_ARMY:
                    {
                        HintUtils.ToBuilding_Hospital(HospitalWindow.PageIndex.Bed);
                        if (UIManager.Instance.CurrentSceneName != SCENE_DEF.MainScene)
                        {
                            UIManager.Instance.GotoScene(SCENE_DEF.MainScene);
                        }
                    }
                    break;
                /*训练*/
                case CONDITION_TYPE.TRAIN_WAKE_ARMY_NUM:
                case CONDITION_TYPE.TRAIN_ARMY_NUM:
                case CONDITION_TYPE.TRAIN_ALL_ARMY:
                case CONDITION_TYPE.TRAIN_WAKE_ALL_ARMY:
                    {
                        HintUtils.ToBuilding_InfantryBattalion(InfantryBattalionWindow.PageIndex.ArmyRecruit);
                        if (UIManager.Instance.CurrentSceneName != SCENE_DEF.MainScene)
                        {
                            UIManager.Instance.GotoScene(SCENE_DEF.MainScene);
                        }
                    }
                    break;
                case CONDITION_TYPE.TECHNOLOGY:
                    {
                        // subValue is used as the technology id whose entry the window opens.
                        UIManager.Instance.ShowWindow(WINDOW_DEF.TechnologyInfoWindow, Player.Instance.TecMgr.GetTechnology((ushort)condition.subValue));
                        break;
                    }
                /*活动*/
                case CONDITION_TYPE.CITY_PVP_NUM:
                case CONDITION_TYPE.TIME_TRIF_NUM:
                case CONDITION_TYPE.MILLIARY_BLACK_MARKET_COIN_NUM:
                    {
                        // Loads BattleMapScene only when it is not already the current scene;
                        // otherwise nothing happens.
                        if (UIManager.Instance.CurrentSceneName != SCENE_DEF.BattleMapScene)
                        {
                            CloudLoadResourcesManager.Instance.GotoAndLoadScene(SCENE_DEF.BattleMapScene);
                        }
                        break;
                    }
            }
        }
    }
}
