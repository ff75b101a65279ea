// Stand-in for the Unity engine: Debug, writing log lines to the console and handing them to
// Application.logMessageReceived(Threaded).
using System;

namespace UnityEngine
{
    public enum LogType
    {
        Error,
        Warning,
        Log,
        Exception
    }

    public static class Debug
    {
        private static readonly object s_Lock = new object();

        // A player as shipped is a release build; PLANET_DEBUG_BUILD=1 makes this a development build.
        public static bool isDebugBuild => Environment.GetEnvironmentVariable("PLANET_DEBUG_BUILD") == "1";

        public static void Log(object message) => Write(LogType.Log, message);

        public static void LogWarning(object message) => Write(LogType.Warning, message);

        public static void LogError(object message) => Write(LogType.Error, message);

        public static void LogException(Exception exception) => LogException(exception, null);

        public static void LogException(Exception exception, Object context)
        {
            var condition = exception.GetType().Name + ": " + exception.Message;
            Emit(LogType.Exception, condition, exception.StackTrace ?? string.Empty);
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
            // Nothing is drawn here.
        }

        private static void Write(LogType type, object message)
        {
            var text = message == null ? "Null" : message.ToString();
            var stackTrace = type == LogType.Log ? string.Empty : Environment.StackTrace;
            Emit(type, text, stackTrace);
        }

        private static void Emit(LogType type, string condition, string stackTrace)
        {
            // The engine's log is no interruption point: a thread interrupted while it waits for the
            // console keeps its interrupt for its own next wait (the network reader is stopped that way).
            var interrupted = false;
            while (true) {
                try {
                    lock (s_Lock) {
                        var writer = type == LogType.Log ? Console.Out : Console.Error;
                        writer.WriteLine(type == LogType.Log ? condition : type + ": " + condition);
                        if (type == LogType.Exception && stackTrace.Length > 0)
                            writer.WriteLine(stackTrace);
                    }
                    break;
                } catch (System.Threading.ThreadInterruptedException) {
                    interrupted = true;
                }
            }
            if (interrupted)
                System.Threading.Thread.CurrentThread.Interrupt();
            Application.RaiseLogMessage(condition, stackTrace, type);
        }
    }
}
