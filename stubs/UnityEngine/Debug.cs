// Stand-in for Unity's Debug: writes to standard error and hands each message to the registered log callback.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Write(message, LogType.Log);
        }

        public static void LogWarning(object message)
        {
            Write(message, LogType.Warning);
        }

        public static void LogError(object message)
        {
            Write(message, LogType.Error);
        }

        static void Write(object message, LogType type)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.Error.WriteLine("[" + type + "] " + text);
            if (Application.LogHandler != null)
            {
                Application.LogHandler(text, string.Empty, type);
            }
        }
    }
}
