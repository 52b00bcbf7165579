// Stand-in for Unity's Debug: log lines are printed and raised through Application.logMessageReceived.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Write(Convert.ToString(message), string.Empty, LogType.Log);
        }

        public static void LogError(object message)
        {
            Write(Convert.ToString(message), string.Empty, LogType.Error);
        }

        public static void LogException(Exception exception)
        {
            Write(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? string.Empty, LogType.Exception);
        }

        /// <summary>
        /// Prints to standard output rather than Unity's Console window, then raises the log event.
        /// </summary>
        private static void Write(string condition, string stackTrace, LogType type)
        {
            Console.WriteLine(type == LogType.Log ? condition : type + ": " + condition + Environment.NewLine + stackTrace);
            Application.RaiseLog(condition, stackTrace, type);
        }
    }
}
