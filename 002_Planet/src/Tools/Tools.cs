using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Planet.Enums;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using Planet.View.UIRootInheritor;
using UnityEngine;
using UnityEngine.Networking;

namespace Planet.Tools
{
    /// <summary>
    /// Small helpers shared across the game: UI measures, locale, random picks, angles, hashing,
    /// file times and name checks.
    /// </summary>
    public static class Tools
    {
        /// <summary>
        /// Gap between neighbouring widgets, in NGUI pixels.
        /// </summary>
        public const int SmallMargin = 10;

        /// <summary>
        /// Gap between a window's frame and its content, in NGUI pixels.
        /// </summary>
        public const int BigMargin = 20;

        private static readonly System.Random Random = new System.Random();

        /// <summary>
        /// Each language's name in its own language, as the language menu lists it.
        /// </summary>
        private static readonly Dictionary<SystemLanguage, string> NativeLanguageNames = new Dictionary<SystemLanguage, string>
        {
            { SystemLanguage.English, "English" },
            { SystemLanguage.Russian, "Русский" },
            { SystemLanguage.German, "Deutsch" },
            { SystemLanguage.Spanish, "Español" },
            { SystemLanguage.Swedish, "Svenska" },
            { SystemLanguage.Japanese, "日本語" },
            { SystemLanguage.Korean, "한국어" },
            { SystemLanguage.Chinese, "中文" }
        };
        private static IUIRootInheritor _uiRoot;

        /// <summary>
        /// Seconds since the application started.
        /// </summary>
        public static double CurrentTimeInSeconds => Time.realtimeSinceStartup;

        /// <summary>
        /// The two-letter code of the device language the game runs in, for example "en"; it picks
        /// the regional server and the spawn zone.
        /// </summary>
        public static string LocalePrefix => LanguageWrapper.GetApplicationSystemLanguage().ToCountryCode().First;

        /// <summary>
        /// NGUI pixels per screen pixel.
        /// </summary>
        public static float NGUIScreenRatio => Screen.height > 0 ? NGUIScreenResolution.Z / (float) Screen.height : 1f;

        /// <summary>
        /// The screen size in NGUI pixels: X is the width, Z the height. The UI is laid out pixel
        /// for pixel.
        /// </summary>
        public static Vector2i NGUIScreenResolution => new Vector2i(Screen.width, Screen.height);

        /// <summary>
        /// The scene's UI root, found once by its object name.
        /// </summary>
        public static IUIRootInheritor UIRoot
        {
            get
            {
                if (_uiRoot == null)
                {
                    var root = GameObject.Find(Constants.Inject.UiRoot);
                    _uiRoot = root != null ? root.GetComponent<UIRootInheritor>() : null;
                }
                return _uiRoot;
            }
        }

        /// <summary>
        /// Normalises the angle to (-180, 180] and clamps it to ±limit.
        /// </summary>
        public static float ClampAngle(float angle, float limit)
        {
            angle = Mathf.DeltaAngle(0f, angle);
            return Mathf.Clamp(angle, -limit, limit);
        }

        public static TEnum EnumTryParse<TEnum>(this string value, TEnum defaultValue) where TEnum : struct
        {
            TEnum result;
            return !string.IsNullOrEmpty(value) && Enum.TryParse(value, true, out result) ? result : defaultValue;
        }

        /// <summary>
        /// Lowercase hex MD5 of the UTF-8 text.
        /// </summary>
        public static string GenerateMD5(this string text)
        {
            using (var md5 = MD5.Create())
            {
                var hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty));
                var builder = new StringBuilder(hash.Length * 2);
                foreach (var b in hash)
                {
                    builder.Append(b.ToString("x2"));
                }
                return builder.ToString();
            }
        }

        /// <summary>
        /// The source revision the build was made from, as recorded in the assembly's
        /// informational version after its '+'; empty when the build did not record one.
        /// </summary>
        public static string GetCommitHash()
        {
            var attribute = typeof(Tools).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>();
            if (attribute == null)
            {
                return string.Empty;
            }
            int index = attribute.InformationalVersion.IndexOf('+');
            return index < 0 ? string.Empty : attribute.InformationalVersion.Substring(index + 1);
        }

        /// <summary>
        /// The country part of the locale that has the given language code, for example "en"
        /// gives "GB"; an unknown code gives the code of SystemLanguage.Unknown.
        /// </summary>
        public static string GetCountryPrefix(this string language)
        {
            foreach (SystemLanguage systemLanguage in Enum.GetValues(typeof(SystemLanguage)))
            {
                var code = systemLanguage.ToCountryCode();
                if (string.Equals(code.First, language, StringComparison.OrdinalIgnoreCase))
                {
                    return code.Second;
                }
            }
            return SystemLanguage.Unknown.ToCountryCode().Second;
        }

        /// <summary>
        /// Picks an index with a chance proportional to its weight; weights need not add up to any
        /// particular total.
        /// </summary>
        public static int GetIndexByWeight(float[] weights)
        {
            float total = weights.Sum();
            float roll = (float) Random.NextDouble() * total;
            for (int i = 0; i < weights.Length; i++)
            {
                roll -= weights[i];
                if (roll < 0f)
                {
                    return i;
                }
            }
            return weights.Length - 1;
        }

        /// <summary>
        /// The time the file was last written, in UTC; DateTime.MinValue when it does not exist.
        /// </summary>
        public static DateTime GetLastWriteTime(FileInfo file)
        {
            file.Refresh();
            return file.Exists ? file.LastWriteTimeUtc : DateTime.MinValue;
        }

        public static T GetRandomItem<T>(this IList<T> items)
        {
            return items[Random.Next(items.Count)];
        }

        /// <summary>
        /// A folder that keeps files of the game apart from a single save, such as the device id.
        /// </summary>
        public static string GetSharedDirectory()
        {
            return Application.persistentDataPath;
        }

        /// <summary>
        /// A request fetching the image at the address as a texture; it is not sent yet.
        /// </summary>
        public static UnityWebRequest DownloadImage(string uri)
        {
            return UnityWebRequestTexture.GetTexture(uri);
        }

        /// <summary>
        /// A GET request for the address, not sent yet; null when the address is not an absolute
        /// URI.
        /// </summary>
        public static UnityWebRequest OpenURL(string uri)
        {
            Uri parsed;
            return Uri.TryCreate(uri, UriKind.Absolute, out parsed) ? UnityWebRequest.Get(uri) : null;
        }

        /// <summary>
        /// A world name may be used as a folder name: not blank and free of path characters.
        /// </summary>
        public static bool IsAllowedName(string name)
        {
            return !string.IsNullOrWhiteSpace(name) &&
                   name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0 &&
                   name.IndexOfAny(new[] {'/', '\\', ':', '*', '?', '"', '<', '>', '|'}) < 0 &&
                   name.Trim('.').Length > 0;
        }

        public static bool IsASCIIString(string text)
        {
            return text != null && text.All(c => c < 128);
        }

        /// <summary>
        /// Lists the public properties of the object, one per line, and those of their values
        /// down to a few levels.
        /// </summary>
        public static string PrintProperties(object obj, int indent)
        {
            var builder = new StringBuilder();
            AppendProperties(builder, obj, indent);
            return builder.ToString();
        }

        /// <summary>
        /// The vector turned counterclockwise by the angle in degrees.
        /// </summary>
        public static Vector2 Rotate(this Vector2 vector, float degrees)
        {
            float radians = degrees * Mathf.Deg2Rad;
            float sin = Mathf.Sin(radians);
            float cos = Mathf.Cos(radians);
            return new Vector2(vector.x * cos - vector.y * sin, vector.x * sin + vector.y * cos);
        }

        /// <summary>
        /// Sets the collider's width and height and keeps its depth.
        /// </summary>
        public static void SetSize(this BoxCollider collider, float width, float height)
        {
            collider.size = new Vector3(width, height, collider.size.z);
        }

        public static void SetSize(this BoxCollider collider, Vector2 size)
        {
            collider.SetSize(size.x, size.y);
        }

        /// <summary>
        /// The language's name in its own language; languages without one give their English name.
        /// </summary>
        public static string ToLocalizedString(this SystemLanguage language)
        {
            string name;
            return NativeLanguageNames.TryGetValue(language, out name) ? name : language.ToString();
        }

        /// <summary>
        /// The position inside its chunk of a world position.
        /// </summary>
        public static Vector3 ToLocalPosition(this Vector3 worldPosition)
        {
            return Model.Map.Chunk.ToLocalPosition(worldPosition);
        }

        /// <summary>
        /// Wraps the value into [0, length), also for negative values: -1 with length 24000 gives
        /// 23999.
        /// </summary>
        public static long RepeatIndex(long value, long length)
        {
            long result = value % length;
            return result < 0 ? result + length : result;
        }

        public static void SetLastWriteTimeUtc(string path, DateTime time)
        {
            File.SetLastWriteTimeUtc(path, time.Kind == DateTimeKind.Local ? time.ToUniversalTime() : time);
        }

        /// <summary>
        /// True for a dotted address of four numbers from 0 to 255, such as 127.0.0.1.
        /// </summary>
        public static bool ValidateIPv4(string address)
        {
            if (string.IsNullOrEmpty(address) || address.Split('.').Length != 4)
            {
                return false;
            }
            IPAddress parsed;
            return IPAddress.TryParse(address, out parsed) && parsed.AddressFamily == AddressFamily.InterNetwork;
        }

        private static void AppendProperties(StringBuilder builder, object obj, int indent)
        {
            const int maxDepth = 3;
            var padding = new string(' ', indent * 2);
            if (obj == null)
            {
                builder.Append(padding).AppendLine("null");
                return;
            }
            var type = obj.GetType();
            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.GetIndexParameters().Length > 0)
                {
                    continue;
                }
                object value;
                try
                {
                    value = property.GetValue(obj, null);
                }
                catch (Exception e)
                {
                    value = e.GetType().Name;
                }
                builder.Append(padding).Append(property.Name).Append(": ");
                if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum || indent >= maxDepth)
                {
                    builder.AppendLine(value == null ? "null" : value.ToString());
                }
                else
                {
                    builder.AppendLine();
                    AppendProperties(builder, value, indent + 1);
                }
            }
        }
    }
}
