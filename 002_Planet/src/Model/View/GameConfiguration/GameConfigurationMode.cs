/*
 * Represents one selectable game mode read from a mode element: its ids, room, server link,
 * picture, captions and flags. Unset room and server ids are marked with long.MinValue and
 * int.MinValue. The first ServerId assigned is kept as DefaultConfigurationServerId, even if
 * ServerId changes later. GetCaptions picks the text to show for a language, falling back to
 * localisation resources, then to English captions, then to the type name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Planet.Enums;
using Planet.Tools;
using Planet.Tools.Extensions;

namespace Planet.Model.View.GameConfiguration
{
    public class GameConfigurationMode
    {
        private List<LocalizationCaptions> _captions = new();
        /// <summary>
        /// Latches the first ServerId assigned; later assignments, such as the reset for
        /// singleplayer modes, don't change it.
        /// </summary>
        private int _defaultConfigurationServerId = int.MinValue;
        private bool _enabled = true;
        private GameConfigurationServer _server;
        private long _roomId = long.MinValue;
        private int _serverId = int.MinValue;

        [XmlIgnore]
        public LocalizationCaptions CurrentCaptions => GetCaptions(LangResources.CurrentLanguage);

        public int DefaultConfigurationServerId => _defaultConfigurationServerId;

        [XmlIgnore]
        public int Index { get; set; }

        [XmlIgnore]
        public bool IsSingleplayer => Type.IsSinglePlayer();

        [XmlIgnore]
        public GameConfigurationServer Server
        {
            // Never returns null: the first read creates an empty server and stores it.
            get { return _server ?? (_server = new GameConfigurationServer()); }
            set { _server = value; }
        }

        [XmlAttribute("id")]
        public int Id { get; set; }

        [XmlAttribute("roomId")]
        public long RoomId
        {
            get { return _roomId; }
            set { _roomId = value; }
        }

        [XmlAttribute("serverId")]
        public int ServerId
        {
            get { return _serverId; }
            set
            {
                _serverId = value;
                // int.MinValue means not latched yet, so when the first value assigned is
                // int.MinValue, a later assignment still latches.
                if (_defaultConfigurationServerId == int.MinValue)
                {
                    _defaultConfigurationServerId = value;
                }
            }
        }

        [XmlElement("image")]
        public GameConfigurationImage Image { get; set; }

        [XmlElement("captions")]
        public List<LocalizationCaptions> Captions
        {
            get { return _captions; }
            set { _captions = value; }
        }
        
        [XmlAttribute("enabled")]
        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        [XmlAttribute("thirdPersonCameraDistance")]
        public int ThirdPersonCameraDistance { get; set; }

        [XmlAttribute("type")]
        public GlobalGameType Type { get; set; }

        /// <summary>
        /// Language codes are compared ignoring case, and when there are duplicates an error is
        /// logged and the first is used. Without a match, it first tries the MainMenu resource
        /// named after Type, with its Description entry as bottom text. Next it tries the en
        /// captions, and last it builds a caption from the camel-cased type name with empty bottom
        /// text.
        /// </summary>
        public LocalizationCaptions GetCaptions(string code)
        {
            var captions = Captions.Where(c => string.Equals(c.LanguageCode, code, System.StringComparison.CurrentCultureIgnoreCase))
                .ToList();

            if (captions.Count > 1)
            {
                SLogger.LogError(SLogger.LogComponents.GameConfiguration,
                    $"There is more than one caption for {Type} language {code}! Taking first of course.");
            }

            var captionsToReturn = captions.FirstOrDefault();
            if (captionsToReturn == null)
            {
                if (LangResources.TryGet(out string top, Type.ToString(), "MainMenu", false))
                {
                    SLogger.LogError(SLogger.LogComponents.GameConfiguration,
                        $"There is no captions for {Type} language {code}! Taking defaults from Google Sheets.");
                    captionsToReturn = new LocalizationCaptions
                    {
                        Bottom = LangResources.Get($"{Type}Description", "MainMenu"),
                        Top = top,
                        LanguageCode = code
                    };
                }
                else if (Captions.Any(c => string.Equals(c.LanguageCode, "en", System.StringComparison.CurrentCultureIgnoreCase)))
                {
                    SLogger.LogError(SLogger.LogComponents.GameConfiguration,
                        $"There is no captions for {Type} language {code} and no default in Google Sheets! Taking en for this mode.");
                    // This recursive call can't loop, because the branch only runs when an en
                    // caption exists.
                    captionsToReturn = GetCaptions("en");
                }
                else
                {
                    captionsToReturn = new LocalizationCaptions
                    {
                        Bottom = string.Empty,
                        Top = Type.ToString().ToCamelCase(),
                        LanguageCode = code
                    };
                }
            }

            return captionsToReturn;
        }

        public override string ToString()
        {
            // The server part, printed as id|address, appears only for multiplayer modes.
            return $"{Type}:{GetCaptions("en").Top}" +
                   $"{(IsSingleplayer ? string.Empty : $" : {Server}")} ServerId: {ServerId} RoomId: {RoomId}";
        }
    }
}
