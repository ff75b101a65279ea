/*
 * Static extension helpers used across the game. They convert between delimited config strings
 * (with '-', ';' and '|' separators) and lists or dictionaries, and move and scale Unity objects
 * through their local transform. They also format text (splitting identifiers, capitalising words,
 * hex colour tags, joins), convert NBT float lists, and do axis-aligned bounding-box arithmetic on
 * Unity Bounds. The writers pair with the readers: ToHyphenSeparatedString and the dictionary
 * ToSemicolonSeparatedString produce formats that FromHyphenSeparatedStringToList and
 * FromSemicolonSeparatedStringToDictionary parse back. Each MonoBehaviour overload forwards to its
 * GameObject counterpart, and the only shared state is the read-only CountryCodes table and the
 * splitting regex.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using LibNbt.Tags;
using Planet.Model.Map.Block;
using Planet.Model.Network.Protobuf.Elements;
using protocol;
using UnityEngine;

namespace Planet.Tools.Extensions
{
    public static class Extensions
    {
        /// <summary>
        /// Maps each Unity system language to a pair of language code and region code. The Unknown
        /// entry ("zz", "ALL") is the fallback that ToCountryCode returns for any language not
        /// listed here.
        /// </summary>
        private static readonly Dictionary<SystemLanguage, Couple<string, string>> CountryCodes = new Dictionary<SystemLanguage, Couple<string, string>>
        {
            { SystemLanguage.Afrikaans, new Couple<string, string>("af", "ZA") },
            { SystemLanguage.Arabic, new Couple<string, string>("ar", "SA") },
            { SystemLanguage.Basque, new Couple<string, string>("eu", "ES") },
            { SystemLanguage.Belarusian, new Couple<string, string>("be", "BY") },
            { SystemLanguage.Bulgarian, new Couple<string, string>("bg", "BG") },
            { SystemLanguage.Catalan, new Couple<string, string>("ca", "ES") },
            { SystemLanguage.Chinese, new Couple<string, string>("zh", "CN") },
            { SystemLanguage.Czech, new Couple<string, string>("cs", "CZ") },
            { SystemLanguage.Danish, new Couple<string, string>("da", "DK") },
            { SystemLanguage.Dutch, new Couple<string, string>("nl", "NL") },
            { SystemLanguage.English, new Couple<string, string>("en", "US") },
            { SystemLanguage.Estonian, new Couple<string, string>("et", "EE") },
            { SystemLanguage.Faroese, new Couple<string, string>("fo", "FO") },
            { SystemLanguage.Finnish, new Couple<string, string>("fi", "FI") },
            { SystemLanguage.French, new Couple<string, string>("fr", "FR") },
            { SystemLanguage.German, new Couple<string, string>("de", "DE") },
            { SystemLanguage.Greek, new Couple<string, string>("el", "GR") },
            { SystemLanguage.Hebrew, new Couple<string, string>("he", "IL") },
            { SystemLanguage.Hungarian, new Couple<string, string>("hu", "HU") },
            { SystemLanguage.Icelandic, new Couple<string, string>("is", "IS") },
            { SystemLanguage.Indonesian, new Couple<string, string>("id", "ID") },
            { SystemLanguage.Italian, new Couple<string, string>("it", "IT") },
            { SystemLanguage.Japanese, new Couple<string, string>("ja", "JP") },
            { SystemLanguage.Korean, new Couple<string, string>("ko", "KR") },
            { SystemLanguage.Latvian, new Couple<string, string>("lv", "LV") },
            { SystemLanguage.Lithuanian, new Couple<string, string>("lt", "LT") },
            { SystemLanguage.Norwegian, new Couple<string, string>("no", "NO") },
            { SystemLanguage.Polish, new Couple<string, string>("pl", "PL") },
            { SystemLanguage.Portuguese, new Couple<string, string>("pt", "PT") },
            { SystemLanguage.Romanian, new Couple<string, string>("ro", "RO") },
            { SystemLanguage.Russian, new Couple<string, string>("ru", "RU") },
            { SystemLanguage.SerboCroatian, new Couple<string, string>("sr", "RS") },
            { SystemLanguage.Slovak, new Couple<string, string>("sk", "SK") },
            { SystemLanguage.Slovenian, new Couple<string, string>("sl", "SI") },
            { SystemLanguage.Spanish, new Couple<string, string>("es", "ES") },
            { SystemLanguage.Swedish, new Couple<string, string>("sv", "SE") },
            { SystemLanguage.Thai, new Couple<string, string>("th", "TH") },
            { SystemLanguage.Turkish, new Couple<string, string>("tr", "TR") },
            { SystemLanguage.Ukrainian, new Couple<string, string>("uk", "UA") },
            { SystemLanguage.Vietnamese, new Couple<string, string>("vi", "VN") },
            { SystemLanguage.Unknown, new Couple<string, string>("zz", "ALL") }
        };

        /// <summary>
        /// Matches zero-width positions in three cases: between an uppercase letter and an
        /// uppercase-plus-lowercase pair (the end of an acronym), between a non-uppercase character
        /// and an uppercase one, and between a letter and a non-letter.
        /// </summary>
        private static readonly Regex SplitByCapitalLetterRegex = new Regex("(?<=[A-Z])(?=[A-Z][a-z])|(?<=[^A-Z])(?=[A-Z])|(?<=[A-Za-z])(?=[^A-Za-z])", RegexOptions.IgnorePatternWhitespace);

        public static string Dump(this StackTrace st, int length = int.MaxValue)
        {
            // Shortens the project namespaces to two-letter prefixes so more frames fit when the
            // trace is truncated.
            var dump = st.ToString().Replace("Planet.Model", "PM").Replace("Planet.Service", "PS").Replace("Planet.Controller", "PC").Replace("Planet.View", "PV");
            // Cuts the result to at most length characters, so the default int.MaxValue keeps the
            // whole dump and a length of 100 on a 40-character dump also returns all 40.
            return dump.Substring(0, MathU.Min(length, dump.Length));
        }

        public static List<T> FromHyphenSeparatedStringToList<T>(this string str)
        {
            // Empty pieces are dropped, so "3--7-" yields [3, 7]; a piece that is not a number
            // makes Parse throw FormatException instead of being skipped.
            string[] strList = str.Split(new[]{"-"}, StringSplitOptions.RemoveEmptyEntries);
            // Only int and long are handled; the result of ConvertAll is a List<int> or
            // List<long>, which the as-cast returns unchanged when T matches that type.
            if (typeof(T) == typeof(int))
            {
                return strList.ToList().ConvertAll(int.Parse) as List<T>;
            }
            if (typeof(T) == typeof(long))
            {
                return strList.ToList().ConvertAll(long.Parse) as List<T>;
            }
            throw new Exception("Unsupported type");
        }

        /// <summary>
        ///     Converts a semicolon separated string into a dictionary (format: "key|value;key|value;key|value" ...)
        /// </summary>
        /// <param name="str">The string to be converted</param>
        /// <returns>A dictionary with the value associated to each key</returns>
        public static Dictionary<int, Couple<string, int>> FromSemicolonSeparatedStringToCoupleDictionary(this string str)
        {
            // Split the string
            var strList = str.Split(';');

            // Create a dictionary
            var dictionary = new Dictionary<int, Couple<string, int>>(strList.Length);

            // Parsing and adding to dictionary
            foreach (var str2 in strList)
            {
                // Entries that do not split into exactly two pieces are skipped without logging,
                // including the empty piece produced by a trailing semicolon.
                var keyValue = str2.Split('|');
                if (keyValue.Length == 2)
                {
                    var id = keyValue[0];
                    var couple = new Couple<string, int>();
                    int parsedId;
                    // The value part is handed to Couple.Parse, and the entry is added only when
                    // that returns true and the key parses as an int. A key that repeats makes
                    // Dictionary.Add throw.
                    if (couple.Parse(keyValue[1]) && int.TryParse(id, out parsedId))
                        dictionary.Add(parsedId, couple);
                    else
                        SLogger.LogError(SLogger.LogComponents.GameConfiguration, "Can't parse FromSemicolonSeparatedStringToCoupleDictionary", false);
                }
            }
            return dictionary;
        }

        /// <summary>
        ///     Converts a semicolon separated string into a dictionary (format: "key|value;key|value;key|value" ...)
        /// </summary>
        /// <param name="str">The string to be converted</param>
        /// <returns>A dictionary with the values associated to each key</returns>
        public static T FromSemicolonSeparatedStringToDictionary<T, TK, TV>(this string str) where T : IDictionary<TK, TV>, new()
        {
            // Null and empty input both produce an empty dictionary rather than an exception.
            if (string.IsNullOrEmpty(str))
            {
                return new T();
            }
            // Split the string
            var strList = str.Split(new []{';'}, StringSplitOptions.RemoveEmptyEntries);
            var dictionary = new T();
            foreach (var keyValueStr in strList)
            {
                var keyValue = keyValueStr.Split('|');
                // Empty entries were already removed by the split, so "5|10;;7|20" gives two
                // entries, {5: 10, 7: 20}, and only malformed ones reach this log.
                if (keyValue.Length != 2)
                    SLogger.LogError("Can't parse FromSemicolonSeparatedStringToDictionary", false);
                else if (typeof(TK) == typeof(int) && typeof(TV) == typeof(int))
                {
                    int tKey;
                    int tValue;
                    if (int.TryParse(keyValue[0], out tKey) && int.TryParse(keyValue[1], out tValue))
                    {
                        dictionary.Add((TK)(object)tKey, (TV)(object)tValue);
                    }
                    else
                        SLogger.LogError("Can't parse FromSemicolonSeparatedStringToDictionary", false);
                }
                else if (typeof(TK) == typeof(long) && typeof(TV) == typeof(bool))
                {
                    long tKey;
                    bool tValue;
                    if (long.TryParse(keyValue[0], out tKey) && bool.TryParse(keyValue[1], out tValue))
                    {
                        dictionary.Add((TK)(object)tKey, (TV)(object)tValue);
                    }
                    else
                        SLogger.LogError("Can't parse FromSemicolonSeparatedStringToDictionary", false);
                }
                else
                {
                    // Any other type pair keeps the raw strings and casts them through object,
                    // which works only when TK and TV are string or object; any other type raises
                    // InvalidCastException, which is logged and the entry skipped.
                    try
                    {
                        dictionary.Add((TK)(object)keyValue[0], (TV)(object)keyValue[1]);
                    }
                    catch (Exception e)
                    {
                        SLogger.LogException(e, false);
                    }
                }
            }
            return dictionary;
        }

        /// <summary>
        /// Empty pieces are not removed here but are handed to Couple.Parse like any other; pieces
        /// it rejects are dropped without logging.
        /// </summary>
        public static List<Couple<string, int>> FromSemicolonSeparatedStringToList(this string str)
        {
            // Split the string
            var strList = str.Split(';');

            // Create a list of couples
            var list = new List<Couple<string, int>>(strList.Length);

            // Parsing and adding to list
            foreach (var str2 in strList)
            {
                var couple = new Couple<string, int>();
                if (couple.Parse(str2))
                    list.Add(couple);
            }
            return list;
        }

        public static Vector3 GetLocalPosition(this GameObject go)
        {
            return go.transform.localPosition;
        }

        public static Vector3 GetLocalPosition(this MonoBehaviour mb)
        {
            return mb.gameObject.GetLocalPosition();
        }

        public static bool IsEqualTo(this pMapPosition lhsMapPosition, pMapPosition rhsMapPosition)
        {
            if (lhsMapPosition.chunk_position.x != rhsMapPosition.chunk_position.x)
                return false;
            if (lhsMapPosition.chunk_position.z != rhsMapPosition.chunk_position.z)
                return false;
            var blockPositionLhs = new Vector3(lhsMapPosition.x, lhsMapPosition.y, lhsMapPosition.z);
            var blockPositionRhs = new Vector3(rhsMapPosition.x, rhsMapPosition.y, rhsMapPosition.z);
            if (blockPositionLhs != blockPositionRhs)
                return false;
            if (lhsMapPosition.yaw != rhsMapPosition.yaw)
                return false;
            if (lhsMapPosition.pitch != rhsMapPosition.pitch)
                return false;

            return true;
        }

        public static void SetAfter(this GameObject go, GameObject previous, Vector2 offset)
        {
            // The new position is the previous item's local x and y plus the offset. The Vector2
            // is widened to a Vector3, so z becomes 0; for example, previous (10, 5) with offset
            // (0, -20) gives (10, -15, 0).
            go.SetLocalPosition(new Vector2(previous.transform.localPosition.x + offset.x, previous.transform.localPosition.y + offset.y));
        }

        public static void SetAfter(this MonoBehaviour mb, MonoBehaviour previous, Vector2 offset)
        {
            mb.gameObject.SetAfter(previous.gameObject, offset);
        }

        public static void SetAfter(this MonoBehaviour mb, SetAfterDirection direction, MonoBehaviour lastItem, float offset)
        {
            // A null lastItem is passed on as null, which places the object at the origin as the
            // first item of a row or column.
            mb.gameObject.SetAfter(direction, lastItem != null ? lastItem.gameObject : null, offset);
        }

        public static void SetAfter(this GameObject go, SetAfterDirection direction, GameObject lastItem, float offset)
        {
            // With nothing to follow, the object goes to the local origin, so the first item of a
            // sequence starts at zero.
            if (lastItem == null)
            {
                go.SetLocalPosition(Vector3.zero);
                return;
            }

            // Starts from the object's own position so its z is kept; only x and y are overwritten
            // below.
            var localPosition = go.GetLocalPosition();
            var yLocalPosition = lastItem.GetLocalPosition().y;
            var xLocalPosition = lastItem.GetLocalPosition().x;

            switch (direction)
            {
                // Bottom and Top align x with the previous item and move y by the offset; for
                // example, lastItem at (4, 30) with offset 12 and Bottom gives (4, 18). Left and
                // Right align y and move x instead.
                case SetAfterDirection.Bottom:
                    localPosition.y = yLocalPosition - offset;
                    localPosition.x = xLocalPosition;
                    break;
                case SetAfterDirection.Top:
                    localPosition.y = yLocalPosition + offset;
                    localPosition.x = xLocalPosition;
                    break;
                case SetAfterDirection.Left:
                    localPosition.y = yLocalPosition;
                    localPosition.x = xLocalPosition - offset;
                    break;
                case SetAfterDirection.Right:
                    localPosition.y = yLocalPosition;
                    localPosition.x = xLocalPosition + offset;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("direction");
            }
            go.SetLocalPosition(localPosition);
        }

        public static void SetLocalPosition(this GameObject go, Vector3 position)
        {
            go.transform.localPosition = position;
        }

        public static void SetLocalPosition(this MonoBehaviour mb, Vector3 position)
        {
            mb.gameObject.SetLocalPosition(position);
        }

        public static void SetLocalPositionX(this GameObject go, float x)
        {
            // Only x and y are carried over; the two-argument Vector3 constructor sets z to 0.
            go.SetLocalPosition(new Vector3(x, go.transform.localPosition.y));
        }

        public static void SetLocalPositionX(this MonoBehaviour mb, float x)
        {
            mb.gameObject.SetLocalPositionX(x);
        }

        public static void SetLocalPositionY(this GameObject go, float y)
        {
            // As with SetLocalPositionX, the z component is reset to 0.
            go.SetLocalPosition(new Vector3(go.transform.localPosition.x, y));
        }

        public static void SetLocalPositionY(this MonoBehaviour mb, float y)
        {
            mb.gameObject.SetLocalPositionY(y);
        }

        public static void SetLocalScale(this GameObject go, Vector3 localScale)
        {
            go.transform.localScale = localScale;
        }

        public static void SetLocalScale(this GameObject go, float localScale)
        {
            // Applies the same factor to all three axes.
            go.transform.localScale = Vector3.one * localScale;
        }

        public static void SetLocalScale(this MonoBehaviour mb, Vector3 localScale)
        {
            mb.gameObject.SetLocalScale(localScale);
        }

        public static void SetLocalScale(this MonoBehaviour mb, float localScale)
        {
            mb.gameObject.SetLocalScale(localScale);
        }

        public static string SplitByCapitalLetter(this string input)
        {
            // Inserts a space at each regex match; for example, "HTTPServerError2" becomes "HTTP
            // Server Error 2".
            return SplitByCapitalLetterRegex.Replace(input, " ");
        }

        public static float TicksToSeconds(this long tick)
        {
            // Treats 20 ticks as one second, so 100 ticks gives 5.0.
            return tick / 20f;
        }

        public static string ToCamelCase(this object objString)
        {
            var s = objString.ToString();

            // Strings shorter than two characters are returned as they are, without changing their
            // case.
            if (s.Length < 2)
                return s;

            // Lowercases the whole string, then capitalises the first letter of each word split on
            // underscores or spaces and joins the words with no separator; for example,
            // "MAX_PLAYER count" becomes "MaxPlayerCount". A string made only of separators
            // returns null.
            var words = s.ToLower().Split(new [] { '_', ' ' }, StringSplitOptions.RemoveEmptyEntries );
            string result = null;
            foreach (var word in words)
            {
                result += char.ToUpper(word[0]);
                result += word.Substring(1);
            }
            return result;
        }

        public static Couple<string, string> ToCountryCode(this SystemLanguage language)
        {
            Couple<string, string> code;
            // A language without an entry in the table falls back to the Unknown pair.
            if (!CountryCodes.TryGetValue(language, out code))
            {
                return CountryCodes[SystemLanguage.Unknown];
            }
            return code;
        }

        public static string ToHex(this Color color)
        {
            // Each channel in the 0 to 1 range is scaled to 0 to 255 and truncated, not rounded,
            // then written as two uppercase hex digits in brackets. For example, (1, 0.5, 0) gives
            // 255, 127, 0 and "[FF7F00]".
            return string.Format("[{0:X2}{1:X2}{2:X2}]", (int) (color.r * 255), (int) (color.g * 255), (int) (color.b * 255));
        }

        public static string ToHyphenSeparatedString<T>(this List<T> value)
        {
            // Uses each element's ToString; for example, [3, 7, 12] becomes "3-7-12", which
            // FromHyphenSeparatedStringToList<int> reads back.
            var keys = value.ConvertAll(i => i.ToString());
            return string.Join("-", keys.ToArray());
        }

		/// <summary>
        ///     Converts an IEnumerable object into a readable string as: item1; item2; item3 ...
        /// </summary>
        /// <typeparam name="T">The type of this IEnumerable</typeparam>
        /// <param name="source">The source IEnumerable<typeparamref name="T" />.</param>
        /// <param name="separator">A separator for each item.</param>
        /// <returns>The joined string</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source" /> is null.</exception>
        public static string ToJoinString<T>(this IEnumerable<T> source, string separator = "; ")
        {
            // Also rejects a null separator, and throws ArgumentNullException without a parameter
            // name in both cases.
            if (source == null || separator == null)
            {
                throw new ArgumentNullException();
            }
            string[] result;
            if (typeof(T).IsEnum)
            {
                // Enum values are written by name. Values that are not defined members, such as
                // combined flag values or out-of-range casts, are dropped from the output instead
                // of being printed as numbers.
                result = source.Where(e => Enum.IsDefined(typeof(T), e)).Select(n => Enum.GetName(typeof(T), n)).ToArray();
            }
            else
            {
                result = source.Select(i => i.ToString()).ToArray();
            }

            return string.Join(separator, result);
        }

        public static NbtList ToNbtList(this float[] floatArray)
        {
            var list = new NbtList();
            for (var i = 0; i < floatArray.Length; i++)
            {
                // Each float becomes an unnamed NbtFloat tag in array order, the layout that
                // ToVector2 and ToVector3 read back by index.
                list.Tags.Add(new NbtFloat(null, floatArray[i]));
            }
            return list;
        }

        /// <summary>
        /// This overload and the three-float one below are plain static helpers, not extension
        /// methods.
        /// </summary>
        public static NbtList ToNbtList(float x, float y)
        {
            return new[] {x, y}.ToNbtList();
        }

        public static NbtList ToNbtList(float x, float y, float z)
        {
            return new[] {x, y, z}.ToNbtList();
        }

        public static Rect? ToRectByAxis(this Vector3 point, Vector2 size, Vector3 axis)
        {
            // The first axis component larger than 1e-6 in magnitude chooses the plane, in the
            // order x, then y, then z, and that coordinate is dropped. For example, axis (0, 1, 0)
            // with point (2, 5, 7) and size (1, 1) gives Rect(2, 7, 1, 1).
            if (MathU.Abs(axis.x) > 1e-06f)
                return new Rect(point.y, point.z, size.x, size.y);

            if (MathU.Abs(axis.y) > 1e-06f)
                return new Rect(point.x, point.z, size.x, size.y);

            if (MathU.Abs(axis.z) > 1e-06f)
                return new Rect(point.x, point.y, size.x, size.y);

            // A zero axis has no plane, so the result is null and callers must check it.
            return null;
        }

        public static string ToSemicolonSeparatedString<T>(this List<T> list)
        {
            // Null input is logged rather than thrown, and the caller gets an empty string.
            if (list == null)
            {
                SLogger.LogException(new ArgumentNullException("list"), false);
                return string.Empty;
            }
            var strBuilder = new StringBuilder();
            for (var i = 0; i < list.Count; i++)
            {
                var key = list[i];
                strBuilder.Append(key);
                // Separators go only between items; for example, [1, 2, 3] gives "1;2;3" with no
                // trailing semicolon.
                if (i + 1 < list.Count)
                    strBuilder.Append(";");
            }
            return strBuilder.ToString();
        }

        public static string ToSemicolonSeparatedString<TKey, TValue>(this IDictionary<TKey, TValue> dictionary)
        {
            if (dictionary == null)
            {
                SLogger.LogException(new ArgumentNullException("dictionary"), false);
                return string.Empty;
            }
            var strBuilder = new StringBuilder();
            var i = 0;
            // Writes "key|value" pairs in the dictionary's enumeration order, the format that
            // FromSemicolonSeparatedStringToDictionary parses. For example, {5: 10, 7: 20} gives
            // "5|10;7|20".
            foreach (var kvp in dictionary)
            {
                strBuilder.Append(kvp.Key);
                strBuilder.Append("|");
                strBuilder.Append(kvp.Value);
                if (i + 1 < dictionary.Count)
                    strBuilder.Append(";");
                i++;
            }
            return strBuilder.ToString();
        }

        public static int ToTDL(this BlockData blockData)
        {
            // Packs the block's id, metadata and block light into one int through TDLBlockParser.
            return TDLBlockParser.PackTDL(blockData.Id, blockData.Metadata, blockData.BlockLight);
        }

        public static Vector2 ToV2ByAxis(this Vector3 point, Vector3 axis)
        {
            // Unlike ToRectByAxis, this never fails. When neither the x nor the z component
            // exceeds 1e-6, including a zero axis or a pure y axis, it falls back to the (x, z)
            // projection.
            if (MathU.Abs(axis.x) > 1e-06f)
                return new Vector2(point.y, point.z);

            if (MathU.Abs(axis.z) > 1e-06f)
                return new Vector2(point.x, point.y);

            return new Vector2(point.x, point.z);
        }

        public static Vector2 ToVector2(this NbtList nbtList)
        {
            // Expects at least two NbtFloat tags in order x, y, as written by ToNbtList.
            float x = nbtList.Get<NbtFloat>(0).Value;
            float y = nbtList.Get<NbtFloat>(1).Value;
            return new Vector2(x, y);
        }

        public static Vector3 ToVector3(this NbtList nbtList)
        {
            float x = nbtList.Get<NbtFloat>(0).Value;
            float y = nbtList.Get<NbtFloat>(1).Value;
            float z = nbtList.Get<NbtFloat>(2).Value;
            return new Vector3(x, y, z);
        }

        /// <summary>
        /// Returns the index of the first character that is not allowed, or -1 when every character
        /// is allowed (and for an empty string). Letters and digits, as char.IsLetterOrDigit
        /// defines them, are allowed, along with hyphen, space, period, apostrophe and backtick.
        /// For example, "ab#c" returns 2.
        /// </summary>
        public static int ValidateUserName(this string s)
        {
            var index = -1;
            for (var i = 0; i < s.Length; i++)
            {
                var c = s[i];
                switch (c)
                {
                    case '-':
                    case ' ':
                    case '.':
                    case '\'':
                    case '`':
                        continue;
                }
                if (Char.IsLetterOrDigit(c))
                    continue;
                index = i;
                break;
            }
            return index;
        }

        public static Bounds GetOffsetBoundingBox(this Bounds aabb, float xOffset, float yOffset, float zOffset)
        {
            return GetOffsetBoundingBox(aabb, new Vector3(xOffset, yOffset, zOffset));
        }

        public static Bounds GetOffsetBoundingBox(this Bounds aabb, Vector3 offset)
        {
            // Bounds is a struct, so this works on a copy and the caller's box is left unchanged;
            // both corners move by the offset, which keeps the size.
            var result = aabb;
            result.SetMinMax(result.min + offset, result.max + offset);
            return result;
        }

        /// <summary>
        ///     Moves the entity to the coordinates provided.
        /// </summary>
        /// <param name="aabb"></param>
        /// <param name="x">X coordinate to move to</param>
        /// <param name="y">Y coordinate to move to</param>
        /// <param name="z">Z coordinate to move to</param>
        /// <returns>This entity after the move</returns>
        public static Bounds TranslateEntityBB(this Bounds aabb, float x, float y, float z)
        {
            // Keeps the box's size but places it so that (x, y, z) is the centre of its bottom
            // face: half widths on x and z, the full height on y. For example, a 0.6 by 1.8 by 0.6
            // box moved to (10, 64, 5) spans (9.7, 64, 4.7) to (10.3, 65.8, 5.3).
            var xLength = (aabb.max.x - aabb.min.x) * 0.5f;
            var yLength = aabb.max.y - aabb.min.y;
            var zLength = (aabb.max.z - aabb.min.z) * 0.5f;
            // aabb is a copy of the caller's struct, so only the returned value carries the move.
            aabb.SetMinMax(new Vector3(x - xLength, y, z - zLength), new Vector3(x + xLength, y + yLength, z + zLength));
            return aabb;
        }

        /// <summary>
        ///     Moves the entity to the coordinates provided.
        /// </summary>
        /// <param name="aabb"></param>
        /// <param name="translatePos">The translation vector (translation in 3 dimensions)</param>
        /// <returns>This entity after the move</returns>
        public static Bounds TranslateEntityBB(this Bounds aabb, Vector3 translatePos)
        {
            return TranslateEntityBB(aabb, translatePos.x, translatePos.y, translatePos.z);
        }

        /// <summary>
        ///     Offsets the current bounding box by the specified coordinates. Args: x, y, z.
        /// </summary>
        /// <param name="aabb"></param>
        /// <param name="offset">The 3D offset vector</param>
        /// <returns>The offset bounding box</returns>
        public static Bounds Offset(this Bounds aabb, Vector3 offset)
        {
            // Floating point values are inherently inaccurate in the mantissa part
            // To overcome, we do all calculations by 4 decimal digits precision and only then convert back to float for storage
            var min = (MathU.RoundToInt(aabb.min*10000f) + MathU.RoundToInt(offset*10000f));
            // Both corners are snapped to a 0.0001 grid; for example, a min.x of 0.30000001 offset
            // by 0.1 becomes 3000 plus 1000, which is 4000 and then 0.4.
            var max = (MathU.RoundToInt(aabb.max*10000f) + MathU.RoundToInt(offset*10000f));
            aabb.SetMinMax(min/10000f, max/10000f);
            return aabb;
        }

        /// <summary>
        ///     Offsets the current bounding box by the specified coordinates. Args: x, y, z.
        /// </summary>
        /// <param name="aabb"></param>
        /// <param name="x">X offset</param>
        /// <param name="y">Y offset</param>
        /// <param name="z">Z offset</param>
        /// <returns>The offset bounding box</returns>
        public static Bounds Offset(this Bounds aabb, float x, float y, float z)
        {
            return Offset(aabb, new Vector3(x, y, z));
        }

        public static Bounds Inflate(this Bounds aabb, Vector3 direction)
        {
            // Grows the box only on the side each direction component points to; for example, an x
            // range of [0, 1] with direction.x of -0.5 becomes [-0.5, 1]. A zero component leaves
            // that axis as it is.
            var minX = aabb.min.x;
            var minY = aabb.min.y;
            var minZ = aabb.min.z;
            var maxX = aabb.max.x;
            var maxY = aabb.max.y;
            var maxZ = aabb.max.z;
            if (direction.x < 0.0)
            {
                minX += direction.x;
            }

            if (direction.x > 0.0)
            {
                maxX += direction.x;
            }

            if (direction.y < 0.0)
            {
                minY += direction.y;
            }

            if (direction.y > 0.0)
            {
                maxY += direction.y;
            }

            if (direction.z < 0.0)
            {
                minZ += direction.z;
            }

            if (direction.z > 0.0)
            {
                maxZ += direction.z;
            }
            aabb.SetMinMax(new Vector3(minX, minY, minZ), new Vector3(maxX, maxY, maxZ));
            return aabb;
        }
        
        public static bool Overlaps(this Bounds aabb, Bounds bounds)
        {
            // Uses strict inequalities on every axis, so boxes that only touch, such as x ranges
            // [0, 1] and [1, 2], do not count as overlapping.
            return aabb.min.x < bounds.max.x && aabb.max.x > bounds.min.x && aabb.min.y < bounds.max.y && aabb.max.y > bounds.min.y && aabb.min.z < bounds.max.z && aabb.max.z > bounds.min.z;
        }
    }
}
