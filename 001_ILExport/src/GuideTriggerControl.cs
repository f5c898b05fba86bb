/*
 * Holds the player's position in the guide and moves it forward. handlerSid is the one active
 * step. Forced steps chain through GuideData.GetNext, and progress is saved in the NEWGUIDE_FORCE
 * main state and reported by request. Free steps are recorded as bits in NEWGUIDE_FREE, and
 * waitingList queues them while another step is active. Registered GuideTrigger objects are
 * started or stopped by matching their GuideID to a sid. Init must run first. It rebuilds the step
 * to resume from the saved state and the player's real progress through FixStep. The UnEnable flag
 * marks the forced guide as over.
 */
using System.Collections.Generic;
using Core;
using UnityEngine;

public class GuideTriggerControl
{
    static GuideTriggerControl instance;
    public static GuideTriggerControl Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GuideTriggerControl();
            }
            return instance;
        }
    }

    /// <summary>
    /// Compares against the active step only, not against saved progress.
    /// </summary>
    public bool IsEqual(GuideEnum key)
    {
        return handlerSid == (ushort)key;
    }

    /// <summary>
    /// Every trigger registers here whether or not its step is active; launching is filtered by sid
    /// and priority.
    /// </summary>
    List<GuideTrigger> triggerList = new List<GuideTrigger>(32);
    List<ushort> waitingList = new List<ushort>();
    ushort handlerSid = 0;
    /// <summary>
    /// Keeps the last priority passed to LaunchTriggles, so AddTrigger can launch a late trigger at
    /// that same priority.
    /// </summary>
    private GuidePriority currectPriporty = GuidePriority.LEVEL_0;

    #region 真实状态判断

    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    bool adp;
    /// <summary>
    /// When true, forced steps count as complete and forced CompleteGuide calls are ignored.
    /// </summary>
    public bool UnEnable
    {
        get
        {
            return adp;
        }

        set
        {
            adp = value;
        }
    }

    //1 开始新手引导
    public void Init()
    {
        // Clears the flag before FixStep runs. A result of 0 means no forced step remains,
        // including the saved value 260 that ShutDown writes.
        UnEnable = false;
        handlerSid = FixStep((ushort)Player.Instance.MainState.GetState((int)MainStateEnum.NEWGUIDE_FORCE));
        Debug.LogFormat("<新手引导>：当前新手引导 sid : {0}，真实检测引导 sid : {1}", Player.Instance.MainState.GetState((int)MainStateEnum.NEWGUIDE_FORCE), handlerSid);
        if (handlerSid == 0)
        {
            UnEnable = true;
        }
    }

    public void Testing()
    {
        if (UnEnable)
        {
            return;
        }
    }

    /// <summary>
    /// Writes 260 to the saved state. After that, IsCompleteForceGuide returns true, and a later
    /// Init gets 0 from FixStep.
    /// </summary>
    public void ShutDown()
    {
        UnEnable = true;
        //关闭全部触发器
        for (int i = 0; i < triggerList.Count; i++)
        {
            triggerList[i].ShutDownTrigger();
        }
        handlerSid = 0;

        Player.Instance.MainState.SetState((int)MainStateEnum.NEWGUIDE_FORCE, 260);
        new RqtSkipGuide(260).Exec();

    }

    public void CompleteGuide(GuideEnum tp,int nextIndex = 0)
    {
        CompleteGuide((ushort)tp,nextIndex);
    }
    /// <summary>
    /// Forced branch: only the active step can finish. Its census is sent, the sid is saved when
    /// data.save is set, and its triggers stop. Then GetNext(nextIndex) picks the following step,
    /// so nextIndex chooses between branches. When there is no next step, the guide is disabled. If
    /// a city award is pending and no window is open, a 3-second timer checks again for open
    /// windows before it requests the award.
    /// </summary>
    public void CompleteGuide(ushort sid, int nextIndex = 0)
    {
        GuideData data = BaseConfig<GuideData, GuideFactory>.GetConfig(sid);
        if (data.isForce)
        {
            if (UnEnable)
            {
                return;
            }
            if (handlerSid != sid)
            {
                Debug.LogErrorFormat("不能结束非当前执行的 强制引导");
                return;
            }
            else   //结束相关的触发器
            {
                SendCensus((GuideEnum)handlerSid);
                if (data.save)
                {
                    //保存下次执行的引导
                    Player.Instance.MainState.SetState((int)MainStateEnum.NEWGUIDE_FORCE, sid);
                    new RqtForceGuide(sid).Exec();        
                }
                ShutDownTriggles(handlerSid);
                //存储一个新的强制引导
                if (data.GetNext(nextIndex) != 0)
                {
                    handlerSid = data.GetNext(nextIndex);
                    Debug.LogFormat("<新手引导>完成当前引导 sid ：{0}，接到下一个引导 sid : {1}", sid, handlerSid);
                    LaunchTriggles(handlerSid);
                }
                else
                {
                    handlerSid = 0;
                    UnEnable = true;
                    if (Player.Instance.MainState.GetState((int)MainStateEnum.CITY_AWARD) < Player.Instance.City.GetFuncBuilding(BuildingType.ShiZhengTing).Level && UIManager.Instance.GetWindowCount() == 0)
                    {
                        TimerManager.AddTimer(3, delegate(float t) {
                            if (UIManager.Instance.GetWindowCount() == 0)
                            {
                                new RqtBuildAward().Exec();
                            }
                        }, true, false);  
                    }                     
                }
            }
        }
        else
        {
            // A completed free step returns early only while the forced guide is running. Once
            // UnEnable is set, the bit and request are sent again.
            if (!UnEnable)
            {
                if (IsCompleteGuide(sid))
                {
                    return;
                }
            }
            ShutDownTriggles(sid);
            if (handlerSid == sid)
            {
                handlerSid = 0;
            }
            int data1 = Player.Instance.MainState.GetState((int)MainStateEnum.NEWGUIDE_FREE);
            // Each free sid owns one bit, so sid 3 adds 8. The shift count for an int uses only
            // its low five bits.
            data1 = data1 | (1 << sid);
            Player.Instance.MainState.SetState((int)MainStateEnum.NEWGUIDE_FREE, data1);
            new RqtFreeGuid(sid).Exec();
            // Only the first queued copy of the sid is removed.
            for (int i = 0; i < waitingList.Count; i++)
            {
                if (waitingList[i] == sid)
                {
                    waitingList.RemoveAt(i);
                    break;
                }
            }
            // When nothing is active, the oldest queued free step takes over. Its triggers launch
            // at the default priority.
            if (handlerSid == 0 && waitingList.Count > 0)
            {
                handlerSid = waitingList[0];
                waitingList.RemoveAt(0);
                LaunchTriggles(handlerSid);
            }
        }
    }
    #endregion

    #region 控制方法

    /// <summary>
    /// A step arriving while another is active is appended to the queue, even when it is already
    /// queued.
    /// </summary>
    public void AddGuideSid(GuideEnum tp)
    {
        ushort sid = (ushort)tp;
        if (handlerSid == 0)
        {
            handlerSid = sid;
            LaunchTriggles(handlerSid);
        }
        else
        {
            waitingList.Add(sid);
        }
    }

    public void AddTrigger(GuideTrigger trigger)
    {
        triggerList.Add(trigger);
        LaunchTriggles(handlerSid,currectPriporty);
    }

    /// <summary>
    /// The trigger is stopped before it is dropped. Only the first matching entry is removed.
    /// </summary>
    public void RemoveTrigger(GuideTrigger trigger)
    {
        for (int i = 0; i < triggerList.Count; i++)
        {
            if (triggerList[i] == trigger)
            {
                trigger.ShutDownTrigger();
                triggerList.RemoveAt(i);
                break;
            }
        }
    }

    /// <summary>
    /// sid 0 returns before the stored priority changes. Triggers whose priority differs from the
    /// one given are left untouched.
    /// </summary>
    public void LaunchTriggles(ushort sid,GuidePriority priorty = GuidePriority.LEVEL_0)
    {
        if (sid == 0)
        {
            return;
        }
        currectPriporty = priorty;
        GuideTrigger trigger = null;
        //激活触发器
        for (int i = 0; i < triggerList.Count; i++)
        {
            trigger = triggerList[i];
            if ((ushort)trigger.GuideID == sid && trigger.Priority == priorty) //为当前步启动的触发器
            {
                trigger.LaunchTrigger();
            }
        }
    }

    /// <summary>
    /// Unlike launching, this ignores priority and stops every trigger of the step.
    /// </summary>
    void ShutDownTriggles(ushort sid)
    {
        for (int i = 0; i < triggerList.Count; i++)
        {
            if ((ushort)triggerList[i].GuideID == sid)
            {
                triggerList[i].ShutDownTrigger();
            }
        }
    }

    public void PauseTriggle()
    {
        for (int i = 0; i < triggerList.Count; i++)
        {
            triggerList[i].Pause();
        }
    }

    public void UnPauseTriggle()
    {
        for (int i = 0; i < triggerList.Count; i++)
        {
            triggerList[i].Unpause();
        }
    }

    //检测是否完成了该步 完成true/未完成 false
    public bool IsCompleteGuide(GuideEnum tp)
    {
        return IsCompleteGuide((ushort)tp);
    }

    /// <summary>
    /// For forced steps, any sid up to the saved value counts as done: a saved 12 makes sid 10
    /// complete. Free steps test their bit in NEWGUIDE_FREE.
    /// </summary>
    public bool IsCompleteGuide(ushort sid)
    {
        GuideData data = BaseConfig<GuideData, GuideFactory>.GetConfig(sid);

        if (data.isForce)
        {
            if (UnEnable)
            {
                return true;
            }
            int force = Player.Instance.MainState.GetState((int)MainStateEnum.NEWGUIDE_FORCE);
            if (force >= sid)
            {
                return true;
            }
            return false;

        }
        else
        {
            int data2 = Player.Instance.MainState.GetState((int)MainStateEnum.NEWGUIDE_FREE);
            if ((data2 & (1 << (int)sid)) != 0)
            {
                return true;
            }
            return false;
        }
    }

    public bool IsCompleteForceGuide()
    {
        if (UnEnable)
        {
            return true;
        }
        // Only the value that ShutDown writes counts here. Reaching the last step through
        // CompleteGuide sets UnEnable instead.
        int force = Player.Instance.MainState.GetState((int)MainStateEnum.NEWGUIDE_FORCE);
        if (force == 260)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Starting from the last saved step, this looks at its first next step and checks the player's
    /// actual game state. Steps already done in play are skipped by recursing from that next step.
    /// Recursion stops at the first branch that returns a value directly. A saved 0 starts from
    /// STEP_LAUNCH.
    /// </summary>
    ushort FixStep(ushort forceSid)  //得到最后执行强制引导步骤
    {
        if (forceSid == 260)
        {
            return 0;
        }
        if (forceSid == 0)
        {
            forceSid = (ushort)GuideEnum.STEP_LAUNCH;
        }
        GuideData config1 = BaseConfig<GuideData, GuideFactory>.GetConfig(forceSid);
        GuideEnum nextStep = (GuideEnum)config1.GetNext(0);
        switch (nextStep)
        {
            case GuideEnum.STEP_TERMINAL:
                return (ushort)nextStep;
            // When the building exists, the search moves past this step. Otherwise it returns the
            // saved step itself, not the next one.
            case GuideEnum.STEP_BUILD_WOOD:
                if (Player.Instance.City.GetMaxSourceBuildingLevel(SourceBuildingType.FaMuChang) > 0)
                {
                    return FixStep((ushort)nextStep);
                }
                return forceSid;
            case GuideEnum.STEP_UNLOCK_C:  //兵营
                if (Player.Instance.City.GetFuncBuilding(BuildingType.BuBingYing).Level > 0)
                {
                    return FixStep((ushort)nextStep);
                }
                return (ushort)nextStep;
            // A finished chapter battle 1 jumps the search to sid 210. Otherwise the recruit
            // record picks the resume point: no record gives STEP_RECRUIT_C, a finished record
            // gives STEP_COMPLET_RECRUIT, and anything else gives STEP_ACC_RECRUIT.
            case GuideEnum.STEP_RECRUIT_C:  //招募
                if (Player.Instance.ChapterBattleMgr.GetBattle(1).State == ChapterBattleData.OpenState.Finish)
                {                  
                   return FixStep(210);
                }
                RecruitInfo rec = Player.Instance.BattalionMgr.RecruitMgr.GetRecruitInfo(BuildingType.BuBingYing);
                if (rec == null)
                {
                    return (ushort)GuideEnum.STEP_RECRUIT_C;
                }
                if (rec.ISComplete())
                {
                    return (ushort)GuideEnum.STEP_COMPLET_RECRUIT;
                }
                return (ushort)GuideEnum.STEP_ACC_RECRUIT;             
            case GuideEnum.STEP_ACC_RECRUIT:
                if (Player.Instance.ChapterBattleMgr.GetBattle(1).State == ChapterBattleData.OpenState.Finish)
                {                  
                   return FixStep(210);
                }
                rec = Player.Instance.BattalionMgr.RecruitMgr.GetRecruitInfo(BuildingType.BuBingYing);
                if (rec == null)
                {
                    return (ushort)GuideEnum.STEP_RECRUIT_C;
                }
                if (rec.ISComplete())
                {
                    return (ushort)GuideEnum.STEP_COMPLET_RECRUIT;
                }
                return (ushort)GuideEnum.STEP_ACC_RECRUIT;           
            case GuideEnum.STEP_COMPLET_RECRUIT:
                if (Player.Instance.BattalionMgr.RecruitMgr.GetRecruitInfo(BuildingType.BuBingYing) == null)
                {
                    return FixStep((ushort)nextStep);
                }
                return (ushort)nextStep;  
            
            // All four chapter steps resume at STEP_ENTER_CHAPTER unless chapter battle 1 is
            // finished.
            case GuideEnum.STEP_ENTER_CHAPTER:
            case GuideEnum.STEP_TROOPS_SETTING_HERO:
            case GuideEnum.STEP_TROOPS_MAX_POWER:
            case GuideEnum.STEP_TROOPS_CHAPTER_BATTLE:
                
                if (Player.Instance.ChapterBattleMgr.GetBattle(1).State == ChapterBattleData.OpenState.Finish)
                {                  
                    return FixStep(210);
                }
                return (ushort)GuideEnum.STEP_ENTER_CHAPTER;     
            case GuideEnum.STEP_QUIT_BATTLE:
            case GuideEnum.STEP_AWARD_BATTLE:
                return FixStep((ushort)nextStep);        
            case GuideEnum.STEP_LEVELUP_BASE:
                if(Player.Instance.City.GetFuncBuilding(BuildingType.ShiZhengTing).Level > 1)
                {
                    return FixStep((ushort)nextStep);
                }
                return (ushort)nextStep;  
            case GuideEnum.STEP_LADY_GAME:
                if (Player.Instance.LadyMgr.GetLady(1).Intimacy > 0)
                {                  
                    return FixStep((ushort)nextStep);
                }
                return (ushort)nextStep;  
            // When clothes are already changed, the search goes on from STEP_QUITE_LADY instead of
            // the configured next step.
            case GuideEnum.STEP_LADY_CLOTHES:
                if (Player.Instance.LadyMgr.GetLady(1).ClothesIndex != 0)
                {                  
                    return FixStep((ushort)GuideEnum.STEP_QUITE_LADY);
                }
                return (ushort)nextStep;  
        }

        // A next step with no case here gives 0, which makes Init disable the guide.
        return 0;
    }


    /// <summary>
    /// Sent only from forced completion in CompleteGuide; steps without a case send nothing.
    /// </summary>
    void SendCensus(GuideEnum guide)
    {
        switch (guide)
        {
            case GuideEnum.STEP_BUILD_WOOD:
                Player.Instance.GuideCensusManager.SendCensus(6);
                break;
            case GuideEnum.STEP_UNLOCK_C:
                Player.Instance.GuideCensusManager.SendCensus(8);
                break;
            case GuideEnum.STEP_RECRUIT_C:
                Player.Instance.GuideCensusManager.SendCensus(10);
                break;
            case GuideEnum.STEP_ACC_RECRUIT:
                Player.Instance.GuideCensusManager.SendCensus(11);
                break;
            case GuideEnum.STEP_COMPLET_RECRUIT:
                Player.Instance.GuideCensusManager.SendCensus(12);
                break;
            case GuideEnum.STEP_TROOPS_SETTING_HERO:
                Player.Instance.GuideCensusManager.SendCensus(22);
                break;
            case GuideEnum.STEP_TROOPS_MAX_POWER:
                Player.Instance.GuideCensusManager.SendCensus(23);
                break;
            case GuideEnum.STEP_TROOPS_CHAPTER_BATTLE:
                Player.Instance.GuideCensusManager.SendCensus(25);
                break;            
            case GuideEnum.STEP_QUIT_BATTLE:
                Player.Instance.GuideCensusManager.SendCensus(27);
                break;            
            case GuideEnum.STEP_LEVELUP_BASE:
                Player.Instance.GuideCensusManager.SendCensus(30);
                break;      
            case GuideEnum.STEP_QUITE_LADY:
                Player.Instance.GuideCensusManager.SendCensus(42);
                break;      
            case GuideEnum.STEP_TERMINAL:
                Player.Instance.GuideCensusManager.SendCensus(44);
                break;
        }
    }

    #endregion

    /// <summary>
    /// Instance calls this on first access and then keeps that one object.
    /// </summary>
    public GuideTriggerControl()
    {
    }
}
