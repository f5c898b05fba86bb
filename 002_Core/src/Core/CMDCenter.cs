/*
 * Static command bus keyed by command name. Each receiver that registers gets one CmdAgent in
 * cmdRegisterDic, and that agent is placed in each command's listener list in cmdListenerDic, kept
 * in ascending priority order. DispatchCmd calls the listed agents synchronously in that order. A
 * dispatch raised while another is running waits in waitingQueue, and one raised while asleep goes
 * to asyncQueue with zero delay. Delayed commands are counted down by a TimerManager timer that
 * runs only while asyncQueue has items, and Reset swaps in empty containers.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace Core
{
    public sealed class CMDCenter
    {
        //防止泄漏的时间间隙
        const float CLEAR_INTERVAL = 30f;
        //一次全局事件的派发监听者字典
        static Dictionary<ICmdReceiver, CmdAgent> cmdRegisterDic = new Dictionary<ICmdReceiver, CmdAgent>();
        //每个消息类型对应的队列
        static Dictionary<string, List<CmdAgent>> cmdListenerDic = new Dictionary<string, List<CmdAgent>>();
        //指令缓存队列
        static List<CmdQueueItem> waitingQueue = new List<CmdQueueItem>(20);
        //异步指令队列
        static List<CmdQueueItem> asyncQueue = new List<CmdQueueItem>(20);
        //分发中的标志
        static bool isDispatch = false;
        //休眠标志
        static bool isSleep = false;
        /// <summary>
        /// Set by Sleep from Time.realtimeSinceStartup; 0 means no sleep is pending.
        /// </summary>
        static float sleepStamp = 0f;
        //异步指令计时器ID
        static int asyncTimerID = 0;
        //自动清理计时器ID
        static int clearTimerID = 0;

        //项类
        class CmdQueueItem
        {
            //指令
            public string cmd;
            //参数
            public object[] param;
            //延迟
            public double delay;
            //撤销标志
            public bool isRevoke;

            public CmdQueueItem(string cmd, double delay, object[] param)
            {
                this.cmd = cmd;
                this.delay = delay;
                this.param = param;
                this.isRevoke = false;
            }
        }

        /// <summary>
        /// 调度中心不支持实例化
        /// </summary>
        private CMDCenter()
        {
            throw new Exception("该类不能被实例化");
        }

        /// <summary>
        /// 发送一个指令
        /// </summary>
        /// <param name="cmd">指令</param>
        /// <param name="args">参数，可以通过args[index]的方式获取，指定的结构是接收者根据发送这来指定，而非指令</param>
        public static void DispatchCmd(string cmd, params object[] args)
        {
            // A command with no listener list is dropped here, before the sleep or waiting checks,
            // so it is neither queued nor deferred.
            if (!cmdListenerDic.ContainsKey(cmd))
            {
                //消息不处理也不用往下走了
                return;
            }
            // Sleep wins over an ongoing dispatch: while asleep nothing runs synchronously, and
            // the command waits in asyncQueue until the timer ticks after Awake.
            if (isSleep)
            {
                //如果处于忽眠状态，发送到异步队列来延迟为0执行
                DispatchAsynCmd(cmd, 0, args);
            }
            else if (isDispatch)
            {
                //如果处于派发中状态，进入缓存队列等待派发完成
                waitingQueue.Add(new CmdQueueItem(cmd, 0, args));
            }
            else
            {
                //如果以上都不满足，正常派发
                isDispatch = !isDispatch;
                // Dispatch runs over a copy, so handlers may add or remove listeners without
                // breaking the loop; receivers added now are not called until the next dispatch.
                CmdAgent[] targets = cmdListenerDic[cmd].ToArray();
                CmdAgent target;
                CmdAgent.CmdHandler handler;
                for (int i = 0; i < targets.Length; i++)
                {
                    target = targets[i];
                    // An agent still in the copy but unregistered from this command by an earlier
                    // handler fails this check and is skipped.
                    if (target.IsContains(cmd))
                    {
                        try
                        {
                            handler = target.GetCmdHandler(cmd);
                            if (handler.callback != null)
                            {
                                handler.callback(args);
                            }
                            else
                            {
                                target.Reciever.HandlerCmd(cmd, args);
                            }

                            // The once-flag is honoured only after the handler returns; if the
                            // handler throws, the catch logs it, the registration stays, and the
                            // loop moves on to the next agent.
                            if (handler.onlyOnce)
                            {
                                RemoveCmd(target.Reciever, cmd);
                            }
                        }
                        catch (Exception e)
                        {
                            Debug.LogException(e);
                        }
                    }
                }
                isDispatch = !isDispatch;

                //本轮派发结束后，如果缓存队列中有任务则继续执行
                if (waitingQueue.Count > 0)
                {
                    // Only the oldest waiting item is taken; the recursive DispatchCmd takes the
                    // next one when it finishes, so the queue drains first-in first-out.
                    CmdQueueItem item = waitingQueue[0];
                    waitingQueue.RemoveAt(0);
                    DispatchCmd(item.cmd, item.param);
                }
            }
        }

        /// <summary>
        /// 发送异步指令
        /// </summary>
        /// <param name="cmd">指令</param>
        /// <param name="asynDelay">延迟时间</param>
        /// <param name="args">参数，可以通过args[index]的方式获取，指定的结构是接收者根据发送这来指定，而非指令</param>
        public static void DispatchAsynCmd(string cmd, double asynDelay = 0, params object[] args)
        {
            // An empty queue means the timer may be stopped, so it is restarted before the item is
            // added; LaunchAsyn ignores the call when a timer already runs.
            if (asyncQueue.Count == 0)
            {
                LaunchAsyn();
            }
            asyncQueue.Add(new CmdQueueItem(cmd, asynDelay, args));
        }

        /// <summary>
        /// 撤销异步指令
        /// </summary>
        /// <param name="cmd">指令</param>
        public static void RevokeAsynCmd(string cmd)
        {
            // Every pending entry with this name is marked, not removed; marked items leave the
            // queue when due without being dispatched.
            for (int i = 0; i < asyncQueue.Count; i++)
            {
                if (asyncQueue[i].cmd == cmd)
                {
                    asyncQueue[i].isRevoke = true;
                }
            }
        }

        /// <summary>
        /// A first registration adds the agent to the command's listener list at its priority
        /// position. Registering the same command again only replaces callback and once-flag
        /// through CmdAgent.AddCmd, keeps the old priority and leaves the list unchanged.
        /// </summary>
        public static void AddCmd(ICmdReceiver reciever, string cmd, CallBack cb = null, bool onlyOnce = false, CmdPriority prority = CmdPriority.Level_5)
        {
            //容器管理
            CmdAgent cmdAgent;
            if (!cmdRegisterDic.TryGetValue(reciever, out cmdAgent))
            {
                cmdAgent = new CmdAgent(reciever);
                cmdRegisterDic.Add(reciever, cmdAgent);
                //add
                cmdAgent.AddCmd(cmd, cb, onlyOnce, prority);
            }
            else
            {
                //add
                if (!cmdAgent.AddCmd(cmd, cb, onlyOnce, prority))
                {
                    //非初次注册，不再做其余处理
                    return;
                }
            }
            //广播表管理
            List<CmdAgent> cmdTargetList;
            if (!cmdListenerDic.TryGetValue(cmd, out cmdTargetList))
            {
                cmdTargetList = new List<CmdAgent>() { };
                cmdListenerDic.Add(cmd, cmdTargetList);
            }
            if (cmdTargetList.Count > 0)
            {
                // Inserts before the first agent with a greater priority value, so equal values
                // keep registration order. With priorities 3,5,5: adding 4 stops at index 1,
                // giving 3,4,5,5, while adding 5 passes every entry and is appended at the last
                // index, giving 3,5,5,5.
                for (int i = cmdTargetList.Count, j = 0; j < i; j++)
                {
                    if (prority < cmdTargetList[j].GetPriority(cmd))
                    {
                        cmdTargetList.Insert(j, cmdAgent);
                        break;
                    }
                    //队列中最大值也没比接收者的高或等，则放置队尾
                    if (j == i - 1)
                    {
                        cmdTargetList.Add(cmdAgent);
                    }
                }
            }
            else
            {
                cmdTargetList.Add(cmdAgent);
            }

        }

        public static void ChangeCmdPriority(ICmdReceiver reciever, string cmd, CmdPriority prority)
        {
            CmdAgent cmdAgent;
            if (cmdRegisterDic.TryGetValue(reciever, out cmdAgent))
            {
                if (cmdAgent.IsContains(cmd))
                {
                    cmdAgent.ChangePriority(cmd, prority);
                    // List.Sort is not stable, so after a priority change, agents with equal
                    // priority may end up in a different order than they registered in.
                    cmdListenerDic[cmd].Sort((CmdAgent a, CmdAgent b) =>
                   {
                       return a.GetPriority(cmd) < b.GetPriority(cmd) ? -1 : 1;
                   });
                }
            }
        }

        public static CmdPriority GetPriority(ICmdReceiver reciever, string cmd)
        {
            CmdAgent cmdAgent;
            if (cmdRegisterDic.TryGetValue(reciever, out cmdAgent))
            {
                if (cmdAgent.IsContains(cmd))
                {
                    return cmdAgent.GetPriority(cmd);
                }
            }
            return CmdPriority.Level_null;
        }

        public static void RemoveCmd(ICmdReceiver reciever, string cmd)
        {
            CmdAgent cmdHelper;
            if (cmdRegisterDic.TryGetValue(reciever, out cmdHelper))
            {
                if (cmdHelper.RemoveCmd(cmd))
                {
                    List<CmdAgent> cmdTargetList = cmdListenerDic[cmd];
                    // The emptied list itself stays in cmdListenerDic, so dispatches of this
                    // command still pass the first check until the auto-clear timer removes it.
                    cmdTargetList.Remove(cmdHelper);
                    if (cmdHelper.IsEmpty())
                    {
                        cmdRegisterDic.Remove(reciever);
                    }
                }
            }
        }

        public static void RemoveCmd(ICmdReceiver reciever)
        {
            CmdAgent cmdHelper;
            if (cmdRegisterDic.TryGetValue(reciever, out cmdHelper))
            {
                string[] cmds = cmdHelper.GetAllCmd();
                for (int i = 0; i < cmds.Length; i++)
                {
                    cmdListenerDic[cmds[i]].Remove(cmdHelper);
                    cmdHelper.RemoveCmd(cmds[i]);
                }
                cmdRegisterDic.Remove(reciever);
            }
        }

        public static void RemoveAllCmd(string cmd)
        {
            if (cmdListenerDic.ContainsKey(cmd))
            {
                cmdListenerDic.Remove(cmd);
            }

            // Keys are copied first because entries are removed from the dictionary inside the
            // loop; agents whose last command was this one are dropped.
            ICmdReceiver[] recievers = new ICmdReceiver[cmdRegisterDic.Keys.Count];
            cmdRegisterDic.Keys.CopyTo(recievers, 0);

            CmdAgent cmdAgent;
            for (int i = recievers.Length - 1; i >= 0; i--)
            {
                cmdAgent = cmdRegisterDic[recievers[i]];
                if (cmdAgent.RemoveCmd(cmd) && cmdAgent.IsEmpty())
                {
                    cmdRegisterDic.Remove(recievers[i]);
                }
            }
        }

        /// <summary>
        /// While asleep this returns at once, so pending delays freeze. The first tick after Awake
        /// charges the real time slept: with Sleep at 10.0 s and this tick at 12.5 s, every delay
        /// drops by 2.5 and the stamp is reset.
        /// </summary>
        static void OnTimerExc(float interval)
        {
            if (isSleep)
            {
                return;
            }
            float timer;
            if (sleepStamp > 0)
            {
                timer = Time.realtimeSinceStartup - sleepStamp;
                sleepStamp = 0;
            }
            else
            {
                timer = interval;
            }
            //这里存在一种情况，当sleep醒来的时候timer不准确了，需要加上sleep的时间
            List<CmdQueueItem> removeItems = new List<CmdQueueItem>();
            // Due items are collected first and dispatched in a second pass, so dispatches that
            // add async commands do not shift this loop; items added then are not counted down
            // until the next tick.
            for (int i = 0; i < asyncQueue.Count; i++)
            {
                asyncQueue[i].delay -= timer;
                if (asyncQueue[i].delay <= 0)
                {
                    //延迟即将过期
                    removeItems.Add(asyncQueue[i]);
                }
            }
            for (int i = 0; i < removeItems.Count; i++)
            {
                asyncQueue.Remove(removeItems[i]);
                if (!removeItems[i].isRevoke)
                    DispatchCmd(removeItems[i].cmd, removeItems[i].param);
            }
            // The timer stops once nothing is pending; the next DispatchAsynCmd starts a new one.
            if (asyncQueue.Count < 1)
            {
                //这里保证最大队列和最小队列要取同步操作，防止异步插队问题这个机率很小，但是为了保险起见
                EndAsyn();
            }
        }

        /// <summary>
        /// 开启异步指令计时器
        /// </summary>
        static void LaunchAsyn()
        {
            if (asyncTimerID != 0)
                return;
            // When launched while asleep, for example by DispatchCmd deferring a command, the
            // stamp is kept, so the first tick after Awake covers the whole sleep.
            if (!isSleep)
            {
                sleepStamp = 0;
            }
            asyncTimerID = TimerManager.AddTimer(0, OnTimerExc, false, false);
        }

        /// <summary>
        /// 关闭异步指令计时器
        /// </summary>
        static void EndAsyn()
        {
            if (asyncTimerID == 0)
                return;
            TimerManager.Remove(asyncTimerID);
            asyncTimerID = 0;
        }

        /// <summary>
        /// 开启监听者泄漏检测
        /// </summary>
        public static void LaunchAutoClear()
        {
            if (clearTimerID != 0)
            {
                TimerManager.Remove(clearTimerID);
            }
            clearTimerID = TimerManager.AddTimer(CLEAR_INTERVAL, (float interval) =>
            {
                // Every CLEAR_INTERVAL this drops command keys whose listener list is empty; the
                // keys are copied because the dictionary is changed inside the loop.
                string[] temps = new string[cmdListenerDic.Keys.Count];
                cmdListenerDic.Keys.CopyTo(temps, 0);
                for (int i = 0; i < temps.Length; i++)
                {
                    if (cmdListenerDic[temps[i]].Count == 0)
                    {
                        cmdListenerDic.Remove(temps[i]);
                    }
                }
            }, false, false);
        }

        /// <summary>
        /// 在切换游戏场景时需要把全局所有容器清空
        /// </summary>
        public static void Reset()
        {
            // Only the async timer is stopped here; the clear timer is replaced by LaunchAutoClear
            // below. The containers are new instances, not cleared ones.
            if (asyncTimerID != 0)
            {
                TimerManager.Remove(asyncTimerID);
            }
            asyncTimerID = 0;

            cmdRegisterDic = new Dictionary<ICmdReceiver, CmdAgent>();
            cmdListenerDic = new Dictionary<string, List<CmdAgent>>();
            waitingQueue = new List<CmdQueueItem>(20);
            asyncQueue = new List<CmdQueueItem>(20);
            isDispatch = false;
            isSleep = false;
            sleepStamp = 0;

            LaunchAutoClear();
        }

        /// <summary>
        /// 事件调度系统暂停派发
        /// </summary>
        public static void Sleep()
        {
            if (isSleep)
            {
                return;
            }
            // Repeated Sleep calls return above and keep the first stamp, so the whole span since
            // the first call is charged after waking.
            sleepStamp = Time.realtimeSinceStartup;
            isSleep = true;
        }

        /// <summary>
        /// 重新接收调度系统派发
        /// </summary>
        public static void Awake()
        {
            if (!isSleep)
            {
                return;
            }
            // Waking only clears the flag. The stamp is consumed by the next timer tick, or
            // dropped when no timer runs and a later async command starts one.
            isSleep = false;
        }
    }
}
