/*
 * Holds one receiver's registrations, mapping each command name to a CmdHandler with priority,
 * optional callback and once-flag. CMDCenter keeps one agent per receiver and puts that same agent
 * into each command's listener list, asking it for priority and handler while sorting and
 * dispatching.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
namespace Core
{
    public class CmdAgent
    {
        public class CmdHandler
        {
            public CmdPriority priority;
            public CallBack callback;
            public bool onlyOnce;

            public CmdHandler(CmdPriority priority, CallBack callback, bool onlyOnce)
            {
                this.priority = priority;
                this.callback = callback;
                this.onlyOnce = onlyOnce;
            }
        }

        public ICmdReceiver Reciever { get; private set; }

        Dictionary<string, CmdHandler> cmdDic = new Dictionary<string, CmdHandler>();

        public CmdAgent(ICmdReceiver reciever)
        {
            Reciever = reciever;
        }

        public void ChangePriority(string cmd, CmdPriority priority)
        {
            // These indexers throw for an unregistered command, so CMDCenter checks IsContains
            // first or asks only agents already listed for the command.
            cmdDic[cmd].priority = priority;
        }

        public CmdPriority GetPriority(string cmd)
        {
            return cmdDic[cmd].priority;
        }

        public CmdHandler GetCmdHandler(string cmd)
        {
            return cmdDic[cmd];
        }

        public string[] GetAllCmd()
        {
            string[] cmds = new string[cmdDic.Keys.Count];
            cmdDic.Keys.CopyTo(cmds, 0);
            return cmds;
        }

        /// <summary>
        /// Returns true only for a first registration; for a known command it overwrites callback
        /// and once-flag but keeps the old priority.
        /// </summary>
        public bool AddCmd(string cmd, CallBack cb, bool onlyOnce, CmdPriority priority)
        {
            if (!cmdDic.ContainsKey(cmd))
            {
                cmdDic.Add(cmd, new CmdHandler(priority, cb, onlyOnce));
                return true;
            }
            cmdDic[cmd].callback = cb;
            cmdDic[cmd].onlyOnce = onlyOnce;
            return false;
        }

        public bool RemoveCmd(string cmd)
        {
            if (cmdDic.ContainsKey(cmd))
            {
                cmdDic.Remove(cmd);
                return true;
            }
            return false;
        }

        public bool IsEmpty()
        {
            return cmdDic.Count == 0;
        }

        public bool IsContains(string cmd)
        {
            return cmdDic.ContainsKey(cmd);
        }
    }
}
