// Stand-in for the I2 Localization plug-in (namespace I2.Loc): looks a term up in the current language in
// the game's language source, the text asset "I2Languages" under Resources (a CSV: the header names the
// language codes, each row a term and its texts). A term with no text is answered by the term itself.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        private static List<string> _languages;
        private static Dictionary<string, string[]> _terms;
        private static int _current;

        /// <summary>The current language, as the game's configuration names it (its code).</summary>
        public static string CurrentLanguage
        {
            get { return CurrentLanguageCode; }
        }

        /// <summary>A code the source doesn't hold leaves the language as it is.</summary>
        public static string CurrentLanguageCode
        {
            get
            {
                Load();
                return _languages.Count > 0 ? _languages[_current] : string.Empty;
            }
            set
            {
                Load();
                int index = _languages.FindIndex(code => string.Equals(code, value, StringComparison.OrdinalIgnoreCase));
                if (index >= 0)
                {
                    _current = index;
                }
            }
        }

        public static bool TryGetTranslation(string term, out string translation)
        {
            Load();
            string[] texts;
            if (term != null && _terms.TryGetValue(term, out texts) && _current < texts.Length && !string.IsNullOrEmpty(texts[_current]))
            {
                translation = texts[_current];
                return true;
            }
            translation = term;
            return false;
        }

        private static void Load()
        {
            if (_terms != null)
            {
                return;
            }
            _languages = new List<string>();
            _terms = new Dictionary<string, string[]>();
            var source = Resources.Load<TextAsset>("I2Languages");
            if (source == null || string.IsNullOrEmpty(source.text))
            {
                return;
            }
            var lines = source.text.Replace("\r", string.Empty).Split('\n');
            var header = lines[0].Split(',');
            for (int i = 1; i < header.Length; i++)
            {
                _languages.Add(header[i].Trim());
            }
            for (int i = 1; i < lines.Length; i++)
            {
                var cells = lines[i].Split(',');
                if (cells.Length > 1 && cells[0].Length > 0)
                {
                    var texts = new string[_languages.Count];
                    Array.Copy(cells, 1, texts, 0, Math.Min(texts.Length, cells.Length - 1));
                    _terms[cells[0]] = texts;
                }
            }
        }
    }
}
