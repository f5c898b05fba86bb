// Stand-in of the Unity engine written for this project: UnityEngine.Debug writes to the console,
// each line prefixed with its level, honours Debug.unityLogger.logEnabled and raises
// Application.logMessageReceived.
using System;

namespace UnityEngine
{
    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public interface ILogger
    {
        bool logEnabled { get; set; }
    }

    class Logger : ILogger
    {
        public bool logEnabled { get; set; } = true;
    }

    public static class Debug
    {
        static readonly object s_Lock = new object();

        public static ILogger unityLogger { get; } = new Logger();

        public static void Log(object message)
        {
            Write(LogType.Log, message, null);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Write(LogType.Log, string.Format(format, args), null);
        }

        public static void LogWarning(object message)
        {
            Write(LogType.Warning, message, null);
        }

        public static void LogWarningFormat(string format, params object[] args)
        {
            Write(LogType.Warning, string.Format(format, args), null);
        }

        public static void LogError(object message)
        {
            Write(LogType.Error, message, null);
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            Write(LogType.Error, string.Format(format, args), null);
        }

        public static void LogException(Exception exception)
        {
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace);
        }

        public static void Assert(bool condition)
        {
            if (!condition)
            {
                Write(LogType.Assert, "Assertion failed", Environment.StackTrace);
            }
        }

        static void Write(LogType type, object message, string stackTrace)
        {
            if (!unityLogger.logEnabled)
            {
                return;
            }
            string text = message == null ? "Null" : message.ToString();
            lock (s_Lock)
            {
                Console.WriteLine("[" + type + "] " + text);
                if (stackTrace != null)
                {
                    Console.WriteLine(stackTrace);
                }
            }
            // As in Unity, only messages of the main thread reach logMessageReceived.
            if (PlayerLoop.IsMainThread)
            {
                Application.RaiseLogMessage(text, stackTrace ?? "", type);
            }
        }
    }
}
