/*
 * Current localization and font selection: supported languages, font lookup by FontType, a flag
 * for whether the current localization supports the NGUI font, and a change event.
 */
using System;
using System.Collections.Generic;
using Planet.Enums.View;
using UnityEngine;

namespace Planet.Service.Localization
{
	public interface ILocalizationService
	{
		event Action LocalizationChanged;

		bool CurrentLocalizationSupportsNguiFont { get; }
		/// <summary>
		/// Written as UnityEngine.Object because both System and UnityEngine are imported, and a
		/// bare Object would be ambiguous.
		/// </summary>
		UnityEngine.Object LabelFont { get; }
		FontType LabelFontType { get; }
		List<SystemLanguage> SupportedLocalizations { get; }
		string[] UnityFontLanguages { get; }

		void ChangeLocalization(string language);
		UnityEngine.Object GetFontByType(FontType type);
	}
}
