/*
 * Describes one server entry from the XML: host, port, id, version thresholds, maintenance info
 * and per-language update messages. UpdateUrgency is not read from the XML; GameConfiguration sets
 * it from the version fields during post-processing. FullAddress pairs the host with the port and
 * uses 443 when the port is 0, which is also its value when the attribute is missing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Planet.Enums;
using Planet.Tools;

namespace Planet.Model.View.GameConfiguration
{
    public class GameConfigurationServer
    {
        /// <summary>
        /// Both version fields start at 82, the same threshold SetServerUpdateUrgency compares
        /// against, so a server without version attributes gets no raised urgency.
        /// </summary>
        private int _criticalVersion = 82;
        private int _recommendedVersion = 82;
        private List<LocalizationCaptions> _updateInfos = new ();
        private ServerMaintenance _serverMaintenance = new ();

        [XmlIgnore]
        public Couple<string, int> FullAddress => new Couple<string, int>(Address, Port == 0 ? 443 : Port);

        /// <summary>
        /// Picks the update info whose language code exactly matches the current language, so case
        /// matters here, unlike for mode captions. With duplicates an error is logged and the first
        /// wins. Without a match, it builds a caption whose top text is the critical or the
        /// ordinary update message, depending on UpdateUrgency; its language code and bottom text
        /// stay unset.
        /// </summary>
        public LocalizationCaptions UpdateInfo
        {
            get
            {
                var language = LangResources.CurrentLanguage;
                var updateInfos = UpdateInfos.Where(c => c.LanguageCode == language).ToList();

                if (updateInfos.Count > 1)
                {
                    SLogger.LogError(SLogger.LogComponents.GameConfiguration,
                        $"There is more than one update info for {ToString()} language {language}! Taking first of course.");
                }

                var updateInfoToReturn = updateInfos.FirstOrDefault();
                if (updateInfoToReturn == null)
                {
                    SLogger.LogError(SLogger.LogComponents.GameConfiguration,
                        $"There is no update info for {ToString()} language {language}!");
                    updateInfoToReturn = new LocalizationCaptions
                    {
                        Top = UpdateUrgency == ClientUpdateUrgency.Critical ? LangResources.Messages.CriticalUpdateAvailable : LangResources.Messages.UpdateAvailable,
                    };
                }

                return updateInfoToReturn;
            }
        }

        [XmlIgnore]
        public ClientUpdateUrgency UpdateUrgency { get; set; }

        /// <summary>
        /// Used in log messages as the id, a bar, then the host and port pair.
        /// </summary>
        public override string ToString()
        {
            return $"{Id}|{FullAddress}";
        }

        [XmlAttribute("address")]
        public string Address { get; set; }

        [XmlAttribute("criticalVersion")]
        public int CriticalVersion
        {
            get { return _criticalVersion; }
            set { _criticalVersion = value; }
        }

        [XmlAttribute("id")]
        public int Id { get; set; }

        [XmlElement("maintenance")]
        public ServerMaintenance ServerMaintenance
        {
            get { return _serverMaintenance; }
            set { _serverMaintenance = value; }
        }

        [XmlElement("updateInfo")]
        public List<LocalizationCaptions> UpdateInfos
        {
            get { return _updateInfos; }
            set { _updateInfos = value; }
        }

        [XmlAttribute("port")]
        public int Port { get; set; }

        [XmlAttribute("recommendedVersion")]
        public int RecommendedVersion
        {
            get { return _recommendedVersion; }
            set { _recommendedVersion = value; }
        }
    }
}
