/*
 * Tracks the UI language, chooses the label font for it and announces language switches. The
 * constructor applies the stored option language to LangResources. ChangeLocalization switches
 * LangResources and raises LocalizationChanged. It does not write to the options, so the font
 * choice always follows _options.CurrentLanguage. GetSystemLanguage is a static helper that maps
 * two-letter prefixes to SystemLanguage values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Model.Options;
using Planet.Tools;
using UnityEngine;
using Zenjector.Module;

namespace Planet.Service.Localization
{
    public class LocalizationService : ILocalizationService
    {
        private readonly Font _arialFont;
        private readonly UIFont _molotFont;
        private readonly IOptions _options;

        /// <summary>
        /// Lowercase language codes drawn with the Unity TTF font instead of the NGUI font; the
        /// current language is lowercased before it is compared with these.
        /// </summary>
        public string[] UnityFontLanguages
        {
            get;
        } = { "zh", "ja", "ko" };

        public LocalizationService(IOptions options, [Resource("Fonts/TTF/Arial")] Font unityFont, [Resource("Fonts/MolotFont")] UIFont nguiFont)
        {
            _options = options;
            // Applies the stored language at construction, so LangResources matches the options
            // before any text is read.
            LangResources.SwitchLanguage(_options.CurrentLanguage);

            // The list holds the same eight languages that GetSystemLanguage maps from prefixes.
            SupportedLocalizations = new List<SystemLanguage>
            {
                SystemLanguage.English,
                SystemLanguage.Russian,
                SystemLanguage.German,
                SystemLanguage.Spanish,
                SystemLanguage.Chinese,
                SystemLanguage.Swedish,
                SystemLanguage.Japanese,
                SystemLanguage.Korean,
            };

            _molotFont = nguiFont;
            _arialFont = unityFont;
        }

        public event Action LocalizationChanged;

        public bool CurrentLocalizationSupportsNguiFont
        {
            // For example, "JA" lowercases to "ja", which is in the list, so this returns false
            // and Arial is used, while "en" returns true. A null CurrentLanguage makes ToLower
            // throw.
            get { return !UnityFontLanguages.Contains(_options.CurrentLanguage.ToLower()); }
        }

        public UnityEngine.Object LabelFont
        {
            get
            {
                if (!CurrentLocalizationSupportsNguiFont)
                {
                    return _arialFont;
                }

                return _molotFont;
            }
        }

        /// <summary>
        /// Mirrors LabelFont, so GetFontByType(LabelFontType) returns the same object as LabelFont.
        /// </summary>
        public FontType LabelFontType
        {
            get
            {
                if (!CurrentLocalizationSupportsNguiFont)
                {
                    return FontType.Unity;
                }

                return FontType.NGUI;
            }
        }

        public List<SystemLanguage> SupportedLocalizations
        {
            get;
        }

        /// <summary>
        /// Listeners are notified only after LangResources has switched, so they read the new
        /// strings.
        /// </summary>
        public void ChangeLocalization(string language)
        {
            LangResources.SwitchLanguage(language);
            OnLocalizationChanged();
        }

        public UnityEngine.Object GetFontByType(FontType type)
        {
            switch (type)
            {
                case FontType.Unity:
                    return _arialFont;
                case FontType.NGUI:
                    return _molotFont;
                default:
                    // Only the two handled enum members are valid; any other value cast to
                    // FontType throws.
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        /// <summary>
        /// The match is exact and case-sensitive. An unknown prefix such as "fr" or "EN" logs an
        /// error and falls back to English.
        /// </summary>
        public static SystemLanguage GetSystemLanguage(string prefix)
        {
            switch (prefix)
            {
                case "en":
                    return SystemLanguage.English;
                case "ru":
                    return SystemLanguage.Russian;
                case "de":
                    return SystemLanguage.German;
                case "zh":
                    return SystemLanguage.Chinese;
                case "es":
                    return SystemLanguage.Spanish;
                case "sv":
                    return SystemLanguage.Swedish;
                case "ja":
                    return SystemLanguage.Japanese;
                case "ko":
                    return SystemLanguage.Korean;
                default:
                    SLogger.LogError(SLogger.LogComponents.GUI, "Add new languages here for: " + prefix);
                    return SystemLanguage.English;
            }
        }

        private void OnLocalizationChanged()
        {
            LocalizationChanged?.Invoke();
        }
    }
}
