/*
 * Builds a debug screen for choosing and editing game servers before connecting, with side pages
 * for logger components, the configuration text and the ads configuration. Show creates one
 * editable row per server and per multiplayer mode from the configuration service, then applies
 * saved address and mode-to-server overrides. Start is the shared commit path for the Start button
 * and for Enter in any row: it copies the edited versions and addresses into the server models and
 * checks every address. Only a pass with no rejected or substituted input saves the overrides,
 * sets the selected server and raises ServerSelectionCompleted; otherwise the view stays open for
 * another press.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Planet.Ads;
using Planet.Enums;
using Planet.Model.View.GameConfiguration;
using Planet.Scripts.Enums.View;
using Planet.Service.Configuration;
using Planet.Service.Options;
using Planet.Service.TopNotification;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.NGUIExtensions;
using Planet.View.UIRootInheritor;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Module;
using LogComponents = Planet.Tools.SLogger.LogComponents;

namespace Planet.View.SelectServer
{
    public class SelectServerView : TestableComponent
    {
        #region Inner types

        /// <summary>
        /// Each page's integer value doubles as its index for the left and right buttons, so the
        /// order and count of members must match the entries in _viewStatesDictionary.
        /// </summary>
        private enum ViewState
        {
            Servers,
            Logger,
            GameConfigurationRaw,
            GameConfigurationDeserialized,
            AdsConfiguration
        }

        /// <summary>
        /// Wraps one instantiated row prefab: it parents and activates it, finds its "Input" field
        /// and "Background/Label" label, and turns input submit into the Submit event.
        /// </summary>
        private abstract class ConfigurationBase
        {
            /// <summary>
            /// Width the row prefabs are laid out for; subclasses shrink or grow their sprites by
            /// the difference from the actual widget width.
            /// </summary>
            protected const int DesignWidth = 800;

            protected ConfigurationBase(GameObject go, Transform parent)
            {
                Transform = go.transform;
                Transform.parent = parent;
                go.SetLocalScale(1f);
                go.SetActive(true);

                Input = Transform.Find("Input").GetComponent<UIInput>();
                Label = Transform.Find("Background/Label").GetComponent<UILabel>();

                // Submitting the input raises Submit, which the view routes to Start, so pressing
                // Enter in a row acts like the Start button.
                EventDelegate.Add(Input.onSubmit, InputOnSubmit);
                
                // Double-clicking the label lets each subclass restore its input to the default
                // value.
                UIEventListener.Get(Label.gameObject).onDoubleClick += g => OnDoubleClick();
            }

            protected abstract void OnDoubleClick();

            private void InputOnSubmit()
            {
                OnSubmit();
            }

            public event Action Submit;

            private void OnSubmit()
            {
                Action handler = Submit;
                if (handler != null) handler();
            }

            public UIInput Input { get; private set; }

            public UILabel Label { get; private set; }
            protected Transform Transform { get; private set; }
        }

        private class ModeConfiguration : ConfigurationBase
        {
            /// <summary>
            /// The label shows mode id, default server, optional room and top caption, and the
            /// input starts at the mode's current server id.
            /// </summary>
            public ModeConfiguration(GameObject go, Transform parent, GameConfigurationMode mode, int widthDiff) : base(go, parent)
            {
                Mode = mode;
                // A RoomId of long.MinValue marks "no room", and then the Room part is left out of
                // the label.
                Label.text = string.Format("Id:{0}|Default Server:{1}{2}|{3}", mode.Id,
                    mode.DefaultConfigurationServerId, mode.RoomId == long.MinValue ? string.Empty : string.Format("|Room:{0}", mode.RoomId), mode.CurrentCaptions.Top);
                Input.value = mode.ServerId.ToString();
                DefaultServerId = mode.DefaultConfigurationServerId;

                var background = Transform.Find("Background").gameObject;

                // Width correction: with a widget 960 wide, widthDiff becomes 800 - 960 = -160, so
                // the background sprite grows by 160; at 800 it is unchanged.
                widthDiff = DesignWidth - widthDiff;
                background.GetComponent<UISprite>().width -= widthDiff;
            }

            public int DefaultServerId { get; private set; }

            public GameConfigurationMode Mode { get; private set; }

            /// <summary>
            /// Text that does not parse as an int falls back to DefaultServerId, so "abc" yields
            /// the default, while "-1" parses and is used as is.
            /// </summary>
            public int ServerId
            {
                get
                {
                    int result;
                    if (Int32.TryParse(Input.value, out result)) return result;
                    return DefaultServerId;
                }
            }

            protected override void OnDoubleClick()
            {
                Input.value = DefaultServerId.ToString();
            }
        }

        /// <summary>
        /// A server row: address input, editable recommended and critical version fields, and a
        /// toggle marking the server to connect to.
        /// </summary>
        private class ServerConfiguration : ConfigurationBase
        {
            private readonly UIInput _criticalVersionInput;
            private readonly UIInput _recommendedVersionInput;
            private readonly UIToggle _toggle;

            public ServerConfiguration(GameObject go, Transform parent, GameConfigurationServer server, int widthDiff, bool selected) : base(go, parent)
            {
                Server = server;

                _recommendedVersionInput = Transform.Find("RecommendedVersionInput").GetComponent<UIInput>();
                _criticalVersionInput = Transform.Find("CriticalVersionInput").GetComponent<UIInput>();
                _toggle = Transform.Find("Toggle").GetComponent<UIToggle>();

                // Same width correction as the mode row, but applied to the address input sprite.
                widthDiff = DesignWidth - widthDiff;
                Input.GetComponent<UISprite>().width -= widthDiff;
                // The address at construction time is kept as the default; double-clicking the
                // label and Start both compare against it.
                DefaultAddress = server.FullAddress;
                Input.value = server.FullAddress.ToString();
                _toggle.value = selected;
                Label.text = server.Id.ToString();
                _recommendedVersionInput.value = server.RecommendedVersion.ToString();
                _criticalVersionInput.value = server.CriticalVersion.ToString();

                // Versions above 82 are highlighted, yellow for recommended and red for critical,
                // matching the thresholds Start uses for update urgency.
                if (server.RecommendedVersion > 82)
                    _recommendedVersionInput.activeTextColor = _recommendedVersionInput.defaultColor = Color.yellow;

                if (server.CriticalVersion > 82)
                    _criticalVersionInput.activeTextColor = _criticalVersionInput.defaultColor = Color.red;
            }

            /// <summary>
            /// Unparsable text falls back to the version already on the server model, so a cleared
            /// field leaves the version unchanged.
            /// </summary>
            public int CriticalVersion
            {
                get
                {
                    int result;
                    if (Int32.TryParse(_criticalVersionInput.value, out result)) return result;
                    return Server.CriticalVersion;
                }
            }

            public Couple<string, int> DefaultAddress { get; private set; }

            public int RecommendedVersion
            {
                get
                {
                    int result;
                    if (Int32.TryParse(_recommendedVersionInput.value, out result)) return result;
                    return Server.RecommendedVersion;
                }
            }

            /// <summary>
            /// Start uses the last server whose toggle is on; Show turns on the first row if none
            /// is on.
            /// </summary>
            public bool Selected
            {
                get { return _toggle.value; }
                set { _toggle.value = value; }
            }

            public GameConfigurationServer Server { get; private set; }

            protected override void OnDoubleClick()
            {
                Input.value = DefaultAddress.ToString();
            }
        }

        #endregion

        [Specify("Logger/Items/Component")]
        private UILabel _componentPrefab;

        [Specify("Info")]
        private readonly GameObject _infoContainer;

        [Specify("Info/ScrollView/Label")]
        private readonly UILabel _infoLabel;

        [Specify("Info/ScrollView")]
        private readonly UIScrollView _infoScrollView;

        [Specify("Info/TitleLabel")]
        private readonly UILabel _infoTitleLabel;

        [Specify("Servers/List/ScrollView/Container")]
        private Transform _inputsContainer;

        [Specify("LeftButton")]
        private UIButtonAdv _leftButton;

        [Specify("Logger")]
        private readonly GameObject _loggerContainer;

        [Specify("Logger/InfoLabel")]
        private readonly UILabel _loggerInfoLabel;

        [Specify("Logger/Items")]
        private UITableAdvanced _loggerTable;

        [Specify("Servers/List/ScrollView/Container/ModePrefab")]
        private GameObject _modePrefab;

        [Specify("RightButton")]
        private UIButtonAdv _rightButton;

        [Specify("Servers/List/ScrollView/Container/ServerPrefab")]
        private GameObject _serverPrefab;

        [Specify("Servers")]
        private readonly GameObject _serversContainer;

        [Specify("StartButton")]
        private UIButtonAdv _startButton;

        [Specify("Servers/List/ScrollView")]
        private UIScrollViewAdv _uiScrollView;

        [Specify]
        private UIWidget _widget;

        /// <summary>
        /// Services come from the constructor; the row lists start empty and are filled only on the
        /// first Show.
        /// </summary>
        private readonly IAdsManager _adsManager;
        private readonly List<UILabel> _components = new List<UILabel>();
        private readonly IConfigurationService _configurationService;
        /// <summary>
        /// Accepts a DNS host name (dot-separated labels of 1 to 63 letters, digits or inner
        /// hyphens, 255 characters at most) or "localhost", optionally followed by a colon and a 1
        /// to 5 digit port.
        /// </summary>
        private readonly Regex _dnsRegex = new Regex(@"^(?<hostname>((?=.{1,255}$)[0-9A-Za-z](?:(?:[0-9A-Za-z]|-){0,61}[0-9A-Za-z])?(?:\.[0-9A-Za-z](?:(?:[0-9A-Za-z]|-){0,61}[0-9A-Za-z])?)*\.?)|localhost)(?:(:(?<port>\d{1,5}))?)$");
        private readonly List<ModeConfiguration> _modeConfigurations;

        private readonly IOptionsService _optionsService;
        /// <summary>
        /// Same dictionary object as the options service holds, so edits here change the options
        /// directly before Start saves them.
        /// </summary>
        private readonly Dictionary<int, int> _prefsModeServerDictionary;
        private readonly List<ServerConfiguration> _severConfigurations;
        private readonly ITopNotificationService _topNotificationService;
        /// <summary>
        /// The three info pages share _infoContainer; only their text differs, which SetState fills
        /// in.
        /// </summary>
        private readonly Dictionary<ViewState, GameObject> _viewStatesDictionary;

        /// <summary>
        /// Page now shown; its integer value is the starting point for the left and right buttons.
        /// </summary>
        private ViewState _current;

        /// <summary>
        /// Wires buttons, builds the logger component labels and the build info text, and maps
        /// pages to containers; server rows are built later by Show.
        /// </summary>
        public SelectServerView([Resource("Prefabs/View/SelectServer", ScenePath = "UIRoot/MainMenu")] TestableGameObject obj, IOptionsService optionsService, IUIRootInheritor uiRootInheritor, IConfigurationService configurationService, ITopNotificationService topNotificationService, IAdsManager adsManager) : base(obj)
        {
            this.SetLocalScale(Vector3.one);
            _optionsService = optionsService;
            _configurationService = configurationService;
            _topNotificationService = topNotificationService;
            _adsManager = adsManager;
            _widget.SetAnchor(uiRootInheritor.Transform);
            _startButton.Clicked += StartButtonOnClicked;
            _leftButton.Clicked += LeftButtonOnClicked;
            _rightButton.Clicked += RightButtonOnClicked;
            _severConfigurations = new List<ServerConfiguration>();
            _modeConfigurations = new List<ModeConfiguration>();

            // Every LogComponents value gets one label, ordered alphabetically by name.
            foreach (LogComponents component in
                from LogComponents l in Enum.GetValues(typeof(LogComponents))
                orderby l.ToString()
                select l)
            {
                // The All entry reuses the prefab itself and the others are copies, so the prefab
                // stays in the table as a visible entry.
                var cmpLabel = component == LogComponents.All ? _componentPrefab : UnityEngine.Object.Instantiate(_componentPrefab).GetComponent<UILabel>();
                cmpLabel.text = component.ToString();
                // The label name stores the numeric flag value, while the click handler parses the
                // enum back from the label text.
                cmpLabel.name = ((int) component).ToString();

                // Red means enabled: All is red only when every component is enabled, other labels
                // when their flag bit is set.
                if (component == LogComponents.All)
                    cmpLabel.color = SLogger.EnabledComponents == LogComponents.All ? Color.red : Color.white;
                else
                    cmpLabel.color = (SLogger.EnabledComponents & component) != 0
                        ? Color.red
                        : Color.white;

                UIEventListener.Get(cmpLabel.gameObject).onClick += go => LogComponentOnClick(go.GetComponent<UILabel>());

                cmpLabel.cachedTransform.parent = _loggerTable.transform;
                cmpLabel.cachedTransform.localScale = Vector3.one;
                _components.Add(cmpLabel);
            }

            _loggerInfoLabel.text =
                string.Format(@"[99ff00]{0} v.{1}[-]
[7492FF]Bundle: {2}, BuildNumber: {3}[-]
IsPlanetCraft: {4}, IsUnderground: {5}
IsCreativeOnly: {6}, IsSurvivalOnly: {7}
Commit: {8}",
                    "PlanetCraft",
                    Constants.ClientVersion,
                    "com.weldetix.plntcrft",
                    82,
                    PlatformDependentConstants.IsPlanetCraft,
                    Constants.IsUndergroundBuild,
                    Constants.IsCreativeOnlyBuild,
                    Constants.IsSurvivalOnlyBuild,
                    Tools.Tools.GetCommitHash());

            // Column count is integer division of widths, e.g. a 960-wide widget and 200-wide
            // labels give 4 columns.
            _widget.onChange += () =>
            {
                _loggerTable.columns = _widget.width/_componentPrefab.width;
                _loggerTable.Reposition();
            };

            _prefsModeServerDictionary = _optionsService.Options.ModeServerDictionary;

            // Exactly one entry per ViewState value, so Count equals the number of pages used for
            // wrap-around.
            _viewStatesDictionary = new Dictionary<ViewState, GameObject>
            {
                {ViewState.Servers, _serversContainer},
                {ViewState.Logger, _loggerContainer},
                {ViewState.GameConfigurationRaw, _infoContainer},
                {ViewState.GameConfigurationDeserialized, _infoContainer},
                {ViewState.AdsConfiguration, _infoContainer}
            };
        }

        public event Action ServerSelectionCompleted;

        /// <summary>
        /// Enter in any server or mode row runs the same commit as the Start button.
        /// </summary>
        private void ConfigurationOnSubmit()
        {
            Start();
        }

        /// <summary>
        /// Moves one page back and wraps: from Servers (0), -1 becomes Count - 1, the
        /// AdsConfiguration page.
        /// </summary>
        private void LeftButtonOnClicked()
        {
            var current = (int) _current - 1;

            if (current < 0)
                current = _viewStatesDictionary.Count - 1;

            SetState((ViewState) current);
        }

        /// <summary>
        /// Moves one page forward and wraps past the last page back to Servers.
        /// </summary>
        private void RightButtonOnClicked()
        {
            var current = (int) _current + 1;

            if (current >= _viewStatesDictionary.Count)
                current = 0;

            SetState((ViewState) current);
        }

        private void StartButtonOnClicked()
        {
            Start();
        }

        /// <summary>
        /// Always opens on the Servers page; rows are built only on the first call.
        /// </summary>
        public void Show()
        {
            Enabled = true;
            SetState(ViewState.Servers);

            // The prefabs are destroyed after the first build, so returning early here keeps later
            // calls from cloning destroyed objects.
            if (_severConfigurations.Count > 0)
                return;

            GameObject previous = null;

            // Row spacing is 1.1 times the input height, e.g. an input 40 high spaces rows 44
            // apart.
            float inc = _serverPrefab.transform.Find("Input").GetComponent<UISprite>().height*1.1f;

            // Server rows come first and mode rows are chained after the last server row, each
            // placed relative to the previous one.
            foreach (GameConfigurationServer server in _configurationService.Configuration.Servers)
            {
                GameObject inputContainer = CreateServerConfiguration(server);
                inputContainer.SetAfter(SetAfterDirection.Bottom, previous, inc);
                previous = inputContainer.gameObject;
            }

            foreach (GameConfigurationMode mode in _configurationService.Configuration.Modes)
            {
                // Singleplayer modes get no row, since they have no server to choose.
                if (mode.IsSingleplayer)
                    continue;

                GameObject inputContainer = CreateModeConfiguration(mode);
                inputContainer.SetAfter(SetAfterDirection.Bottom, previous, inc);
                previous = inputContainer.gameObject;
            }

            // Guarantees a selected server when the current server matched no row.
            if (!_severConfigurations.Any(i => i.Selected))
                _severConfigurations[0].Selected = true;

            _uiScrollView.Reset();
            // The prefabs are only templates, so they are removed once every row has been cloned.
            UnityEngine.Object.Destroy(_serverPrefab);
            UnityEngine.Object.Destroy(_modePrefab);
        }

        protected virtual void OnServerSelectionCompleted()
        {
            Action handler = ServerSelectionCompleted;
            if (handler != null) handler();
        }

        /// <summary>
        /// Creates a mode row and, when a saved server id exists for the mode, applies it to the
        /// mode model and shows it in the input.
        /// </summary>
        private GameObject CreateModeConfiguration(GameConfigurationMode mode)
        {
            var go = UnityEngine.Object.Instantiate(_modePrefab);
            var configuration = new ModeConfiguration(go, _inputsContainer, mode, (int) _widget.width);
            configuration.Submit += ConfigurationOnSubmit;
            _modeConfigurations.Add(configuration);

            if (_prefsModeServerDictionary.ContainsKey(mode.Id))
            {
                int savedServer = _prefsModeServerDictionary[mode.Id];
                // The input is overwritten only when the saved id still matches a configured
                // server; otherwise it keeps the mode's current server id.
                if (SetModeServer(mode, savedServer))
                {
                    SLogger.Log(LogComponents.GameConfiguration,
                        () => string.Format("{0}: replaced server address from {1} to {2}", mode.Id, mode, savedServer),
                        false);
                    configuration.Input.value = savedServer.ToString();
                }
            }

            return go;
        }

        /// <summary>
        /// Creates a server row, pre-toggled when it is the configuration service's current server,
        /// and applies any saved address override.
        /// </summary>
        private GameObject CreateServerConfiguration(GameConfigurationServer server)
        {
            var go = UnityEngine.Object.Instantiate(_serverPrefab);
            var configuration = new ServerConfiguration(go, _inputsContainer, server, (int) _widget.width,
                server == _configurationService.Server);
            configuration.Submit += ConfigurationOnSubmit;
            _severConfigurations.Add(configuration);

            if (_optionsService.Options.ServerAddresses.ContainsKey(server.Id))
            {
                Couple<string, int> savedServer = _optionsService.Options.ServerAddresses[server.Id];
                SLogger.Log(LogComponents.GameConfiguration,
                    () => string.Format("{0}: replaced server address from {1} to {2}", server.Id, server, savedServer),
                    false);
                // The saved address is written into the server model at once, but DefaultAddress
                // was already captured from the original, so double-click still restores it.
                server.Address = savedServer.First;
                server.Port = savedServer.Second;
                configuration.Input.value = savedServer.ToString();
            }

            return go;
        }

        /// <summary>
        /// Toggles a logger component by flipping its label colour, updates the enabled flags and
        /// saves them to prefs.
        /// </summary>
        private void LogComponentOnClick(UILabel go)
        {
            // The current colour is the state: white means disabled, so a click on a white label
            // enables it.
            bool select = go.color == Color.white;
            go.color = select ? Color.red : Color.white;
            // The enum is recovered from the label text, which the constructor set to the
            // component's name.
            var component = (LogComponents) Enum.Parse(typeof (LogComponents), go.text);

            // Clicking All only recolours every label to match; the flag change below applies the
            // All value itself.
            if (component == LogComponents.All)
            {
                foreach (UILabel label in _components)
                {
                    label.color = go.color;
                }
            }

            // Selecting ORs the flag in, deselecting XORs it out.
            if (select)
                SLogger.EnabledComponents |= component;
            else
                SLogger.EnabledComponents ^= component;

            SLogger.SaveEnabledComponentsToPrefs();
        }

        /// <summary>
        /// Points a mode at the server with the given id and returns true, or true straight away
        /// when it already uses that id; false, with an error logged, when no configured server has
        /// the id.
        /// </summary>
        private bool SetModeServer(GameConfigurationMode mode, int savedServer)
        {
            if (mode.ServerId == savedServer)
                return true;

            GameConfigurationServer matchingServer =
                _configurationService.Configuration.Servers.FirstOrDefault(s => s.Id == savedServer);

            if (matchingServer == null)
            {
                SLogger.LogError(LogComponents.GameConfiguration,
                    "Can't find server with id: " + savedServer, false);
                return false;
            }

            // Both the server reference and its id are updated so the mode stays consistent.
            mode.Server = matchingServer;
            mode.ServerId = savedServer;

            return true;
        }

        /// <summary>
        /// Shows one page and fills the info title and text for the three info pages; Servers and
        /// Logger need no text.
        /// </summary>
        private void SetState(ViewState state)
        {
            _current = state;

            // All containers are turned off before the chosen one is turned on, because the info
            // pages share a container that the loop would otherwise switch off again.
            foreach (KeyValuePair<ViewState, GameObject> kv in _viewStatesDictionary)
                kv.Value.SetActive(false);

            _viewStatesDictionary[state].SetActive(true);

            switch (state)
            {
                case ViewState.GameConfigurationRaw:
                    // Title is the page name split at capitals plus where the configuration came
                    // from, split the same way.
                    _infoTitleLabel.text = string.Format("{0}. Configuration is {1}", state.ToString().SplitByCapitalLetter(),
                        _configurationService.Configuration.GameConfigurationOrigin.ToString().SplitByCapitalLetter());
                    _infoLabel.text = string.Format(@"[7492FF]{0}[-]

[99ff00]Raw Configuration Text:[-]

{1}

[99ff00]", Constants.ConfigurationURL, _configurationService.RawConfigurationText);
                    break;
                case ViewState.GameConfigurationDeserialized:
                    _infoTitleLabel.text =
                        string.Format("{0}. Configuration is {1}", state.ToString().SplitByCapitalLetter(),
                            _configurationService.Configuration.GameConfigurationOrigin.ToString().SplitByCapitalLetter());
                    _infoLabel.text = string.Format(@"[7492FF]Deserialized Configuration:[-]

{0}", _configurationService.Configuration);
                    break;
                case ViewState.AdsConfiguration:
                    _infoTitleLabel.text = string.Format("{0}. Configuration is {1}", state.ToString().SplitByCapitalLetter(),
                        _adsManager.AdsConfigurationState.ToString().SplitByCapitalLetter());

                    string text;

                        // Until the ads configuration has been downloaded its raw text is empty
                        // and a hint is shown instead.
                        if (string.IsNullOrEmpty(_adsManager.RawConfigurationText))
                            text =
                                "Configuration isn't downloaded yet, return to this screen after connect";
                        else
                            text = string.Format(@"[7492FF]{0}[-]

[99ff00]Raw Configuration Text:[-]

{1}", Constants.AdsConfigURL, _adsManager.RawConfigurationText);

                    _infoLabel.text = text;
                    break;
            }

            // Scrolls the info view back to the start so a new page does not open part way down.
            _infoScrollView.ResetPosition();
        }

        /// <summary>
        /// Commits the edits: writes versions and urgency to every server, normalises and checks
        /// addresses, and applies mode server ids; only when every address passed unchanged are the
        /// choices saved and selection completed.
        /// </summary>
        private void Start()
        {
            // Any input that is empty, replaced by a shortcut or rejected clears this, so the view
            // stays open and the substituted text can be checked on the next press.
            bool validated = true;

            var server1 = new Couple<string, int>("test-survival.server.example", 443);

            foreach (ServerConfiguration configuration in _severConfigurations)
            {
                GameConfigurationServer server = configuration.Server;

                // Versions are applied even when the rest fails validation.
                server.CriticalVersion = configuration.CriticalVersion;
                server.RecommendedVersion = configuration.RecommendedVersion;
                server.UpdateUrgency = ClientUpdateUrgency.None;

                // Critical wins over recommended: critical 83 gives Critical, critical 80 with
                // recommended 90 gives Recommended, both 82 or lower give None.
                if (server.CriticalVersion > 82)
                    server.UpdateUrgency = ClientUpdateUrgency.Critical;
                else if (server.RecommendedVersion > 82)
                    server.UpdateUrgency = ClientUpdateUrgency.Recommended;

                // The game type comes from the first mode using this server; a server with no mode
                // is treated as CreativeRentable.
                GameConfigurationMode mode = _configurationService.GetModesByServerId(server.Id).FirstOrDefault();
                GlobalGameType type = mode == null ? GlobalGameType.CreativeRentable : mode.Type;
                UIInput input = configuration.Input;
                Couple<string, int> defaultAddress = configuration.DefaultAddress;
                Couple<string, int> developerServerAddress;

                // The address for the "9" shortcut: the row's own default for CreativeRenewable,
                // Constants.ServerHost on port 443 for the other listed types.
                switch (type)
                {
                    case GlobalGameType.CreativeRenewable:
                        developerServerAddress = defaultAddress;
                        break;
                    case GlobalGameType.Survival:
                    case GlobalGameType.CreativeRentable:
                    case GlobalGameType.OwnedRooms:
                    case GlobalGameType.CreativeEarth:
                        developerServerAddress = new Couple<string, int>(Constants.ServerHost, 443);
                        break;
                    // An unknown type skips this server, leaving its input untouched and
                    // validation unaffected.
                    default:
                        SLogger.LogError(LogComponents.GameConfiguration, string.Format("Unsupported game type: {0}", type), false);
                        continue;
                }

                string text = input.value.Trim();

                // An empty input is refilled with the default address instead of being accepted.
                if (string.IsNullOrEmpty(text))
                {
                    text = defaultAddress.ToString();
                    validated &= false;
                }
                else if (text == "9")
                {
                    // The "9" shortcut swaps in the developer address and sets the server id to
                    // -1, and also the label and every mode input that pointed at it, so the later
                    // mode pass resolves them to this server.
                    text = developerServerAddress.ToString();
                    configuration.Label.text = "-1";

                    foreach (ModeConfiguration m in _modeConfigurations)
                    {
                        if (m.ServerId == server.Id)
                        {
                            m.Input.value = "-1";
                        }
                    }

                    server.Id = -1;

                    validated &= false;
                }
                else if (text == "test" && type == GlobalGameType.Survival)
                {
                    // "test" is only a shortcut for servers of Survival type; elsewhere it falls
                    // through to the host name check.
                    text = server1.ToString();
                    validated &= false;
                }
                else if (!_dnsRegex.IsMatch(text))
                {
                    // A malformed address is reported but left in the input for the user to
                    // correct.
                    _topNotificationService.ShowNotification(string.Format("Uri: {0} is incorrect", text), TopNotificationSource.None, null, true, true, true, false, "", NotificationLevel.Critical);
                    validated &= false;
                }
                // The normalised or substituted text goes back into the input, where the next
                // Start press checks it again.
                input.value = text;
            }

            // Mode ids are applied on every press, validated or not, so one mode row with an
            // unknown id leaves that mode unchanged with only a notification.
            foreach (ModeConfiguration configuration in _modeConfigurations)
            {
                if (!SetModeServer(configuration.Mode, configuration.ServerId))
                {
                    _topNotificationService.ShowNotification(string.Format("Can't find a server with id: {0}", configuration.ServerId), TopNotificationSource.None, null, true, true, true, false, "", NotificationLevel.Critical);
                }
            }

            if (validated)
            {
                // Falls back to the first row when no toggle is on.
                ServerConfiguration selectedInput = _severConfigurations[0];

                foreach (ServerConfiguration configuration in _severConfigurations)
                {
                    var pair = new Couple<string, int>();
                    GameConfigurationServer server = configuration.Server;

                    // Only inputs that parse and differ from the current address change the
                    // server; a match with DefaultAddress removes the saved override, anything
                    // else is stored.
                    if (pair.Parse(configuration.Input.value))
                    {
                        if (pair != server.FullAddress)
                        {
                            server.Address = pair.First;
                            server.Port = pair.Second;

                            if (Equals(pair, configuration.DefaultAddress))
                                _optionsService.Options.ServerAddresses.Remove(server.Id);
                            else
                                _optionsService.Options.ServerAddresses[server.Id] = pair;
                        }
                    }
                    // Later rows win, so with several toggles on, the last selected row decides.
                    if (configuration.Selected)
                        selectedInput = configuration;
                }

                // Passes the options' own dictionary back so the service can persist the edited
                // overrides.
                _optionsService.SetServerAddresses(_optionsService.Options.ServerAddresses);

                // Only modes pointed away from their default server are stored; choosing the
                // default again removes the entry.
                foreach (ModeConfiguration configuration in _modeConfigurations)
                {
                    if (configuration.ServerId == configuration.DefaultServerId)
                    {
                        _prefsModeServerDictionary.Remove(configuration.Mode.Id);
                    }
                    else
                    {
                        _prefsModeServerDictionary[configuration.Mode.Id] = configuration.ServerId;
                    }
                }

                // The mode overrides are written to PlayerPrefs as a semicolon-separated string
                // under "ModeServerDict".
                PlayerPrefs.SetString("ModeServerDict",
                    _prefsModeServerDictionary.ToSemicolonSeparatedString());

                // The first mode served by the chosen server becomes the last played mode; none
                // matching leaves it unchanged.
                ModeConfiguration defaultMode = _modeConfigurations.FirstOrDefault(m => m.ServerId == selectedInput.Server.Id);

                if (defaultMode != null)
                    _optionsService.SetLastPlayedGameConfigurationMode(defaultMode.Mode.Id);

                // The selected server replaces the configuration service's current server; the log
                // records that it differs from the current one.
                if (_configurationService.Server != selectedInput.Server)
                {
                    SLogger.Log(LogComponents.GameConfiguration,
                        () =>
                            string.Format("ConfigurationService.Server and IsUpdateCritical is overridden by SelectServer view to {0}", selectedInput.Server.FullAddress),
                        false);
                }

                ((ConfigurationService) _configurationService).Server = selectedInput.Server;

                // The view hides itself before raising the completion event.
                Enabled = false;
                OnServerSelectionCompleted();
            }
        }
    }
}
