/*
 * Looks up translated text through I2 Localization, where each term is addressed as the sheet
 * title and key joined as "sheetTitle/key". Get hands off to TryGet with warnings on, so a missing
 * term is logged as an error and the key passed through SplitByCapitalLetter is returned instead.
 * Exist checks the same path but gives no fallback text. The class also maps the device language
 * onto a small set of languages, defaulting to English.
 */
#region

using Planet.Tools.Extensions;
using UnityEngine;

#endregion

namespace Planet.Tools {
    public class LanguageWrapper {
        public static string CurrentLanguage {
            get { return I2.Loc.LocalizationManager.CurrentLanguage; }
        }

        /// <summary>
        /// The translation itself is discarded; only whether the term resolved is returned.
        /// </summary>
        public static bool Exist(string key, string sheetTitle) {
            return I2.Loc.LocalizationManager.TryGetTranslation(sheetTitle + "/" + key, out var translation);
        }

        public static string Get(string key, string sheetTitle) {
            TryGet(out var text, key, sheetTitle, true);
            return text;
        }

        /// <summary>
        /// For example, Dutch yields German, Portuguese yields Spanish, any Chinese variant yields
        /// Chinese, and an unlisted language such as French yields English.
        /// </summary>
        public static SystemLanguage GetApplicationSystemLanguage() {
            var systemLanguage = Application.systemLanguage;
            switch (systemLanguage) {
                case SystemLanguage.Japanese:
                case SystemLanguage.Korean:
                case SystemLanguage.Russian:
                case SystemLanguage.Swedish:
                    return systemLanguage;
                case SystemLanguage.Dutch:
                case SystemLanguage.German:
                    return SystemLanguage.German;
                case SystemLanguage.Portuguese:
                case SystemLanguage.Spanish:
                    return SystemLanguage.Spanish;
                case SystemLanguage.Chinese:
                case SystemLanguage.ChineseSimplified:
                case SystemLanguage.ChineseTraditional:
                    return SystemLanguage.Chinese;
                default:
                    return SystemLanguage.English;
            }
        }

        public static void SwitchLanguage(string languageCode) {
            I2.Loc.LocalizationManager.CurrentLanguageCode = languageCode;
        }

        /// <summary>
        /// On a miss, value still holds the key-derived text, so callers get readable output, while
        /// the false return lets them tell it from a real translation.
        /// </summary>
        public static bool TryGet(out string value, string key, string sheetTitle, bool warning = false) {
            var result = I2.Loc.LocalizationManager.TryGetTranslation(sheetTitle + "/" + key, out value);
            if (!result) {
                value = key.SplitByCapitalLetter();
                if (warning) SLogger.LogError("<!-" + "Missing Translation [" + sheetTitle + "/" + key + "]" + "-!>");
            }

            return result;
        }
    }
}
