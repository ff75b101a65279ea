// Stand-in for the Unity engine: Application, facts about the running program, its data folder, logging hooks
// and quitting.
using System;
using System.IO;
using System.Globalization;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public static class Application
    {
        private static string s_PersistentDataPath;

        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public delegate void LowMemoryCallback();

        public static event LogCallback logMessageReceivedThreaded;

        public static event LowMemoryCallback lowMemory;

        // The folder for the game's saved data: $PLANET_DATA_PATH, or "Planet" in the user's local application data.
        public static string persistentDataPath
        {
            get
            {
                if (s_PersistentDataPath == null) {
                    var path = Environment.GetEnvironmentVariable("PLANET_DATA_PATH");
                    if (string.IsNullOrEmpty(path))
                        path = Path.Combine(
                            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData,
                                Environment.SpecialFolderOption.Create), "Planet");
                    Directory.CreateDirectory(path);
                    s_PersistentDataPath = path;
                }
                return s_PersistentDataPath;
            }
        }

        public static RuntimePlatform platform
        {
            get
            {
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                    return RuntimePlatform.WindowsPlayer;
                if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
                    return RuntimePlatform.OSXPlayer;
                return RuntimePlatform.LinuxPlayer;
            }
        }

        // The running program's version (its entry assembly's).
        public static string version =>
            System.Reflection.Assembly.GetEntryAssembly()?.GetName().Version?.ToString(3) ?? "0.0.0";

        /// <summary>
        /// Always false here; Unity gives true when running inside the editor.
        /// </summary>
        public static bool isEditor => false;

        public static bool isMobilePlatform => false;

        public static string identifier => "com.planet.game";

        public static int targetFrameRate { get; set; } = -1;

        public static SystemLanguage systemLanguage
        {
            get
            {
                var culture = CultureInfo.CurrentUICulture;
                if (culture.Equals(CultureInfo.InvariantCulture))
                    return SystemLanguage.English;
                if (!culture.IsNeutralCulture)
                    culture = culture.Parent;
                return Enum.TryParse(culture.EnglishName.Split(' ')[0], true, out SystemLanguage language)
                    ? language
                    : SystemLanguage.Unknown;
            }
        }

        public static void Quit()
        {
            if (EngineLoop.QuitRequested)
                return;
            EngineLoop.QuitRequested = true;
            EngineLoop.Broadcast("OnApplicationQuit");
            PlayerPrefs.Flush();
        }

        public static void OpenURL(string url)
        {
            // Only logs the address; Unity opens it in the system's default browser.
            Debug.Log("Application.OpenURL: " + url);
        }

        // A new scene: the old scene's log and memory handlers go, and the data path is read again.
        internal static void Reset()
        {
            logMessageReceivedThreaded = null;
            lowMemory = null;
            s_PersistentDataPath = null;
        }

        internal static void RaiseLogMessage(string condition, string stackTrace, LogType type)
        {
            logMessageReceivedThreaded?.Invoke(condition, stackTrace, type);
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        WSAPlayerX86 = 18,
        WSAPlayerX64 = 19,
        WSAPlayerARM = 20,
        PS4 = 25,
        XboxOne = 27
    }

    public enum SystemLanguage
    {
        Afrikaans,
        Arabic,
        Basque,
        Belarusian,
        Bulgarian,
        Catalan,
        Chinese,
        Czech,
        Danish,
        Dutch,
        English,
        Estonian,
        Faroese,
        Finnish,
        French,
        German,
        Greek,
        Hebrew,
        Hungarian,
        Icelandic,
        Indonesian,
        Italian,
        Japanese,
        Korean,
        Latvian,
        Lithuanian,
        Norwegian,
        Polish,
        Portuguese,
        Romanian,
        Russian,
        SerboCroatian,
        Slovak,
        Slovenian,
        Spanish,
        Swedish,
        Thai,
        Turkish,
        Ukrainian,
        Vietnamese,
        ChineseSimplified,
        ChineseTraditional,
        Unknown
    }
}
