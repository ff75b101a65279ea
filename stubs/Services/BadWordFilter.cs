// Stand-in for the Crosstales Bad Word Filter plug-in (namespaces Crosstales.BWF, .Manager, .Model): finds
// and replaces the words of a small list shipped beside the program (Data/BadWords.txt, one word a
// line) and domain names, in the text given.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Crosstales.BWF.Manager;
using Crosstales.BWF.Model;

namespace Crosstales.BWF.Model
{
    [Flags]
    public enum ManagerMask
    {
        None = 0,
        BadWord = 1,
        Domain = 2,
        All = BadWord | Domain
    }
}

namespace Crosstales.BWF.Manager
{
    public static class BadWordManager
    {
        /// <summary>Matches a word inside longer text too (for languages written without spaces).</summary>
        public static bool isSimpleCheck;

        /// <summary>Reads digits and signs that stand for letters (4 for a, 3 for e, ...) as those letters.</summary>
        public static bool isReplaceLeetSpeak;

        private static List<string> _words;

        internal static List<string> Words
        {
            get
            {
                if (_words == null)
                {
                    var path = Path.Combine(AppContext.BaseDirectory, "Data", "BadWords.txt");
                    _words = File.Exists(path)
                        ? File.ReadAllLines(path).Select(w => w.Trim().ToLowerInvariant()).Where(w => w.Length > 0).ToList()
                        : new List<string>();
                }
                return _words;
            }
        }

        internal static List<Match> Find(string text)
        {
            var found = new List<Match>();
            if (string.IsNullOrEmpty(text))
            {
                return found;
            }
            var normalized = isReplaceLeetSpeak ? FromLeetSpeak(text) : text;
            foreach (var word in Words)
            {
                var pattern = isSimpleCheck ? Regex.Escape(word) : @"\b" + Regex.Escape(word) + @"\b";
                found.AddRange(Regex.Matches(normalized, pattern, RegexOptions.IgnoreCase).Cast<Match>());
            }
            return found;
        }

        private static string FromLeetSpeak(string text)
        {
            var builder = new StringBuilder(text.Length);
            foreach (var c in text)
            {
                switch (c)
                {
                    case '4': case '@': builder.Append('a'); break;
                    case '3': builder.Append('e'); break;
                    case '1': case '!': builder.Append('i'); break;
                    case '0': builder.Append('o'); break;
                    case '5': case '$': builder.Append('s'); break;
                    case '7': builder.Append('t'); break;
                    default: builder.Append(c); break;
                }
            }
            return builder.ToString();
        }
    }
}

namespace Crosstales.BWF
{
    public static class BWFManager
    {
        private static readonly Regex DomainPattern = new Regex(
            @"\b(?:https?://)?(?:www\.)?[a-z0-9-]+(?:\.[a-z0-9-]+)*\.(?:com|net|org|info|io|ru|de|uk|eu|me|tv|gg|biz|co)\b",
            RegexOptions.IgnoreCase);

        public static bool Contains(string text, ManagerMask mask)
        {
            return GetAll(text, mask).Count > 0;
        }

        public static List<string> GetAll(string text, ManagerMask mask)
        {
            return Matches(text, mask).Select(m => m.Value).Distinct().ToList();
        }

        /// <summary>Each letter of a word found becomes '*'.</summary>
        public static string ReplaceAll(string text, ManagerMask mask)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            var chars = text.ToCharArray();
            foreach (var match in Matches(text, mask))
            {
                for (int i = match.Index; i < match.Index + match.Length; i++)
                {
                    chars[i] = '*';
                }
            }
            return new string(chars);
        }

        private static List<Match> Matches(string text, ManagerMask mask)
        {
            var found = new List<Match>();
            if (string.IsNullOrEmpty(text))
            {
                return found;
            }
            if ((mask & ManagerMask.BadWord) != 0)
            {
                found.AddRange(BadWordManager.Find(text));
            }
            if ((mask & ManagerMask.Domain) != 0)
            {
                found.AddRange(DomainPattern.Matches(text).Cast<Match>());
            }
            return found;
        }
    }
}
