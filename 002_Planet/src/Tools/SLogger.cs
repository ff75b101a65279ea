using System;
using System.Collections.Generic;
using System.Linq;
using Planet.Model.View.GameConfiguration;
using UnityEngine;

namespace Planet.Tools
{
    /// <summary>
    /// The game's log. Messages of a component are written only while logging is Enabled and the
    /// component is among EnabledComponents (a choice kept in the player prefs); warnings of those
    /// components likewise. Errors, exceptions and forced lines are always written. Messages are
    /// passed as delegates where building them costs, so a silenced component builds nothing.
    /// </summary>
    public static class SLogger
    {
        private const string EnabledComponentsPrefsKey = "SLoggerEnabledComponents";

        private static List<LogToReportConfiguration> _logToReportConfigurations = new List<LogToReportConfiguration>();

        static SLogger()
        {
            Enabled = true;
            EnabledComponents = (LogComponents) PlayerPrefs.GetInt(EnabledComponentsPrefsKey, (int) LogComponents.None);
        }

        [Flags]
        public enum LogComponents
        {
            None = 0,
            Actions = 1 << 0,
            Ads = 1 << 1,
            Analytics = 1 << 2,
            Blocks = 1 << 3,
            Effects = 1 << 4,
            Errors = 1 << 5,
            Events = 1 << 6,
            FingerGestures = 1 << 7,
            Friendship = 1 << 8,
            GUI = 1 << 9,
            GameConfiguration = 1 << 10,
            IO = 1 << 11,
            Map = 1 << 12,
            Messages = 1 << 13,
            Mobs = 1 << 14,
            Network = 1 << 15,
            Options = 1 << 16,
            OwnedRooms = 1 << 17,
            Store = 1 << 18,
            Teleport = 1 << 19,
            Tools = 1 << 20,
            All = ~0
        }

        /// <summary>
        /// Identifies this device in report lines.
        /// </summary>
        public static string DevicePin { get; set; }

        public static bool Enabled { get; set; }

        public static LogComponents EnabledComponents { get; set; }

        public static void Log(Func<string> message)
        {
            if (Enabled)
            {
                Debug.Log(message());
            }
        }

        /// <summary>
        /// With isLogToConsole false the message is not written.
        /// </summary>
        public static void Log(LogComponents component, Func<string> message, bool isLogToConsole = true)
        {
            if (isLogToConsole && IsEnabled(component))
            {
                Debug.Log(Format(component, message(), false));
            }
        }

        public static void Log(LogComponents component, string message, bool isLogToConsole = true)
        {
            if (isLogToConsole && IsEnabled(component))
            {
                Debug.Log(Format(component, message, false));
            }
        }

        public static void LogError(string message, bool DisplayStackTrace = true)
        {
            Debug.LogError(DisplayStackTrace ? message + Environment.NewLine + Environment.StackTrace : message);
        }

        /// <summary>
        /// With logInRelease false the error is written only while logging is Enabled, which
        /// follows the debug build setting.
        /// </summary>
        public static void LogError(LogComponents component, string message, bool logInRelease = true)
        {
            if (logInRelease || Enabled)
            {
                Debug.LogError(Format(component, message, false));
            }
        }

        public static void LogError(LogComponents component, Func<string> message)
        {
            LogError(component, message());
        }

        public static void LogException(Exception exception, bool stackTrace = true)
        {
            if (stackTrace)
            {
                Debug.LogException(exception);
            }
            else
            {
                Debug.LogError(exception.GetType().Name + ": " + exception.Message);
            }
        }

        public static void LogException(LogComponents component, Exception exception, bool stackTrace = true)
        {
            Debug.LogError("[" + component + "] " + exception.GetType().Name + ": " + exception.Message +
                           (stackTrace ? Environment.NewLine + exception.StackTrace : string.Empty));
        }

        /// <summary>
        /// Writes the line whatever the settings.
        /// </summary>
        public static void LogForcibly(string message)
        {
            Debug.Log(message);
        }

        /// <summary>
        /// Writes a report line when the configuration asks for this component on this application
        /// version and, if it names filters, the message contains one of them.
        /// </summary>
        public static void LogToReport(LogComponents component, string message)
        {
            var configurations = _logToReportConfigurations;
            for (int i = 0; i < configurations.Count; i++)
            {
                var configuration = configurations[i];
                if (configuration.LogComponent != component || !IsCurrentVersion(configuration))
                {
                    continue;
                }
                var filters = configuration.Filter;
                if (filters != null && filters.Count > 0 && !filters.Any(message.Contains))
                {
                    continue;
                }
                Debug.Log(string.Format("[Report][{0}][{1}] {2}", DevicePin, component, message));
                return;
            }
        }

        public static void LogWarning(Func<string> message)
        {
            if (Enabled)
            {
                Debug.LogWarning(message());
            }
        }

        public static void LogWarning(LogComponents component, Func<string> message)
        {
            if (IsEnabled(component))
            {
                Debug.LogWarning(Format(component, message(), false));
            }
        }

        public static void SaveEnabledComponentsToPrefs()
        {
            PlayerPrefs.SetInt(EnabledComponentsPrefsKey, (int) EnabledComponents);
            PlayerPrefs.Save();
        }

        public static void SetLogToReportConfiguration(List<LogToReportConfiguration> configurations)
        {
            _logToReportConfigurations = configurations ?? new List<LogToReportConfiguration>();
        }

        private static string Format(LogComponents component, string message, bool stackTrace)
        {
            var line = "[" + component + "] " + message;
            return stackTrace ? line + Environment.NewLine + Environment.StackTrace : line;
        }

        private static bool IsCurrentVersion(LogToReportConfiguration configuration)
        {
            if (configuration.StringVersions == null || configuration.StringVersions.Count == 0)
            {
                return true;
            }
            Version current;
            return Version.TryParse(Application.version, out current) && configuration.Versions.Any(v => v.Equals(current));
        }

        private static bool IsEnabled(LogComponents component)
        {
            return Enabled && (EnabledComponents & component) != 0;
        }
    }
}
