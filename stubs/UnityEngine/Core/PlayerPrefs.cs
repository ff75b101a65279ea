// Stand-in for the Unity engine: PlayerPrefs, small named settings kept in a file in the persistent data folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";
        private static readonly object s_Lock = new object();
        private static Dictionary<string, object> s_Values;
        private static bool s_Dirty;

        private static string FilePath => Path.Combine(Application.persistentDataPath, FileName);

        private static Dictionary<string, object> Values
        {
            get
            {
                if (s_Values == null) {
                    s_Values = Read();
                    // Changed values are saved at the end of each frame here; Unity writes them
                    // only on Save or at quit.
                    EngineLoop.AddFramePoller(Flush);
                }
                return s_Values;
            }
        }

        public static void SetInt(string key, int value) => Set(key, value);

        public static void SetFloat(string key, float value) => Set(key, value);

        public static void SetString(string key, string value) => Set(key, value ?? string.Empty);

        public static int GetInt(string key) => GetInt(key, 0);

        public static int GetInt(string key, int defaultValue) => Get(key, defaultValue);

        public static float GetFloat(string key, float defaultValue) => Get(key, defaultValue);

        public static string GetString(string key) => GetString(key, string.Empty);

        public static string GetString(string key, string defaultValue) => Get(key, defaultValue);

        public static bool HasKey(string key)
        {
            lock (s_Lock)
                return Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            lock (s_Lock) {
                if (Values.Remove(key))
                    s_Dirty = true;
            }
        }

        // Writes the settings to their file (also done at the end of any frame that changed them).
        public static void Save()
        {
            lock (s_Lock) {
                var text = new StringBuilder();
                foreach (var pair in Values) {
                    string kind, value;
                    switch (pair.Value) {
                        case int i:
                            kind = "i";
                            value = i.ToString(CultureInfo.InvariantCulture);
                            break;
                        case float f:
                            kind = "f";
                            value = f.ToString("R", CultureInfo.InvariantCulture);
                            break;
                        default:
                            kind = "s";
                            value = Convert.ToBase64String(Encoding.UTF8.GetBytes((string) pair.Value));
                            break;
                    }
                    text.Append(kind).Append('\t')
                        .Append(Convert.ToBase64String(Encoding.UTF8.GetBytes(pair.Key))).Append('\t')
                        .Append(value).Append('\n');
                }
                var temp = FilePath + ".tmp";
                File.WriteAllText(temp, text.ToString());
                File.Move(temp, FilePath, true);
                s_Dirty = false;
            }
        }

        // Saves what is pending, then forgets the values so that they are read again from the (current) data path.
        internal static void Reload()
        {
            lock (s_Lock) {
                if (s_Values != null)
                    Flush();
                s_Values = null;
            }
        }

        internal static void Flush()
        {
            if (s_Dirty)
                Save();
        }

        private static void Set(string key, object value)
        {
            lock (s_Lock) {
                Values[key] = value;
                s_Dirty = true;
            }
        }

        // A value stored under another type reads as the default, as in the engine.
        private static T Get<T>(string key, T defaultValue)
        {
            lock (s_Lock)
                return Values.TryGetValue(key, out var value) && value is T typed ? typed : defaultValue;
        }

        private static Dictionary<string, object> Read()
        {
            var values = new Dictionary<string, object>();
            if (!File.Exists(FilePath))
                return values;
            foreach (var line in File.ReadAllLines(FilePath)) {
                var parts = line.Split('\t');
                if (parts.Length != 3)
                    continue;
                try {
                    var key = Encoding.UTF8.GetString(Convert.FromBase64String(parts[1]));
                    switch (parts[0]) {
                        case "i":
                            values[key] = int.Parse(parts[2], CultureInfo.InvariantCulture);
                            break;
                        case "f":
                            values[key] = float.Parse(parts[2], CultureInfo.InvariantCulture);
                            break;
                        case "s":
                            values[key] = Encoding.UTF8.GetString(Convert.FromBase64String(parts[2]));
                            break;
                    }
                }
                catch (FormatException) {
                    Debug.LogWarning("PlayerPrefs: skipping a damaged line");
                }
            }
            return values;
        }
    }
}
