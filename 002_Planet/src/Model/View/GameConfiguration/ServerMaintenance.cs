/*
 * An XML-bound maintenance notice with an enabled flag and per-language captions. Info picks the
 * caption whose LanguageCode equals the current language. When several match, it logs an error and
 * takes the first. When none match, it logs an error and returns a caption whose Top is the
 * generic maintenance message and whose Bottom is null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Planet.Enums;
using Planet.Tools;

namespace Planet.Model.View.GameConfiguration
{
	public class ServerMaintenance
	{
		/// <summary>
		/// Community link the maintenance dialog's negative button opens; empty opens nothing.
		/// </summary>
		public static string DiscordUrl = "";

		/// <summary>
		/// Starting as an empty list lets Info run before any captions are assigned.
		/// </summary>
		private List<LocalizationCaptions> _infos = new List<LocalizationCaptions>();

		[XmlAttribute("enabled")]
		public bool Enabled
		{
			get;
			set;
		}

		public LocalizationCaptions Info
		{
			get
			{
				var lang = LangResources.CurrentLanguage;
				var infos = Infos.Where(c => c.LanguageCode == lang).ToList();

				if (infos.Count > 1)
					SLogger.LogError(SLogger.LogComponents.GameConfiguration, $"There is more than one info for {ToString()} language {lang}! Taking first of course.", false);

				var result = infos.FirstOrDefault();
				if (result == null)
				{
					SLogger.LogError(SLogger.LogComponents.GameConfiguration, $"There is no info for {ToString()} language {lang}!", false);
					result = new LocalizationCaptions
					{
						Top = LangResources.Messages.ServerMaintenance,
					};
				}

				return result;
			}
		}

		[XmlElement("maintenanceInfo")]
		public List<LocalizationCaptions> Infos
		{
			get { return _infos; }
			set { _infos = value; }
		}
	}

	public class LocalizationCaptions
	{
		[XmlElement("top")]
		public string Top { get; set; }

		[XmlElement("bottom")]
		public string Bottom { get; set; }

		[XmlAttribute("languageCode")]
		public string LanguageCode
		{
			get;
			set;
		}

		/// <summary>
		/// Formats as the language code, a colon and the top text, for example "en: " followed by
		/// Top.
		/// </summary>
		public override string ToString()
		{
			return LanguageCode + ": " + Top;
		}
	}
}
