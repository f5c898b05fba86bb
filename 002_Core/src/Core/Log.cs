/*
 * Mirrors every Unity log message into logs/log.txt under Application.persistentDataPath and
 * passes it on to LogInfoCache. Awake creates the folder, opens the file and subscribes to
 * Application.logMessageReceived; OnDestroy unsubscribes, flushes and closes the file, then
 * destroys the cache.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;

namespace Core
{
    /// <summary>
    /// 日志工具
    /// </summary>
    public sealed class Log : MonoBehaviour
    {
        /// <summary>
        /// 日志文件流
        /// </summary>
        private FileStream fs;

        /// <summary>
        /// 日志信息管理对象
        /// </summary>
        private LogInfoCache logmgr = null;

        private void Awake()
        {
            logmgr = LogInfoCache.Instance;
            var logPath = Application.persistentDataPath + "/logs/log.txt";

            var logDir = Path.GetDirectoryName(logPath);
            if (!Directory.Exists(Path.GetDirectoryName(logPath)))
            {
                Directory.CreateDirectory(logDir);
            }

            // FileMode.Create truncates an existing file, so each run starts a fresh log.
            fs = new FileStream(logPath, FileMode.Create, FileAccess.ReadWrite);
            if (fs != null)
            {
                Application.logMessageReceived += OnMessageReceived;
                if (Application.isEditor)
                {
                    UnityEngine.Debug.Log("LogMonitor log to file:" + logPath);
                }
            }
            else
            {
                UnityEngine.Debug.LogError("Unable to open file:" + logPath);
            }
        }

        private void OnMessageReceived(string condition, string stackTrace, LogType type)
        {
            var content = new StringBuilder();
            // Each entry starts with the local time in hours, minutes, seconds and milliseconds
            // and the LogType name, followed by the message.
            content.AppendLine(string.Format("[{0} :{1}] : {2}", DateTime.Now.ToString("HH:mm:ss.fff"), type.ToString(), condition));
            // Plain Log entries leave out the stack trace; warnings, errors, asserts and
            // exceptions keep it.
            if (type != LogType.Log)
            {
                content.AppendLine(stackTrace);
            }

            var bytes = Encoding.UTF8.GetBytes(content.ToString());
            fs.Write(bytes, 0, bytes.Length);
            // Flushing after each message keeps the file current even if OnDestroy never runs.
            fs.Flush();

            logmgr.AddLogInfo(condition, stackTrace, type);
        }

        private void OnDestroy()
        {
            if (fs != null)
            {
                Application.logMessageReceived -= OnMessageReceived;

                fs.Flush();
                fs.Close();
                fs = null;
            }
            if (logmgr != null)
            {
                logmgr.Destory();
            }
        }
    }
}
