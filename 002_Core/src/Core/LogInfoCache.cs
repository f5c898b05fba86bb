/*
 * Collects Unity log messages into a lazily created singleton cache, filing each entry in an
 * all-entries list plus a warning or error list and pushing it to an optional listener. AddLogInfo
 * takes the message, stack trace and LogType; GetLogInfo exposes the lists, and Clear, ClearAll
 * and Destory empty them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Core
{
    public class LogInfoCache
    {
        public enum LogLevel
        {
            normal,
            warning,
            error
        }
        /// <summary>
        /// Called once per stored entry, right after it is added, including each stack-trace line
        /// of a warning or error.
        /// </summary>
        public Action<Pair<LogLevel,string>> listener = null;
        private List<Pair<LogLevel,string>> allLog = new List<Pair<LogLevel,string>>(100);
        private List<Pair<LogLevel, string>> warningLog = new List<Pair<LogLevel, string>>(20);
        private List<Pair<LogLevel, string>> errorLog = new List<Pair<LogLevel, string>>(20);
        private static LogInfoCache instance = null;
        /// <summary>
        /// Created on first read; after Destory the next read builds a fresh, empty cache.
        /// </summary>
        public static LogInfoCache Instance
        {
            get
            {
                if (instance == null) {
                    instance = new LogInfoCache();
                }
                return instance;
            }
        }
        public void AddLogInfo(string condition,string stackTrace,LogType type)
        {
            Pair<LogLevel, string> pair = null;
            LogLevel level = LogLevel.normal;
            if (type == LogType.Log) {
                pair = new Pair<LogLevel, string> (level, string.Format ("[Log]:{0}", condition));
            } else {
                // Only LogType.Warning counts as a warning; every other non-Log type, such as
                // Error, Assert or Exception, is filed as an error.
                level = type == LogType.Warning ? LogLevel.warning : LogLevel.error;
                pair = new Pair<LogLevel, string> (level, string.Format ("<color=#FFFFFFFF>[Log]:</color>{0}", condition));
                if (level == LogLevel.warning)
                    warningLog.Add (pair);
                else
                    errorLog.Add (pair);
            }
            allLog.Add (pair);
            if (listener != null)
                listener.Invoke (pair);
            // Plain logs keep only their message; warnings and errors also store one entry per
            // stack-trace line, numbered from 1, with empty lines dropped, so a trace "A\nB\n"
            // adds "1:A" and "2:B".
            if (level != LogLevel.normal) {
                var ss = stackTrace.Split (new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < ss.Length; i++) {
                    pair = new Pair<LogLevel, string> (level, string.Format ("<color=#FFFFFFFF>{0}</color>:{1}", i + 1, ss [i]));
                    if (level == LogLevel.warning)
                        warningLog.Add (pair);
                    else
                        errorLog.Add (pair);
                    allLog.Add (pair);
                    if (listener != null)
                        listener.Invoke (pair);
                }
            }
        }
        /// <summary>
        /// Returns the stored list itself, so later logs and clears show through it; normal means
        /// all entries, not only plain logs.
        /// </summary>
        public List<Pair<LogLevel, string>> GetLogInfo(LogLevel level)
        {
            switch (level) {
                case LogLevel.normal:
                    return allLog;
                case LogLevel.warning:
                    return warningLog;
                default:
                    return errorLog;
            }
        }
        public void ClearAll()
        {
            Clear (LogLevel.normal);
            Clear (LogLevel.warning);
            Clear (LogLevel.error);
        }
        public void Clear(LogLevel level)
        {
            switch (level) {
                case LogLevel.normal:
                    allLog.Clear ();
                    allLog.Capacity = 100;
                    break;
                case LogLevel.warning:
                    warningLog.Clear ();
                    warningLog.Capacity = 20;
                    break;
                default:
                    errorLog.Clear ();
                    errorLog.Capacity = 20;
                    break;
            }
        }
        /// <summary>
        /// The listener stays on this discarded object and is not carried to a new instance.
        /// </summary>
        public void Destory()
        {
            ClearAll ();
            instance = null;
        }
    }
}
