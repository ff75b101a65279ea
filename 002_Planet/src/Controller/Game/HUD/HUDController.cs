/*
 * Runs the in-game HUD for one game session: it builds and shows the HUD panels, swaps them out
 * for modal windows and brings them back, and forwards player actions to listeners as events. Each
 * child component reports Ready and sets a bit in IsReadyFlags. Once the flags equal the module's
 * AllReadyFlags, the HUD applies any banner-ad offset, sets the input dead areas and raises Ready.
 * SetGameType has to run before any of this, because it creates HUDModule. Every secondary window
 * follows one pattern: hide the HUD, show the window, subscribe once to Closed, then unsubscribe
 * and call Show again. Release detaches everything and hands the child controllers back to the
 * caller for disposal.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using Zenject;

using Planet.Ads;
using Planet.Enums;
using Planet.Enums.Store;
using Planet.Enums.View;
using Planet.Enums.View.Store;
using Planet.Model.Inventory;
using Planet.Model.Map;
using Planet.Model.View.Friendship;
using Planet.Scripts.Enums.View;
using Planet.Service.Map;
using Planet.Service.Options;
using Planet.Service.Tools;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.View;
using Planet.View.Game.HUD.Controls;
using Planet.View.Game.HUD.MediaShare;
using Planet.View.Shared.ToolButton;

using protocol;
using Zenjector.Interface;

using Planet.Controller.Game.DebugPanel;
using Planet.Controller.Game.GameMenu;
using Planet.Controller.Game.HUD.ChatMessagesWindow;
using Planet.Controller.Game.HUD.FilterChatWindow;
using Planet.Controller.Game.HUD.FPS;
using Planet.Controller.Game.HUD.MediaShare;
using Planet.Controller.Game.HUD.Nickname;
using Planet.Controller.Game.HUD.Module;
using Planet.Controller.Game.HUD.PositionInfo;
using Planet.Controller.Game.HUD.SystemMessagesWindow;
using Planet.Controller.Game.HUD.TopButtons;
using Planet.Controller.Game.Toolbox;
using Planet.Controller.Game.Windows.ListWindows.PlayersList;
using Planet.Controller.Game.Windows.UserInfoWindow;
using Planet.Controller.Entity;
using Planet.Controller.Friendship;
using Planet.Controller.Shared.AdsTools;
using Planet.Controller.Shared.ControlsHelp;
using Planet.Controller.Shared.Options;
using Planet.Controller.Shared.SpriteDisplayer;
using Planet.Controller.Shared.Windows.ChatInputWindow;
using Planet.Controller.Store;
using Planet.Model.Network.Multiplayer;
using Planet.Model.Options;
using Planet.Service;
using Planet.Service.EntityPool;
using Planet.Service.Friendship;
using Planet.Service.ModalWindowsService;
using Planet.Service.TopNotification;
using Planet.Service.UserInput;
using Planet.Tools.NGUIExtensions;
using Planet.View.Game.HUD;
using Planet.View.UIRootInheritor;
using Planet.Tools.Map;
using static Planet.Tools.SLogger;

namespace Planet.Controller.Game.HUD
{
    /// <summary>
    /// Abstract base for the HUD. Subclasses supply the build-zone notification and can override
    /// ads, media share, dead areas, offsets and how menus and windows react. Wiring is done in the
    /// constructor, and Release is its counterpart.
    /// </summary>
    public abstract class HUDController : IHUDController, IReleasable
    {
        /// <summary>
        /// Local scale given to the toolbox hotbar when the input service registers, whatever the
        /// device.
        /// </summary>
        private const float HotbarScale = 0.6f;
        /// <summary>
        /// Second scale argument to UserInputService.SetScale on every device; iOS tablets also use
        /// it as the first argument.
        /// </summary>
        protected const float JoystickScale = 1.5f;

        public event Action<Color, string> ChatMessageSent;
        public event Action ConnectionRequiredViewClosed;
        public event Action ConnectionRequiredViewShown;
        public event Action<StoreType> StoreTypeShown;
        public event Action<string> InputWindowClosed;
        public event Action<UserInfo> InviteUserSelected;
        public event Action<bool> MainViewsStateChanged;
        public event Action<MediaShareAction> MediaShareActionPerformed;
        public event Action<OptionsItemType> OptionsWindowClosed;
        public event Action QuitMenuItemPressed;
        public event Action Ready;
        public event Action RequestPlayersList;
        public event Action<bool> StateChanged;
        public event Action<UserInfo, long> TeleportToPlayer;
        public event Action ToolboxWindowClosed;
        public event Action<IToolButton, bool> ToolButtonClicked;
        public event Action<bool> UserInputStateChanged;

        /// <summary>
        /// True only while the HUD is shown and the escape handler has set the block flag, so a
        /// hidden HUD never reports itself blocked.
        /// </summary>
        public bool Blocked
        {
            get { return _blocked && IsShown; }
        }

        /// <summary>
        /// Subclasses override this to stop the player from being activated; the base class always
        /// allows it.
        /// </summary>
        public virtual bool CanActivatePlayer
        {
            get { return true; }
        }

        /// <summary>
        /// Latest chunk the player stands in, stored by UpdatePositionInfo before the offset is
        /// removed for display.
        /// </summary>
        public Vector2i CurrentChunkPosition { get; set; }
        /// <summary>
        /// Copied from the toolbox when it reports Ready; stays 0 until then.
        /// </summary>
        public int HotbarSize { get; private set; }

        /// <summary>
        /// The setter copies the value into HUDModule, so HUDModule must exist (SetGameType called)
        /// before the HUD is shown or hidden.
        /// </summary>
        public bool IsShown
        {
            get { return _isShown; }
            private set
            {
                HUDModule.IsShown = value;
                _isShown = value;
            }
        }

        /// <summary>
        /// Tint for chunks that can be rented, and the fallback for any unknown rent status.
        /// </summary>
        private readonly Color _availableColor = new Color32(255, 255, 255, 255);
        /// <summary>
        /// Tint for chunks rented by this player or given as a bonus chunk.
        /// </summary>
        private readonly Color _rentedByCurrentPlayerColor = new Color32(70, 200, 90, 255);
        /// <summary>
        /// Tint for chunks rented by someone else; also used on an owned map when editing is
        /// forbidden.
        /// </summary>
        private readonly Color _rentedByOtherPlayerColor = new Color32(150, 60, 60, 255);
        /// <summary>
        /// Spawn zones share the same RGB as chunks rented by other players.
        /// </summary>
        private readonly Color _spawnZoneColor = new Color32(150, 60, 60, 255);

        protected IAccount Account { get; }
        protected IAdsToolsController AdsToolsController { get; }

        /// <summary>
        /// Map-centre chunk from the last UpdatePositionInfo call, kept for subclasses.
        /// </summary>
        protected Vector2i CentralMapChunkPosition { get; set; }

        protected IControlsView ControlsView { get; private set; }
        protected ICoordinatesOffsetService CoordinatesOffsetService { get; }

        /// <summary>
        /// Screen rectangles where touches and clicks belong to HUD widgets and not to the game
        /// world. A new list is built on each read, so it reflects current widget sizes. Media
        /// share, top buttons and ads are added only when present or enabled.
        /// </summary>
        protected virtual List<Rect> DeadAreas
        {
            get
            {
                var r = new List<Rect>
                {
                    _chatMessagesWindowController.DeadArea,
                    PositionInfoController.DeadArea,
                    ToolboxController.DeadArea
                };
                // Notification widgets can change at runtime, which is why WidgetChanged triggers
                // a dead-area refresh.
                r.AddRange(TopNotificationService.DeadAreas);
                if (MediaShareEnabled)
                    r.Add(MediaShareController.DeadArea);
                // The null check lets this property be read before the top buttons have laid out
                // their areas.
                if (TopButtonsController.DeadAreas != null) r.AddRange(TopButtonsController.DeadAreas);
                if (AdsToolsController != null) r.Add(AdsToolsController.DeadArea);
                return r;
            }
        }

        private readonly IChatMessagesWindowController _chatMessagesWindowController;
        private readonly IDebugPanelController _debugPanelController;
        private readonly IGenericFactory<IHUDModule> _hudModuleFactory;
        private readonly ISpriteDisplayerController _spriteDisplayer;

        /// <summary>
        /// Set by ProcessEscapePressed(bool) and read through Blocked.
        /// </summary>
        private bool _blocked;
        /// <summary>
        /// Null until SetGameType runs; the GameType property logs an error when read before then.
        /// </summary>
        private GameType? _gameType;
        /// <summary>
        /// Direction of the last applied banner offset, so RemoveOffset and ShowMainViews can reset
        /// the same edge to 0.
        /// </summary>
        private OffsetDirection _lastOffsetDirection;
        /// <summary>
        /// Three-state flag for the build-zone notice. Null means the player has not been in a
        /// spawn zone yet, false means they are in one and the notice is pending, and true means it
        /// has already been shown.
        /// </summary>
        private bool? _spawnZoneLeaveMessageShown;
        protected IDelayedStartLauncher DelayedStartLauncher { get; }

        protected ITopNotificationService TopNotificationService;

        /// <summary>
        /// Ad types passed to the ads controller in the constructor; subclasses narrow it.
        /// </summary>
        protected virtual AdsType EnabledAdsTypes
        {
            get { return AdsType.All; }
        }

        private bool _isShown;

        protected IEntityPoolService EntityPoolService { get; }

        /// <summary>
        /// Where the FPS counter is anchored. Touch devices place it under the store and menu
        /// button backgrounds; standalone builds anchor it to the help button background. Both use
        /// a -30 offset on the third side.
        /// </summary>
        protected virtual AnchorAdvanced FPSAnchor
        {
            get
            {
                if (!DeviceInfo.IsStandalone)
                {
                    return new AnchorAdvanced(TopButtonsController.StoreButtonsBackground,
                                              TopButtonsController.MenuButtonsBackground,
                                              TopButtonsController.MenuButtonsBackground,
                                              TopButtonsController.MenuButtonsBackground,
                                              new[]{0, 0, -30, 0},
                                              NGUIExtensions.AnchorRelative.LeftRightBottom);
                }
                return new AnchorAdvanced(TopButtonsController.HelpButtonsBackground,
                                          TopButtonsController.HelpButtonsBackground,
                                          TopButtonsController.HelpButtonsBackground,
                                          TopButtonsController.HelpButtonsBackground,
                                          new[]{0, 0, -30, 0},
                                          NGUIExtensions.AnchorRelative.LeftRightBottom);
            }
        }

        protected IFriendshipService FriendshipService { get; }

        protected IGameMenuController GameMenuController { get; private set; }

        /// <summary>
        /// Reading this before SetGameType logs an error and returns Creative, so code running too
        /// early gets Creative behaviour without failing.
        /// </summary>
        protected GameType GameType
        {
            get
            {
                if (_gameType.HasValue) return _gameType.Value;
                LogError("Accessing HUD.GameType before setting it");
                return GameType.Creative;
            }
        }

        protected IHUDModule HUDModule { get; private set; }

        /// <summary>
        /// -1 means no offset has been applied yet. SetOffset and HUDComponentOnReady treat that
        /// value specially, so any other negative number would break the checks.
        /// </summary>
        protected int LastOffset { get; set; } = -1;
        /// <summary>
        /// Set from the chat window's resize event. While it is true, Show disables user input and
        /// keeps the toolbox hidden.
        /// </summary>
        protected bool IsChatExpanded { get; private set; }

        /// <summary>
        /// Written only once by SetIsOwnedRoom; null until then.
        /// </summary>
        protected bool? IsOwnedRoom { get; private set; }

        /// <summary>
        /// Bit set of child components that have reported Ready. SetOffset clears bits again for
        /// the components it moves.
        /// </summary>
        protected ReadyFlags IsReadyFlags { get; set; }

        protected IMediaShareController MediaShareController { get; private set; }

        /// <summary>
        /// Subclasses return true to create a media-share controller. Otherwise its ready bit is
        /// set at once so readiness doesn't wait for it.
        /// </summary>
        protected virtual bool MediaShareEnabled
        {
            get { return false; }
        }

        protected IOptionsService OptionsService { get; }

        protected IPlayerController PlayerController { get; }


        protected IPositionInfoController PositionInfoController { get; private set; }

        protected ISystemMessagesWindowController SystemMessagesWindowController { get; }

        protected IToolboxController ToolboxController { get; private set; }

        protected ITopButtonsController TopButtonsController { get; private set; }

        protected IUIRootInheritor UIRootInheritor { get; }

        protected IUserInputService UserInputService { get; private set; }

        protected IViewControllerFactory ViewControllerFactory { get; }

        protected IViewStack ViewStack { get; }

        protected IWindowsService WindowsService { get; }

        private IChatInputWindowController _chatInputWindowController;

        private IPlayersListWindowController _playersListController;
        private IControlsHelpController _controlsHelpController;
        private IFPSController _fpsController;
        private IFilterChatWindowController _filterChatWindowController;
        private IUserInfoWindowController _userInfoWindowController;

        private IFriendshipController _friendshipController;
        /// <summary>
        /// Lazy, so the options controller is only built when first used. ToggleStore and Release
        /// check HasValue so they don't build it themselves.
        /// </summary>
        private readonly LazyInject<IOptionsController> _optionsController;

        private INicknameController _nicknameController;

        /// <summary>
        /// Multiplier for bottom banner offsets applied to the toolbox. It is set per device in
        /// UserInputServiceOnRegistered, e.g. a 100 offset becomes 130 on phones.
        /// </summary>
        protected float ScaleToolbox = 1f;

        /// <summary>
        /// Stores the injected services and subscribes to every child event the HUD relies on;
        /// Release removes these subscriptions. The ads, nickname and media-share controllers are
        /// created here through the factory. Ready handlers are hooked before any child can finish
        /// loading.
        /// </summary>
        protected HUDController(
            IViewControllerFactory viewControllerFactory,
            IPositionInfoController positionInfoController,
            IUserInputService userInputService,
            ITopButtonsController topButtonsController,
            IToolboxController toolboxController,
            IChatMessagesWindowController chatMessagesWindowController,
            ISystemMessagesWindowController systemMessagesWindowController,
            IControlsView controlsView,
            IAccount account,
            IWindowsService windowsService,
            IDebugPanelController debugPanelController,
            IPlayerController playerController,
            IGameMenuController gameMenuController,
            IViewStack viewStack,
            IDelayedStartLauncher delayedStartLauncher,
            ITopNotificationService topNotificationService,
            IUIRootInheritor uiRootInheritor,
            IEntityPoolService entityPoolService,
            IFriendshipService friendshipService,
            IToolsService toolsService,
            IOptionsService optionsService,
            ISpriteDisplayerController spriteDisplayer,
            IGenericFactory<IHUDModule> hudModuleFactory,
            LazyInject<IStoreController> lazyStoreController,
            LazyInject<IOptionsController> optionsController)
        {
            ViewControllerFactory = viewControllerFactory;
            PositionInfoController = positionInfoController;
            LazyStoreController = lazyStoreController;
            EntityPoolService = entityPoolService;
            FriendshipService = friendshipService;
            TopNotificationService = topNotificationService;
            // Any change to notification widgets refreshes the input dead areas at once.
            TopNotificationService.WidgetChanged += TopNotificationServiceOnWidgetChanged;
            CoordinatesOffsetService = toolsService.CoordinatesOffsetService;
            ViewStack = viewStack;
            DelayedStartLauncher = delayedStartLauncher;
            UIRootInheritor = uiRootInheritor;
            WindowsService = windowsService;
            ControlsView = controlsView;
            OptionsService = optionsService;
            PlayerController = playerController;
            UserInputService = userInputService;
            TopButtonsController = topButtonsController;
            ToolboxController = toolboxController;
            _chatMessagesWindowController = chatMessagesWindowController;
            SystemMessagesWindowController = systemMessagesWindowController;
            Account = account;
            GameMenuController = gameMenuController;
            AdsToolsController = ViewControllerFactory.CreateAdsToolsController();
            _spriteDisplayer = spriteDisplayer;
            _nicknameController = ViewControllerFactory.CreateNicknameController();
            _hudModuleFactory = hudModuleFactory;
            _optionsController = optionsController;
            // Without media share nothing will ever raise its Ready, so the flag is set
            // immediately. With it, MediaShareControllerOnReady sets the flag later.
            if (!MediaShareEnabled)
            {
                SetMediaShareFlag();
            }
            else
            {
                MediaShareController = viewControllerFactory.CreateMediaShareController();
                MediaShareController.Ready += MediaShareControllerOnReady;
                MediaShareController.ActionPerformed += MediaShareControllerOnActionPerformed;
                // Media share is anchored to the controls view widget, so the controls view must
                // already be set.
                MediaShareController.SetAnchor(ControlsView.Widget.cachedTransform);
            }

            TopButtonsController.DropDownStateChanged += TopButtonsControllerOnDropDownStateChanged;
            TopButtonsController.ButtonClick += TopButtonsViewOnButtonClick;
            TopButtonsController.DropDownItemClicked += TopButtonsControllerOnDropDownItemClicked;

            ToolboxController.InputWindowClosed += ToolboxControllerOnInputWindowClosed;
            ToolboxController.WindowStateChanged += ToolboxControllerOnWindowStateChanged;
            ToolboxController.InventoryToolButtonClicked += ToolboxControllerOnInventoryToolButtonClicked;

            UserInputService.Registered += UserInputServiceOnRegistered;

            _chatMessagesWindowController.Ready += ChatMessagesWindowControllerOnReady;
            ToolboxController.Ready += ToolboxControllerOnReady;
            PositionInfoController.Ready += PositionInfoControllerOnReady;
            UserInputService.Ready += UserInputServiceOnReady;
            TopButtonsController.Ready += TopButtonsControllerOnReady;

            UserInputService.UserInputStateChanged += UserInputServiceOnUserInputStateChanged;
            UserInputService.Select += UserInputServiceOnSelect;
            UserInputService.FlyDown += UserInputServiceOnFlyDown;
            UserInputService.FlyUp += UserInputServiceOnFlyUp;
            UserInputService.FlyModeSet += UserInputServiceOnFlyModeSet;
            UserInputService.Move += UserInputServiceOnMove;
            UserInputService.SneakModeSet += UserInputServiceOnSneakModeSet;

            _chatMessagesWindowController.MessageClicked += ChatMessagesWindowControllerOnMessageClicked;
            _chatMessagesWindowController.ViewAreaShrunk += ChatMessagesWindowControllerOnViewAreaShrunk;
            _chatMessagesWindowController.Resizing += ChatMessagesWindowControllerOnResizing;

            // Allowed ad types must be set before IsEnabled is asked about banners.
            AdsToolsController.SetAllowedAdsTypes(EnabledAdsTypes);
            // Banner handlers are attached only when banners are enabled. Release detaches them
            // either way; removing a handler that was never added does nothing.
            if (AdsToolsController.IsEnabled(AdsType.Banner))
            {
                AdsToolsController.Clicked += AdsToolsControllerOnClicked;
                AdsToolsController.DeadAreaChanged += AdsToolsControllerOnDeadAreaChanged;
                AdsToolsController.BannerAdDisplayed += AdsToolsControllerOnBannerAdDisplayed;
                AdsToolsController.BannerAdHid += AdsToolsControllerOnBannerAdHid;
                AdsToolsController.BannerAdFailedToLoad += AdsToolsControllerOnBannerAdFailedToLoad;
            }

            _spriteDisplayer.SetAnchor(PositionInfoController.Widget);

            _debugPanelController = debugPanelController;
            // The debug panel follows the hotbar, so the toolbox widget must exist when the HUD is
            // built.
            _debugPanelController.SetAnchor(ToolboxController.HotbarWidget.cachedTransform);

            // Virtual, so a subclass override runs here, before the subclass constructor body has
            // run.
            SubscribeOnFriendshipEvents();
        }

        /// <summary>
        /// Called once when the player first steps out of a spawn zone after having been in one;
        /// see UpdatePositionInfo.
        /// </summary>
        protected abstract void ShowBuildZoneNotification();

        /// <summary>
        /// Adds a line to the chat window. Messages in a filtered language are dropped. If sender
        /// data is given it becomes an EnemyInfo that the chat can pass back when the line is
        /// clicked. Normal messages from muted senders are dropped, and friends' names are coloured
        /// green with an NGUI colour tag.
        /// </summary>
        public void AddChatMessage(ChatMessageType messageType, pPlayer neighborPlayerInfo, string mainMessage, string message,
                                   MessageSpriteType messageSpriteType = MessageSpriteType.None, string lang = null)
        {
            // A null or empty language is never filtered.
            if (!string.IsNullOrEmpty(lang) && OptionsService.Options.ChatFilterSelectedItems.Contains(lang)) return;

            EnemyInfo enemyInfo = null;
            if (neighborPlayerInfo != null)
            {
                enemyInfo = new EnemyInfo
                {
                    Id = neighborPlayerInfo.user.id,
                    Name = neighborPlayerInfo.user.nickname,
                    Alive = neighborPlayerInfo.healthSpecified ? neighborPlayerInfo.health > 0 : (bool?)null,
                    IsBurning = neighborPlayerInfo.is_burning,
                    MpPosition = neighborPlayerInfo.position ?? new pMapPosition(),
                    StatusEffectsList = neighborPlayerInfo.status_effects != null
                                            ? neighborPlayerInfo.status_effects.status_effects
                                            : new List<pStatusEffect>(),
                    FriendshipStatus = FriendshipService.GetFriendshipStatus(neighborPlayerInfo.user.id)
                };
                // When an inventory is present, the first item stack is read as the held item, so
                // a present inventory must hold at least one stack.
                if (neighborPlayerInfo.inventory != null)
                {
                    enemyInfo.Item = neighborPlayerInfo.inventory.item_stacks[0].item;
                    enemyInfo.Armor = neighborPlayerInfo.inventory.ToArmorList();
                }
                // -1 stands for "no skin sent"; SetFarPlayersInPlayersList reads the skin without
                // this check.
                if (neighborPlayerInfo.user.skinSpecified) enemyInfo.SkinId = neighborPlayerInfo.user.skin;
                else enemyInfo.SkinId = -1;
            }

            // Mute and friend colouring apply only to normal messages; other message types from
            // the same sender pass through unchanged.
            if (messageType == ChatMessageType.Message && enemyInfo != null)
            {
                if (OptionsService.Options.MutedEnemyIds.Contains(enemyInfo.Id)) return;
                if (enemyInfo.IsFriend) mainMessage = "[00FF00]" + mainMessage;
            }

            _chatMessagesWindowController.Add(messageType, enemyInfo, mainMessage, message, messageSpriteType);
            // A new line can change the chat window's size, so the input dead areas are rebuilt
            // straight away.
            UpdateDeadArea(true);
        }

        public void AddSystemMessage(string message, SystemMessagesType messagesType = SystemMessagesType.Warning,
                                     MessageSpriteType messageSpriteType = MessageSpriteType.None)
        {
            SystemMessagesWindowController.Add(message, messagesType, messageSpriteType);
        }

        public void ClearChatMessages()
        {
            _chatMessagesWindowController.ClearChat();
            UpdateDeadArea(true);
        }

        /// <summary>
        /// Hides the whole HUD including the toolbox. StateChanged(false) is raised only once every
        /// component is ready, which pairs it with the StateChanged(true) that Show raises.
        /// </summary>
        public void Close()
        {
            if (IsReadyFlags == HUDModule.AllReadyFlags) OnHudControllerStateChanged(false);
            _nicknameController.SetEnable(false);
            ToolboxController.Close();
            CloseMainViews();
        }

        public void DeselectAllHotbarButtons()
        {
            ToolboxController.DeselectAllHotbarButtons();
        }

        public void EnableRecordingVideo()
        {
            MediaShareController?.EnableRecordingVideo();
        }

        /// <summary>
        /// Needs HotbarSize from ToolboxControllerOnReady, because the inventory gets that size
        /// before the toolbox is given it. Called any earlier, the hotbar size is 0.
        /// </summary>
        public virtual void Initialize(IInventoryPlayer inventory)
        {
            inventory.SetHotBarSize(HotbarSize);
            ToolboxController.Initialize(inventory);
            // The system messages window is placed relative to the hotbar widget.
            SystemMessagesWindowController.Initialize(2, 1, 5, UIWidget.Pivot.Center, ToolboxController.HotbarWidget);
        }

        /// <summary>
        /// Stores the escape-block state and passes its inverse to the toolbox's inventory block.
        /// </summary>
        public void ProcessEscapePressed(bool value)
        {
            _blocked = value;
            ToolboxController.BlockInventoryShow(!value);
        }

        /// <summary>
        /// Opens the game menu only when the HUD is visible, so escape does nothing while another
        /// window has replaced it.
        /// </summary>
        public void ProcessEscapePressed()
        {
            if (IsShown) ShowGameMenu();
        }

        public void ResetVideoRecording()
        {
            MediaShareController?.ResetVideoRecording();
        }

        public void ScrollChat(float value)
        {
            _chatMessagesWindowController.Scroll(value);
        }

        /// <summary>
        /// Maps the number keys to hotbar slots by their offset from Alpha1, e.g. Alpha3 gives slot
        /// 2. Keys outside Alpha1..Alpha9 throw. An empty slot index is ignored, and the block name
        /// is shown only for a non-empty stack.
        /// </summary>
        public void SelectHotbarItem(KeyCode keyCode)
        {
            if (keyCode < KeyCode.Alpha1 || keyCode > KeyCode.Alpha9)
                throw new ArgumentOutOfRangeException("keyCode");

            IToolButton toolButton = ToolboxController.HotBarGetToolButtonByIndex(keyCode - KeyCode.Alpha1);
            if (toolButton == null) return;

            OnToolButtonClicked(toolButton, true);
            if (!toolButton.ItemStack.IsEmpty) ToolboxController.SetBlockNameText(toolButton.ItemStack.ItemName);
        }

        public void SetBadConnectionSpriteState(bool enabled)
        {
            if (enabled)
            {
                _spriteDisplayer.ShowBadConnectionSprite();
                return;
            }
            _spriteDisplayer.Close();
        }

        /// <summary>
        /// Writes the inverse of the current chat toggle, so each call flips the window between
        /// shown and hidden.
        /// </summary>
        public void UpdateChatMessageWindowState(bool resetSize)
        {
            SetChatMessageWindowState(!_chatMessagesWindowController.Toggle, resetSize);
        }

        /// <summary>
        /// Can be called only once; later calls log an error and are ignored. It creates HUDModule,
        /// which the ready checks, IsShown and the offsets all use, so it must come before any
        /// component reports Ready.
        /// </summary>
        public void SetGameType(GameType value)
        {
            if (_gameType.HasValue)
            {
                LogError("You can't reinitialize GameType");
                return;
            }
            _gameType = value;
            // Single-player games ask the factory for the "Singleplayer" module; every other type
            // passes the other id to CreateOrDefault.
            string moduleId = value.IsSinglePlayer() ? "Singleplayer" : string.Empty;
            HUDModule = _hudModuleFactory.CreateOrDefault(moduleId);
            HUDModule.Initialize(value, ControlsView, UserInputService);
            TopButtonsController.SetGameType(value);
            GameMenuController.SetGameType(value);
        }

        /// <summary>
        /// The first value wins; later calls do nothing.
        /// </summary>
        public virtual void SetIsOwnedRoom(bool isOwnedRoom)
        {
            if (IsOwnedRoom.HasValue) return;
            IsOwnedRoom = isOwnedRoom;
        }

        public void SetSneakMode(bool isSneak)
        {
            ControlsView.IsSneakMode = isSneak;
        }

        /// <summary>
        /// Shows the HUD. If a modal window or a stacked view is open, a plain call does nothing. A
        /// call with initialize=true closes those windows and continues with the one-time setup. A
        /// plain call only redisplays the ad banner. With the chat expanded, game input is disabled
        /// and the toolbox stays hidden, because the chat covers it.
        /// </summary>
        public void Show(bool initialize = false)
        {
            if (WindowsService.IsAnyModalWindowShown || ViewStack.Any())
            {
                if (!initialize) return;
                WindowsService.HideOpenedWindows();
            }

            if (initialize) Initialize();
            else ShowBanner();

            ShowMainViews();
            if (IsChatExpanded) UserInputService.Disable();
            else ToolboxController.Show();

            // The top buttons show whether any chat language filter is active.
            TopButtonsController.SetChatFilteredFlag(OptionsService.Options.ChatFilterSelectedItems.Count > 0);
            _nicknameController.SetEnable(true);
            OnHudControllerStateChanged(true);
        }

        /// <summary>
        /// When chat is off in the options, the chat button opens the friendship window instead.
        /// </summary>
        public void ShowChatWindow()
        {
            if (OptionsService.Options.EnableChat)
            {
                Hide();
                ChatInputWindowController.ShowChatInput();
                // Subscribed after the window is shown; the Closed handler removes the
                // subscription, so each opening adds exactly one handler.
                ChatInputWindowController.Closed += ChatInputWindowControllerOnClosed;
                return;
            }
            ShowFriendshipController();
        }

        public void ShowControlsHelp()
        {
            Hide();
            ControlsHelpController.Show(true);
            ControlsHelpController.Closed += ControlsHelpControllerOnClosed;
        }

        /// <summary>
        /// long.MinValue is the default player id and means no particular player;
        /// TopNotificationControllerOnClicked and PrivateChat pass a real id.
        /// </summary>
        public void ShowFriendshipController(long playerId = long.MinValue)
        {
            Hide();
            // Opening the window clears the friendship badge on the top buttons.
            TopButtonsController.SetFriendshipNotification(false);
            FriendshipController.Show(playerId, false);
            FriendshipController.Closed += FriendshipControllerOnClosed;
            FriendshipController.InviteUserSelected += FriendshipControllerOnInviteUserSelected;
        }

        /// <summary>
        /// The inventory opens only while game input is enabled or a toolbox window is already
        /// open.
        /// </summary>
        public void ShowInventory()
        {
            if (UserInputService.Enabled || ToolboxController.WindowIsShowing)
                ToolboxController.ShowInventory();
        }

        public void ShowServerMessage(string message)
        {
            Hide();
            WindowsService.MessageWindowController.ShowServerMessage(message);
            WindowsService.MessageWindowController.Closed += ServerMessageClosed;
        }

        public void ShowSignWindow()
        {
            CloseMainViews();
            ToolboxController.ShowSignWindow();
        }

        /// <summary>
        /// Opens the store and raises ConnectionRequiredViewShown. Every exit either waits for
        /// StoreControllerOnClosed or OptionsControllerOnClosed to raise the matching closed event,
        /// or raises it here. With the store disabled on this platform, a plain store request opens
        /// the options window, and a purchase request just restores the HUD.
        /// </summary>
        public virtual void ShowStore(int shopId = 0, string storeName = null, ClientProductType? productType = null)
        {
            Hide();
            if (string.IsNullOrEmpty(storeName)) storeName = LangResources.Store.Name;
            OnConnectionRequiredViewShown();

            bool purchaseProduct = productType.HasValue;
            if (PlatformDependentConstants.StoreEnabled)
            {
                StoreController.Closed += StoreControllerOnClosed;
                // When a product type is given, the store opens on the remove-ads purchase.
                if (purchaseProduct)
                {
                    StoreController.ShowAndPurchaseProductType(ClientProductType.RemoveAds);
                    return;
                }
                StoreController.ShowProductStore(shopId, storeName);
                return;
            }

            if (!purchaseProduct)
            {
                ShowOptions();
                return;
            }
            Show();
            OnConnectionRequiredViewClosed();
        }

        /// <summary>
        /// Closes the help window if open; otherwise opens it, but only while the HUD is visible.
        /// </summary>
        public void ToggleControlsHelp()
        {
            if (ControlsHelpController.IsShown)
            {
                ControlsHelpController.Close();
                return;
            }
            if (IsShown) ShowControlsHelp();
        }

        /// <summary>
        /// Blocked while any modal window is up, so the hotkey can't stack the friends window over
        /// one.
        /// </summary>
        public void ToggleFriendsListWindow()
        {
            if (WindowsService.IsAnyModalWindowShown) return;
            if (FriendshipController.IsShown)
            {
                FriendshipController.Close();
                return;
            }
            if (IsShown) ShowFriendshipController();
        }

        public void TogglePlayersListWindow()
        {
            if (WindowsService.IsAnyModalWindowShown) return;
            if (PlayersListWindowController.IsShown)
            {
                PlayersListWindowController.Close();
                return;
            }
            if (IsShown) ShowPlayersListWindow();
        }

        /// <summary>
        /// Checks HasValue first so pressing the toggle never creates the store or options
        /// controller just to ask whether it is shown. When the store is disabled on this platform,
        /// ShowStore opens options, so this also closes options.
        /// </summary>
        public void ToggleStore()
        {
            if (LazyStoreController.HasValue && StoreController.IsShown)
            {
                StoreController.Close();
                return;
            }
            if (_optionsController.HasValue && OptionsController.IsShown)
            {
                OptionsController.Close();
                return;
            }
            if (IsShown) ShowStore();
        }

        public void UpdateAndSelectHotBarSlot(int slot, bool isSelect = true)
        {
            ToolboxController.UpdateAndSelectHotBarSlot(slot, isSelect);
        }

        public void UpdateHotBar()
        {
            ToolboxController.UpdateHotBar();
        }

        /// <summary>
        /// On an owned map the colour changes only when editing is forbidden, and the current tint
        /// is left as it is otherwise. On other maps the colour follows the chunk's rent status.
        /// </summary>
        public void UpdateHUDColor(ChunkRentStatus currentChunkRentStatus, bool isOwnedMap, bool isMapEditForbidden)
        {
            if (isOwnedMap)
            {
                if (isMapEditForbidden) SetComponentsColor(_rentedByOtherPlayerColor);
                return;
            }
            SetComponentsColor(GetRentabilityHudColor(currentChunkRentStatus));
        }

        public void UpdateInventory()
        {
            ToolboxController.UpdateInventory();
        }

        /// <summary>
        /// Builds the players list's far-player entries. Unlike AddChatMessage, it reads inventory
        /// and its first item stack without a null check, so each far player must carry an
        /// inventory with at least one stack.
        /// </summary>
        public void SetFarPlayersInPlayersList(List<pPlayer> farPlayerInfos)
        {
            var farPlayers = new List<EnemyInfo>();
            foreach (pPlayer player in farPlayerInfos)
            {
                farPlayers.Add(new EnemyInfo
                {
                    Id = player.user.id,
                    SkinId = player.user.skin,
                    Armor = player.inventory.ToArmorList(),
                    Name = player.user.nickname,
                    Alive = player.healthSpecified ? player.health > 0 : (bool?)null,
                    IsBurning = player.is_burning,
                    Item = player.inventory.item_stacks[0].item,
                    MpPosition = player.position ?? new pMapPosition(),
                    StatusEffectsList = player.status_effects != null
                                            ? player.status_effects.status_effects
                                            : new List<pStatusEffect>(),
                    FriendshipStatus = FriendshipService.GetFriendshipStatus(player.user.id)
                });
            }
            PlayersListWindowController.SetFarPlayers(farPlayers);
        }

        /// <summary>
        /// Updates the compass and displayed chunk every call. Debug positions and the spawn-zone
        /// check run only when the player moved to a different block.
        /// </summary>
        public void UpdatePositionInfo(float yaw, Vector2i centralMapChunkPosition, Vector2i chunkPosition,
                                       Vector3i localPosition, ChunkRentStatus rentStatus, bool changedBlock)
        {
            CurrentChunkPosition = chunkPosition;
            CentralMapChunkPosition = centralMapChunkPosition;
            // The displayed chunk has the coordinate offset removed; CurrentChunkPosition keeps
            // the raw value.
            Vector2i displayedChunkPosition = CoordinatesOffsetService.RemoveOffset(chunkPosition);
            PositionInfoController.Update(CardinalDirectionsExtensions.GetCardinalDirectionByRotation(yaw), displayedChunkPosition);
            if (!changedBlock) return;

            if (DeviceInfo.IsDebugBuild)
                PositionInfoController.UpdateLocalAndWorldPosition(localPosition,
                    Chunk.ToWorldPosition(displayedChunkPosition, localPosition));

            // Being in a spawn zone arms the notice again. The notice only fires for a player who
            // has been in a spawn zone, because the flag starts as null.
            if (rentStatus == ChunkRentStatus.SpawnZone)
            {
                _spawnZoneLeaveMessageShown = false;
                return;
            }

            // Example: spawn zone sets the flag to false. The first changed block outside sets it
            // to true and shows the notice once. Later blocks outside do nothing until the player
            // re-enters a spawn zone.
            if (_spawnZoneLeaveMessageShown.HasValue && !_spawnZoneLeaveMessageShown.Value)
            {
                _spawnZoneLeaveMessageShown = true;
                ShowBuildZoneNotification();
            }
        }

        /// <summary>
        /// Ends the HUD's life. It stops delayed actions, clears game-type bindings on lazily
        /// created controllers that exist, and removes the constructor's and the windows'
        /// subscriptions. It also clears most public events and returns the child controllers so
        /// the caller can release them. Each listed controller must implement IReleasable, or the
        /// cast throws. Afterwards the references are null and the instance can't be used.
        /// </summary>
        public virtual IList<IReleasable> Release()
        {
            _spriteDisplayer.Close();
            PositionInfoController.SetOffset(0);
            ControlsView.IsSneakMode = false;
            DelayedStartLauncher.StopAll();
            // Only controllers that already exist are touched, so releasing never creates one.
            if (_optionsController.HasValue) OptionsController.SetCurrentGameType(null, false);
            if (LazyStoreController.HasValue)
            {
                LazyStoreController.Value.SetGameType(null);
                LazyStoreController.Value.StoreTypeShown -= OnStoreTypeStoreShow;
            }

            UserInputService.Registered -= UserInputServiceOnRegistered;
            TopButtonsController.DropDownStateChanged -= TopButtonsControllerOnDropDownStateChanged;
            TopButtonsController.ButtonClick -= TopButtonsViewOnButtonClick;
            TopButtonsController.DropDownItemClicked -= TopButtonsControllerOnDropDownItemClicked;
            TopButtonsController.Ready -= TopButtonsControllerOnReady;

            _chatMessagesWindowController.MessageClicked -= ChatMessagesWindowControllerOnMessageClicked;
            _chatMessagesWindowController.ViewAreaShrunk -= ChatMessagesWindowControllerOnViewAreaShrunk;
            _chatMessagesWindowController.Ready -= ChatMessagesWindowControllerOnReady;
            _chatMessagesWindowController.Resizing -= ChatMessagesWindowControllerOnResizing;

            UserInputService.Ready -= UserInputServiceOnReady;
            UserInputService.Select -= UserInputServiceOnSelect;
            UserInputService.FlyDown -= UserInputServiceOnFlyDown;
            UserInputService.FlyUp -= UserInputServiceOnFlyUp;
            UserInputService.FlyModeSet -= UserInputServiceOnFlyModeSet;
            UserInputService.Move -= UserInputServiceOnMove;
            UserInputService.SneakModeSet -= UserInputServiceOnSneakModeSet;
            UserInputService.UserInputStateChanged -= UserInputServiceOnUserInputStateChanged;

            PositionInfoController.Ready -= PositionInfoControllerOnReady;

            if (MediaShareController != null)
            {
                MediaShareController.Ready -= MediaShareControllerOnReady;
                MediaShareController.ActionPerformed -= MediaShareControllerOnActionPerformed;
            }

            AdsToolsController.Clicked -= AdsToolsControllerOnClicked;
            AdsToolsController.DeadAreaChanged -= AdsToolsControllerOnDeadAreaChanged;
            AdsToolsController.BannerAdDisplayed -= AdsToolsControllerOnBannerAdDisplayed;
            AdsToolsController.BannerAdHid -= AdsToolsControllerOnBannerAdHid;
            AdsToolsController.BannerAdFailedToLoad -= AdsToolsControllerOnBannerAdFailedToLoad;

            if (FriendshipService != null)
            {
                FriendshipService.Chatted -= FriendshipServiceOnChatted;
                FriendshipService.FriendshipReplied -= FriendshipServiceOnFriendshipReplied;
                FriendshipService.FriendshipRequested -= FriendshipServiceOnFriendshipRequested;
                FriendshipService.PermissionsChangeRequested -= FriendshipServiceOnPermissionsChangeRequested;
                TopNotificationService.TopNotificationClicked -= TopNotificationControllerOnClicked;
                // The field is checked directly because the FriendshipController property would
                // create a controller just to unsubscribe from it.
                if (_friendshipController != null)
                    FriendshipController.Closed -= FriendshipControllerOnClosed;
            }

            TopNotificationService.WidgetChanged -= TopNotificationServiceOnWidgetChanged;
            TopNotificationService.Close();
            // Cleared after closing, so any later notification call on this instance fails.
            TopNotificationService = null;
            _chatMessagesWindowController.ClearChat();

            StoreTypeShown = null;
            RequestPlayersList = null;
            OptionsWindowClosed = null;
            ChatMessageSent = null;
            MainViewsStateChanged = null;
            QuitMenuItemPressed = null;
            Ready = null;
            ToolButtonClicked = null;
            StateChanged = null;
            TeleportToPlayer = null;
            MediaShareActionPerformed = null;
            UserInputStateChanged = null;

            var releasables = new List<IReleasable>
            {
                (IReleasable)ToolboxController,
                (IReleasable)UserInputService,
                (IReleasable)GameMenuController,
                (IReleasable)TopButtonsController,
                (IReleasable)ControlsView,
                (IReleasable)PositionInfoController
            };
            // Lazily created windows are handed back only if they were ever created, and their
            // fields are cleared so the properties won't return the released objects.
            if (_playersListController != null)
            {
                releasables.Add((IReleasable)_playersListController);
                _playersListController = null;
            }
            if (_userInfoWindowController != null)
            {
                releasables.Add((IReleasable)_userInfoWindowController);
                _userInfoWindowController = null;
            }
            if (_nicknameController != null)
            {
                releasables.Add((IReleasable)_nicknameController);
                _nicknameController = null;
            }
            if (MediaShareController != null)
            {
                releasables.Add((IReleasable)MediaShareController);
                MediaShareController = null;
            }

            TopButtonsController = null;
            ControlsView = null;
            ToolboxController = null;
            GameMenuController = null;
            UserInputService = null;
            PositionInfoController = null;
            return releasables;
        }

        /// <summary>
        /// The close button is shown only over a visible HUD.
        /// </summary>
        private void AdsToolsControllerOnBannerAdDisplayed(Vector2i closeButtonPosition)
        {
            if (!IsShown) return;
            AdsToolsController.ShowCloseButton(closeButtonPosition);
        }

        /// <summary>
        /// A failed or hidden banner takes its offset away so the HUD moves back to the screen
        /// edge.
        /// </summary>
        private void AdsToolsControllerOnBannerAdFailedToLoad()
        {
            RemoveOffset();
        }

        private void AdsToolsControllerOnBannerAdHid()
        {
            RemoveOffset();
        }

        /// <summary>
        /// Tapping the banner shuts every stacked view and the HUD, then opens the remove-ads
        /// purchase.
        /// </summary>
        private void AdsToolsControllerOnClicked()
        {
            if (!IsShown) return;
            ViewStack.Clear();
            Close();
            ShowStore(productType: ClientProductType.RemoveAds);
        }

        private void AdsToolsControllerOnDeadAreaChanged()
        {
            if (!IsShown) return;
            UpdateDeadArea(true);
        }

        /// <summary>
        /// Always restores the HUD first. Only a confirmed, non-blank message is sent. Sending also
        /// shows the chat window if it was hidden, so the player sees their own message.
        /// </summary>
        private void ChatInputWindowControllerOnClosed(WindowButtonType windowButtonType, string message, Color color)
        {
            ChatInputWindowController.Closed -= ChatInputWindowControllerOnClosed;
            Show();
            if (windowButtonType != WindowButtonType.Positive) return;
            if (string.IsNullOrEmpty(message) || message.Trim() == string.Empty) return;
            AnalyticsWrapper.LogEvent("ChatMessageSent");

            if (!_chatMessagesWindowController.Toggle) SetChatMessageWindowState(true);

            OnChatMessageSent(color, message);
        }

        /// <summary>
        /// Clicks on lines without sender data or on the player's own lines are ignored. Otherwise
        /// the user-info window opens and the HUD hides.
        /// </summary>
        private void ChatMessagesWindowControllerOnMessageClicked(EnemyInfo enemyInfo)
        {
            if (enemyInfo == null || enemyInfo.Id == Account.PlayerId) return;

            UserInfoWindowController.Show(enemyInfo, UserInfoShowSource.Chat);
            UserInfoWindowController.Closed += UserInfoWindowControllerOnClosed;

            Hide();
        }

        /// <summary>
        /// Single-player games never set the Chat bit, so readiness there depends on the module's
        /// AllReadyFlags for that game type.
        /// </summary>
        private void ChatMessagesWindowControllerOnReady()
        {
            if (GameType.IsSinglePlayer()) return;

            Log(LogComponents.GUI, () => "ChatMessagesWindowControllerOnReady");
            IsReadyFlags |= ReadyFlags.Chat;
            HUDComponentOnReady();
        }

        /// <summary>
        /// Collapsing the chat (state true) brings back the toolbox and debug panel; expanding it
        /// hides both. The new chat size is pushed into the input dead areas. Ignored while the HUD
        /// is hidden.
        /// </summary>
        protected virtual void ChatMessagesWindowControllerOnResizing(bool state)
        {
            if (!IsShown) return;
            IsChatExpanded = !state;
            SetUserInputDeadAreas();
            if (state)
            {
                ToolboxController.Show();
                _debugPanelController.ShowView();
            }
            else
            {
                ToolboxController.Close();
                _debugPanelController.Close();
            }
            OnMainViewsStateChanged(state);
        }

        private void ChatMessagesWindowControllerOnViewAreaShrunk()
        {
            SetChatMessageWindowState(false);
        }

        private void ControlsHelpControllerOnClosed()
        {
            ControlsHelpController.Closed -= ControlsHelpControllerOnClosed;
            Show();
        }

        private void FilterChatWindowControllerOnClosed()
        {
            FilterChatWindowController.Closed -= FilterChatWindowControllerOnClosed;
            Show();
        }

        /// <summary>
        /// A null user means the window was closed without choosing anyone, so the HUD returns. A
        /// chosen user triggers a teleport, which either restores the HUD itself or leaves it to
        /// the teleport listener.
        /// </summary>
        private void FriendshipControllerOnClosed(UserInfo userInfo)
        {
            FriendshipController.Closed -= FriendshipControllerOnClosed;
            FriendshipController.InviteUserSelected -= FriendshipControllerOnInviteUserSelected;
            if (userInfo == null)
            {
                Show();
                return;
            }

            OnTeleportToPlayer(userInfo, userInfo.Id, "Friendship Window");
        }

        private void FriendshipControllerOnInviteUserSelected(UserInfo userInfo)
        {
            InviteUserSelected?.Invoke(userInfo);
        }

        private void FriendshipServiceOnPermissionsChangeRequested(pUser userInfo)
        {
            // The badge is set only while the friends window is closed; an open window already
            // shows the request.
            if (FriendshipWindowIsShown) return;
            TopButtonsController.SetFriendshipNotification(true);
        }

        /// <summary>
        /// One-shot: the handler unsubscribes itself before acting on the pressed button.
        /// </summary>
        protected void GameMenuControllerOnClosed(GameMenuButtonType gameMenuButtonType)
        {
            GameMenuController.Closed -= GameMenuControllerOnClosed;

            string eventName = "GameMenuView";
            Dictionary<string, string> eventValues = new Dictionary<string, string> { { "button", gameMenuButtonType.ToString() } };
            AnalyticsWrapper.LogEventWithParameters(eventName, eventValues);

            ProcessGameMenuButtonPressed(gameMenuButtonType);
        }

        private void MediaShareControllerOnActionPerformed(MediaShareAction mediaShareAction)
        {
            OnMediaShareActionPerformed(mediaShareAction);
        }

        /// <summary>
        /// Runs only when media share is enabled, so the bit is set here and not in the
        /// constructor.
        /// </summary>
        private void MediaShareControllerOnReady()
        {
            SetMediaShareFlag();
            HUDComponentOnReady();
        }

        private void OnStoreTypeStoreShow(StoreType storeType)
        {
            StoreTypeShown?.Invoke(storeType);
        }

        /// <summary>
        /// Returns early while the skin list is showing, so the subscription stays active for the
        /// real close. The listeners hear about changed options before the HUD reapplies them with
        /// initialize=false.
        /// </summary>
        protected virtual void OptionsControllerOnClosed(OptionsItemType changedOptions, bool skinListWasShown)
        {
            if (skinListWasShown) return;

            OptionsController.Closed -= OptionsControllerOnClosed;
            OnOptionsWindowClosed(changedOptions);
            Show();
            OptionsInitialize(changedOptions, false);

            OnConnectionRequiredViewClosed();
        }

        /// <summary>
        /// Unhooks the window's events. Positive opens the user info for the chosen player while
        /// the list stays open. Negative restores the HUD. Neutral switches to the friendship
        /// window. Any other button value throws.
        /// </summary>
        private void PlayersListWindowControllerOnClosed(WindowButtonType windowButtonType, EnemyInfo enemyInfo)
        {
            PlayersListWindowController.RequestPlayersList -= PlayersListWindowControllerOnRequestPlayersList;
            PlayersListWindowController.Closed -= PlayersListWindowControllerOnClosed;

            switch (windowButtonType)
            {
                case WindowButtonType.Positive:
                    UserInfoWindowController.Show(enemyInfo, UserInfoShowSource.PlayersListWindow);
                    UserInfoWindowController.Closed += UserInfoWindowControllerOnClosed;
                    break;

                case WindowButtonType.Negative:
                    Show();
                    break;

                case WindowButtonType.Neutral:
                    ShowFriendshipController();
                    break;

                default:
                    throw new ArgumentOutOfRangeException("windowButtonType");
            }
        }

        private void PlayersListWindowControllerOnRequestPlayersList()
        {
            OnRequestPlayersList();
        }

        private void PositionInfoControllerOnReady()
        {
            Log(LogComponents.GUI, () => "PositionInfoControllerOnReady");
            IsReadyFlags |= ReadyFlags.PositionInfo;
            HUDComponentOnReady();
        }

        private void ServerMessageClosed()
        {
            WindowsService.MessageWindowController.Closed -= ServerMessageClosed;
            Show();
        }

        /// <summary>
        /// Any action other than Close is logged, then handled the same way as Close.
        /// </summary>
        protected virtual void StoreControllerOnClosed(StoreControllerActionType storeControllerActionType)
        {
            StoreController.Closed -= StoreControllerOnClosed;
            if (storeControllerActionType != StoreControllerActionType.Close)
                LogWarning(() => $"Such StoreControllerActionType {storeControllerActionType} isn't supported");
            Show();
            OnConnectionRequiredViewClosed();
        }

        private void ToolboxControllerOnInputWindowClosed(string text)
        {
            InputWindowClosed?.Invoke(text);
        }

        private void ToolboxControllerOnInventoryToolButtonClicked(IToolButton toolButton, bool hotbarClicked)
        {
            HideDropDowns();
            OnToolButtonClicked(toolButton, hotbarClicked);
        }

        /// <summary>
        /// The hotbar size is taken before HUDComponentOnReady so Initialize(inventory) can use it.
        /// </summary>
        private void ToolboxControllerOnReady()
        {
            IsReadyFlags |= ReadyFlags.Toolbox;
            HotbarSize = ToolboxController.HotbarSize;
            SetRightOrLeftHandMode();
            Log(LogComponents.GUI, () => $"ToolboxControllerOnReady. HotbarSize = {HotbarSize}");
            HUDComponentOnReady();
        }

        /// <summary>
        /// An open toolbox window hides the main views; when it closes, listeners are told and the
        /// views return.
        /// </summary>
        protected virtual void ToolboxControllerOnWindowStateChanged(bool state)
        {
            if (state)
            {
                CloseMainViews();
                return;
            }
            OnToolboxWindowClosed();
            ShowMainViews();
        }

        private void TopButtonsControllerOnDropDownItemClicked(ChatButtonType chatButtonType)
        {
            switch (chatButtonType)
            {
                case ChatButtonType.Show:
                    SetChatMessageWindowState(true);
                    break;

                case ChatButtonType.Hide:
                    SetChatMessageWindowState(false);
                    break;

                case ChatButtonType.Clear:
                    ClearChatMessages();
                    break;

                case ChatButtonType.Filter:
                    Hide();
                    FilterChatWindowController.ShowView();
                    FilterChatWindowController.Closed += FilterChatWindowControllerOnClosed;
                    break;

                case ChatButtonType.Friendship:
                    ShowFriendshipController();
                    break;

                default:
                    throw new ArgumentOutOfRangeException("chatButtonType", chatButtonType, null);
            }
        }

        /// <summary>
        /// Dead areas are rebuilt at once when a drop-down opens and after a delay when it closes;
        /// see UpdateDeadArea.
        /// </summary>
        protected virtual void TopButtonsControllerOnDropDownStateChanged(bool state)
        {
            UpdateDeadArea(state);
        }

        private void TopButtonsControllerOnReady()
        {
            Log(LogComponents.GUI, () => "TopButtonsControllerOnReady");
            IsReadyFlags |= ReadyFlags.TopButtons;
            HUDComponentOnReady();
        }

        /// <summary>
        /// ToggleChat is accepted and does nothing here; unknown button types throw.
        /// </summary>
        private void TopButtonsViewOnButtonClick(TopButtonsButtonType buttonType)
        {
            switch (buttonType)
            {
                case TopButtonsButtonType.Menu:
                    ShowGameMenu();
                    break;

                case TopButtonsButtonType.Chat:
                    ShowChatWindow();
                    break;

                case TopButtonsButtonType.Store:
                case TopButtonsButtonType.StoreStand:
                    ShowStore();
                    break;

                case TopButtonsButtonType.Help:
                    ShowControlsHelp();
                    break;

                case TopButtonsButtonType.PlayersList:
                    string eventName = "PositionInfoView";
                    Dictionary<string, string> eventValues = new Dictionary<string, string> { { "click", "TeleportButton" } };
                    AnalyticsWrapper.LogEventWithParameters(eventName, eventValues);

                    ShowPlayersListWindow();
                    break;

                case TopButtonsButtonType.Camera:
                    CameraChange();
                    break;

                case TopButtonsButtonType.ToggleChat:
                    break;

                default:
                    throw new ArgumentOutOfRangeException("buttonType");
            }
        }

        private void TopNotificationServiceOnWidgetChanged()
        {
            UpdateDeadArea(true);
        }

        /// <summary>
        /// Closes the players list when leaving it for good, that is on teleport or on a friend
        /// action by a known contact. Positive teleports. Neutral with Approved opens private chat,
        /// and with Pending returns to the HUD. Negative, or Neutral with no friendship, returns to
        /// where the window was opened: the players list is re-hooked without being shown again, or
        /// else the HUD is shown.
        /// </summary>
        private void UserInfoWindowControllerOnClosed(WindowButtonType button, long playerId, string nickname,
            UserInfoShowSource showSource)
        {
            UserInfoWindowController.Closed -= UserInfoWindowControllerOnClosed;
            FriendshipStatus friendshipStatus = FriendshipService.GetFriendshipStatus(playerId);
            if (button == WindowButtonType.Positive ||
                button == WindowButtonType.Neutral && friendshipStatus != FriendshipStatus.None)
            {
                if (showSource == UserInfoShowSource.PlayersListWindow)
                {
                    PlayersListWindowController.Close();
                }
            }
            switch (button)
            {
                case WindowButtonType.Positive:
                    // The user info is passed only when the id is a known friendship user;
                    // otherwise null goes with the id.
                    OnTeleportToPlayer(FriendshipService.AllUsers.ContainsKey(playerId)
                        ? FriendshipService.AllUsers[playerId]
                            : null, playerId, showSource.ToString());
                    return;

                case WindowButtonType.Neutral:
                    switch (friendshipStatus)
                    {
                        case FriendshipStatus.None:
                            break;
                        case FriendshipStatus.Approved:
                            PrivateChat(playerId);
                            return;
                        case FriendshipStatus.Pending:
                            Show();
                            return;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                    break;
            }

            if (showSource == UserInfoShowSource.PlayersListWindow) ShowPlayersListWindow(true);
            else Show();
        }

        /// <summary>
        /// Movement and flight inputs close any open top-button drop-down, so a drop-down doesn't
        /// stay over the world while the player moves.
        /// </summary>
        private void UserInputServiceOnFlyDown(bool state)
        {
            HideDropDowns();
        }

        private void UserInputServiceOnFlyModeSet(bool state)
        {
            HideDropDowns();
        }

        private void UserInputServiceOnFlyUp(bool state)
        {
            HideDropDowns();
        }

        private void UserInputServiceOnMove(Vector2 vector2)
        {
            HideDropDowns();
        }

        /// <summary>
        /// One-shot: the handler unsubscribes itself. Standalone survival and tutorial games anchor
        /// the hotbar along the bottom; other standalone games place it beside the controls widget.
        /// Touch builds anchor it next to the joystick, so ControlsView must be an
        /// ITouchControlsView there.
        /// </summary>
        protected void UserInputServiceOnReady()
        {
            UserInputService.Ready -= UserInputServiceOnReady;

            AnchorAdvanced anchor;
            if (DeviceInfo.IsStandalone)
            {
                anchor = GameType.IsSurvival() || GameType == GameType.Tutorial
                             ? new AnchorAdvanced(UIRootInheritor.Transform,
                                                  new[] {20, -20, 10, 90},
                                                  NGUIExtensions.AnchorRelative.LeftRightBottom)
                             : new AnchorAdvanced(UIRootInheritor.Transform,
                                                  ControlsView.Widget.cachedTransform,
                                                  UIRootInheritor.Transform,
                                                  UIRootInheritor.Transform,
                                                  new[] {10, -5, 10, 90},
                                                  NGUIExtensions.AnchorRelative.BottomLeft);
            }
            else
            {
                anchor = new AnchorAdvanced(((ITouchControlsView)ControlsView).Joystick.Transform.Transform,
                                            ControlsView.Widget.cachedTransform,
                                            UIRootInheritor.Transform,
                                            UIRootInheritor.Transform,
                                            new[] {0, -6, 10, 90},
                                            NGUIExtensions.AnchorRelative.RightLeftBottomBottom);
            }
            ToolboxController.SetHotbarAnchor(anchor, SystemMessagesWindowController.Widget);
        }

        /// <summary>
        /// Chooses scales per device. iOS tablets get joystick 1.5, toolbox 1.6 and top buttons
        /// 0.8. Other tablets get 1, 1 and 1.3. Standalone gets toolbox 1.4, top buttons 0.75 and
        /// position info 0.75. Phones get toolbox 1.3 and top buttons 1.3.
        /// </summary>
        protected virtual void UserInputServiceOnRegistered()
        {
            float joystickScale = 1f;
            float portraitScale = 1.3f;
            if (DeviceInfo.IsTablet)
            {
                ScaleToolbox = 1f;
                if (DeviceInfo.Platform == DeviceInfo.PlatformType.iOS)
                {
                    joystickScale = JoystickScale;
                    ScaleToolbox = 1.6f;
                    portraitScale = 0.8f;
                }
            }
            else if (DeviceInfo.IsStandalone)
            {
                ScaleToolbox = 1.4f;
                portraitScale = 0.75f;
                PositionInfoController.SetScale(0.75f);
            }
            else
            {
                ScaleToolbox = 1.3f;
            }

            TopButtonsController.SetScale(portraitScale);
            ToolboxController.HotbarLocalScale = HotbarScale;
            UserInputService.SetScale(joystickScale, JoystickScale);
        }

        /// <summary>
        /// Only presses count, and split control mode is left out.
        /// </summary>
        private void UserInputServiceOnSelect(bool state, Vector2 vector2)
        {
            if (!state) return;
            if (OptionsService.Options.IsSplitControlMode) return;
            HideDropDowns();
        }

        private void UserInputServiceOnSneakModeSet(bool state)
        {
            HideDropDowns();
        }

        private void UserInputServiceOnUserInputStateChanged(bool state)
        {
            UserInputStateChanged?.Invoke(state);
        }

        /// <summary>
        /// Sets IsShown false before hiding the panels. The controls view is closed only on
        /// standalone builds, and the FPS counter only when enabled, so closing doesn't create an
        /// FPS controller.
        /// </summary>
        protected virtual void CloseMainViews()
        {
            IsShown = false;
            if (DeviceInfo.IsStandalone)
                ControlsView.Close();

            TopButtonsController.Close();
            TopNotificationService.Close();

            PositionInfoController.Close();
            _chatMessagesWindowController.Close();
            SystemMessagesWindowController.Close();
            _debugPanelController.Close();
            MediaShareController?.Close();

            if (OptionsService.Options.EnableFPS)
                FPSController.Close();

            OnMainViewsStateChanged(false);
        }

        /// <summary>
        /// Blocks an offset of 0 while banners are enabled, so a banner's space is not removed
        /// while ads can still show.
        /// </summary>
        protected virtual bool DontRemoveOffsetCondition(int offset)
        {
            return offset == 0 && AdsToolsController.BannerAdsEnabled;
        }

        /// <summary>
        /// Closes only a visible HUD, so the StateChanged and MainViewsStateChanged events are not
        /// raised twice.
        /// </summary>
        protected void Hide()
        {
            if (!IsShown) return;
            Close();
        }

        protected virtual void HideDropDowns()
        {
            TopButtonsController.HideDropDown();
        }

        /// <summary>
        /// Runs after each component Ready and passes only once every bit is set. The first time,
        /// when a banner is configured, it applies the banner offset instead of raising Ready.
        /// SetOffset clears the moved components' bits, so this passes again only after their Ready
        /// handlers run, and then, with LastOffset set, it raises Ready.
        /// </summary>
        protected virtual void HUDComponentOnReady()
        {
            if (IsReadyFlags != HUDModule.AllReadyFlags) return;

            if (AdsToolsController.BannerAdsEnabled && AdsToolsController.BannerConfiguration != null &&
                LastOffset == -1)
            {
                SetOffset(AdsToolsController.BannerConfiguration.First, AdsToolsController.BannerConfiguration.Second);
            }
            else
            {
                SetUserInputDeadAreas();
                TopButtonsController.SetParentalControl(!OptionsService.Options.EnableChat);
                OnReady();
            }
        }

        protected virtual void OnConnectionRequiredViewClosed()
        {
            ConnectionRequiredViewClosed?.Invoke();
        }

        protected virtual void OnConnectionRequiredViewShown()
        {
            ConnectionRequiredViewShown?.Invoke();
        }

        /// <summary>
        /// Reapplies options to the controls. A full pass, as on first Show, turns the chat window
        /// on if chat is enabled. Chat enabling is reapplied only for later changes, not during
        /// initialisation. FPS is shown or closed only when its flag changed, and closing skips a
        /// controller that was never created.
        /// </summary>
        protected virtual void OptionsInitialize(OptionsItemType changedOptions = OptionsItemType.All, bool initialize = true)
        {
            UserInputService.SetJoystickVisibility(!OptionsService.Options.HideMovePad);
            // The aiming cross is shown only in split control mode and only when the camera is not
            // in third person.
            ControlsView.EnableCross(OptionsService.Options.IsSplitControlMode && !(PlayerController.PlayerCameraMode == PlayerViewMode.ThirdPersonMode));
            UserInputService.SetSplitControlMode(OptionsService.Options.IsSplitControlMode);

            if (changedOptions == OptionsItemType.All)
            {
                if (OptionsService.Options.EnableChat)
                {
                    if (!_chatMessagesWindowController.Toggle) SetChatMessageWindowState(true);
                }
            }

            if (changedOptions.HasFlagFast(OptionsItemType.EnableChat) && !initialize)
            {
                if (!OptionsService.Options.EnableChat) _chatMessagesWindowController.ClearChat();
                TopButtonsController.SetParentalControl(!OptionsService.Options.EnableChat);
            }

            if (changedOptions.HasFlagFast(OptionsItemType.EnableFPS))
            {
                if (OptionsService.Options.EnableFPS)
                {
                    FPSController.SetAnchor(FPSAnchor);
                    FPSController.ShowView();
                }
                else if (_fpsController != null)
                {
                    FPSController.Close();
                }
            }

            // Handedness depends on the toolbox layout, so it is reapplied only once all
            // components are ready.
            if (IsReadyFlags == HUDModule.AllReadyFlags) SetRightOrLeftHandMode();
        }

        protected virtual void ProcessGameMenuButtonPressed(GameMenuButtonType gameMenuButtonType)
        {
            switch (gameMenuButtonType)
            {
                case GameMenuButtonType.Back:
                    Show();
                    break;

                case GameMenuButtonType.PlayerList:
                    ShowPlayersListWindow();
                    break;

                case GameMenuButtonType.Options:
                    ShowOptions();
                    break;

                case GameMenuButtonType.Quit:
                    // In single player the HUD is shown again before the quit request; recording
                    // stops in every game type.
                    if (GameType.IsSinglePlayer() && gameMenuButtonType == GameMenuButtonType.Quit)
                        Show();
                    MediaShareController?.StopRecording();
                    OnQuitMenuItemPressed();
                    break;
                default:
                    throw new ArgumentOutOfRangeException("gameMenuButtonType");
            }
        }

        protected virtual void SetComponentsColor(Color color)
        {
            PositionInfoController.UpdateHudColors(color);
            TopButtonsController.UpdateHudColors(color);
            ToolboxController.SetColor(color);
        }

        /// <summary>
        /// Moves HUD panels away from a banner on the top or bottom edge. It returns early when no
        /// offset was ever applied and banners are off, or on the blocked zero case. It always
        /// resizes the ad background, and skips the rest if the offset has not changed. Moving a
        /// panel clears its ready bit.
        /// </summary>
        protected virtual void SetOffset(int offset, OffsetDirection offsetDirection)
        {
            if (LastOffset == -1 && !AdsToolsController.BannerAdsEnabled) return;
            if (DontRemoveOffsetCondition(offset)) return;
            AdsToolsController.SetBackgroundSize(offset, offsetDirection);
            if (LastOffset == offset) return;
            LastOffset = offset;
            switch (offsetDirection)
            {
                case OffsetDirection.Top:
                    IsReadyFlags &= ~(ReadyFlags.PositionInfo | ReadyFlags.TopButtons);
                    PositionInfoController.SetOffset(offset);
                    TopButtonsController.SetOffset(offset);
                    break;

                case OffsetDirection.Bottom:
                    IsReadyFlags &= ~(ReadyFlags.Toolbox);
                    // Example: a bottom offset of 100 with ScaleToolbox 1.4 moves the toolbox by
                    // 140, while input areas move by 100.
                    ToolboxController.SetOffset((int)(offset * ScaleToolbox));
                    UserInputService.SetOffset(offset);
                    break;

                default:
                    LogError(LogComponents.GUI, $"Unsupported OffsetDirection.{offsetDirection}!");
                    break;
            }
            // The chat is moved only in modes whose AllReadyFlags include the Chat bit.
            if (HUDModule.AllReadyFlags.HasFlagFast(ReadyFlags.Chat))
            {
                IsReadyFlags &= ~(ReadyFlags.Chat);
                _chatMessagesWindowController.SetOffset(LastOffset);
            }

            _lastOffsetDirection = offsetDirection;
            if (!DeviceInfo.IsTablet)
            {
                // Media share gets only a yes/no offset, and not on tablets.
                MediaShareController?.SetOffset(offset > 0);
            }
        }

        protected virtual void ShowBanner()
        {
            AdsToolsController.ShowBanner();
        }

        protected virtual void ShowGameMenu()
        {
            Hide();
            GameMenuController.Closed += GameMenuControllerOnClosed;
            GameMenuController.ShowView();
        }

        /// <summary>
        /// A second call without closing in between is logged and ignored, so each panel is shown
        /// once. When all components are ready it reapplies the banner offset, or resets to 0 along
        /// the last used edge. The debug panel and MainViewsStateChanged(true) are held back while
        /// the chat is expanded.
        /// </summary>
        protected virtual void ShowMainViews()
        {
            if (IsShown)
            {
                LogError("Invoke ShowMainViews twice!!!");
                return;
            }

            IsShown = true;

            PositionInfoController.ShowView();
            TopButtonsController.ShowView();
            _chatMessagesWindowController.ShowView();
            SystemMessagesWindowController.ShowView();
            if (DeviceInfo.IsStandalone)
                ControlsView.Show();
            else if (MediaShareEnabled)
                MediaShareController.ShowView();
            if (OptionsService.Options.EnableFPS) FPSController.ShowView();

            if (IsReadyFlags == HUDModule.AllReadyFlags)
            {
                if (AdsToolsController.BannerAdsEnabled && AdsToolsController.BannerConfiguration != null)
                {
                    SetOffset(AdsToolsController.BannerConfiguration.First, AdsToolsController.BannerConfiguration.Second);
                }
                else
                {
                    // If no offset was ever applied, the direction comes from the banner
                    // configuration so the zero offset goes to the right edge.
                    if (_lastOffsetDirection == OffsetDirection.None && AdsToolsController.BannerConfiguration != null)
                        _lastOffsetDirection = AdsToolsController
                            .BannerConfiguration.Second;
                    SetOffset(0, _lastOffsetDirection);
                }
            }

            if (!IsChatExpanded)
            {
                OnMainViewsStateChanged(true);
                _debugPanelController.ShowView();
            }
        }

        protected virtual void ShowOptions(OptionsGroupType groupType = OptionsGroupType.Profile)
        {
            Hide();
            OptionsController.ShowAndSelectGroup(groupType, true);
            OptionsController.Closed += OptionsControllerOnClosed;
        }

        /// <summary>
        /// With back=true the list window is only re-hooked, not shown again; this is used when
        /// returning from the user-info window opened from it.
        /// </summary>
        protected void ShowPlayersListWindow(bool back = false)
        {
            Hide();
            PlayersListWindowController.Closed += PlayersListWindowControllerOnClosed;
            PlayersListWindowController.RequestPlayersList += PlayersListWindowControllerOnRequestPlayersList;
            if (!back)
                PlayersListWindowController.Show();
        }

        protected virtual void SubscribeOnFriendshipEvents()
        {
            FriendshipService.Chatted += FriendshipServiceOnChatted;
            FriendshipService.FriendshipReplied += FriendshipServiceOnFriendshipReplied;
            FriendshipService.FriendshipRequested += FriendshipServiceOnFriendshipRequested;
            FriendshipService.PermissionsChangeRequested += FriendshipServiceOnPermissionsChangeRequested;
            TopNotificationService.TopNotificationClicked += TopNotificationControllerOnClicked;
        }

        /// <summary>
        /// Immediate mode rebuilds dead areas now; otherwise the rebuild waits 50 on the delayed
        /// launcher, giving a drop-down time to close first.
        /// </summary>
        protected void UpdateDeadArea(bool immediate)
        {
            if (immediate)
            {
                SetUserInputDeadAreas();
                return;
            }
            DelayedStartLauncher.PerformAction(SetUserInputDeadAreas, 50);
        }

        private Color GetRentabilityHudColor(ChunkRentStatus rentStatus)
        {
            switch (rentStatus)
            {
                case ChunkRentStatus.AvailableForRent:
                    return _availableColor;
                case ChunkRentStatus.RentedByCurrentPlayer:
                case ChunkRentStatus.BonusChunk:
                    return _rentedByCurrentPlayerColor;
                case ChunkRentStatus.RentedByOtherPlayer:
                    return _rentedByOtherPlayerColor;
                case ChunkRentStatus.SpawnZone:
                    return _spawnZoneColor;
                default:
                    return _availableColor;
            }
        }

        /// <summary>
        /// One-time layout done by Show(initialize: true). It applies every option, resets the
        /// toolbox and sizes the chat window. The chat's right bound is the screen width less the
        /// controls widget and its anchor gap. Its bottom is the screen height less the scaled chat
        /// button bar. Its maximum height subtracts the joystick height. ControlsView must be an
        /// ITouchControlsView or the cast throws.
        /// </summary>
        private void Initialize()
        {
            OptionsInitialize();
            ToolboxController.Reset();

            UISprite chatButtonsBackground = TopButtonsController.ChatButtonsBackground;
            int top = Mathf.FloorToInt(Tools.Tools.NGUIScreenResolution.X * 0.47f);

            int right = Mathf.FloorToInt(Tools.Tools.NGUIScreenResolution.X - ControlsView.Widget.width -
                                         Mathf.Abs(ControlsView.Widget.rightAnchor.absolute));

            int bottom = Mathf.FloorToInt(Tools.Tools.NGUIScreenResolution.Z -
                                          chatButtonsBackground.height *
                                          TopButtonsController.View.GetLocalScale().x);

            var joystick = ((ITouchControlsView)ControlsView).Joystick;
            // The joystick size is divided by its local scale before the result is converted to
            // screen pixels.
            int maxHeight = Mathf.FloorToInt((bottom - joystick.Size.y / joystick.Transform.LocalScale.y).ToScreenPixels());
            int maxWidth = Mathf.CeilToInt(joystick.Size.x);

            var anchor = new AnchorAdvanced(chatButtonsBackground.cachedTransform,
                                            chatButtonsBackground.cachedTransform,
                                            joystick.Transform.Transform,
                                            chatButtonsBackground.cachedTransform, new[]
                                            {
                                                0,
                                                Mathf.CeilToInt(top),
                                                0, 0
                                            },
                                            NGUIExtensions.AnchorRelative.LeftTopBottom);

            var bounds = new Vector2(right, bottom);
            _chatMessagesWindowController.Initialize(top, maxWidth, bounds, maxHeight, anchor);
            PositionInfoController.EnablePrivilegeLabel(Account.IsPrivilegeStatus);
        }

        private void OnRequestPlayersList()
        {
            RequestPlayersList?.Invoke();
        }

        private void OnToolboxWindowClosed()
        {
            ToolboxWindowClosed?.Invoke();
        }

        private void PrivateChat(long playerId)
        {
            ShowFriendshipController(playerId);
        }

        /// <summary>
        /// Only acts while the HUD is shown. It resets to 0 along the last used edge and hides the
        /// banner close button.
        /// </summary>
        private void RemoveOffset()
        {
            if (!IsShown) return;
            SetOffset(0, _lastOffsetDirection);
            AdsToolsController?.HideCloseButton();
        }
    
        /// <summary>
        /// Keeps the top-button drop-down, the chat window toggle and the chat input dead area in
        /// step, and records the change in analytics.
        /// </summary>
        private void SetChatMessageWindowState(bool state, bool resetSize = true)
        {
            TopButtonsController.UpdateChatDropDown(state ? ChatButtonType.Show : ChatButtonType.Hide);
            _chatMessagesWindowController.Toggle = state;
            UserInputService.SetChatDeadAreaEnabled(state);
            if (resetSize)
                _chatMessagesWindowController.ResetSize();
            string eventName = TopButtonsButtonType.ToggleChat.ToString();
            Dictionary<string, string> eventValues = new Dictionary<string, string> { { "state", state.ToString() } };
            AnalyticsWrapper.LogEventWithParameters(eventName, eventValues);
        }

        private void SetMediaShareFlag()
        {
            Log(LogComponents.GUI, () => "MediaShareControllerOnReady");
            IsReadyFlags |= ReadyFlags.MediaShare;
        }

        private void SetRightOrLeftHandMode()
        {
            UserInputService.SetLeftHandMode(OptionsService.Options.IsLeftHandedMode);
            ToolboxController.SetLeftHandMode(OptionsService.Options.IsLeftHandedMode);
        }

        /// <summary>
        /// Does nothing until every component is ready. The last top-button dead area is passed on
        /// its own beside the full list.
        /// </summary>
        private void SetUserInputDeadAreas()
        {
            if (IsReadyFlags != HUDModule.AllReadyFlags) return;

            if (TopButtonsController.DeadAreas == null)
            {
                LogError(LogComponents.GUI, "TopButtonsController.DeadAreas == null. This shouldn't happen!");
                return;
            }

            UserInputService.SetDeadAreas(DeadAreas, TopButtonsController.DeadAreas.Last());
        }

        private void OnOptionsWindowClosed(OptionsItemType changedOptions)
        {
            OptionsWindowClosed?.Invoke(changedOptions);
        }

        private void OnHudControllerStateChanged(bool enable)
        {
            StateChanged?.Invoke(enable);
        }

        private void OnChatMessageSent(Color color, string message)
        {
            ChatMessageSent?.Invoke(color, message);
        }

        private void OnMediaShareActionPerformed(MediaShareAction obj)
        {
            MediaShareActionPerformed?.Invoke(obj);
        }

        private void OnQuitMenuItemPressed()
        {
            QuitMenuItemPressed?.Invoke();
        }

        private void OnReady()
        {
            Ready?.Invoke();
        }

        private void OnToolButtonClicked(IToolButton toolButton, bool hotbarClicked)
        {
            ToolButtonClicked?.Invoke(toolButton, hotbarClicked);
        }

        protected void OnMainViewsStateChanged(bool state)
        {
            MainViewsStateChanged?.Invoke(state);
        }

        /// <summary>
        /// Teleport is refused for known friendship users who are neither online nor away: a
        /// critical notice is shown and the HUD restored. Ids that aren't in the friendship list
        /// pass straight to the TeleportToPlayer listeners.
        /// </summary>
        protected virtual void OnTeleportToPlayer(UserInfo userInfo, long playerId, string showSource)
        {
            if (FriendshipService.AllUsers.ContainsKey(playerId) &&
                !FriendshipService.IsFriendOnlineOrAway(playerId))
            {
                TopNotificationService.ShowFriendshipNotification(LangResources.Friendship.TeleportOnlyOnlineUsers,
                                                                    long.MinValue,
                                                                    true, true, NotificationLevel.Critical);
                Show();
                return;
            }
            string eventName = "TeleportToPlayer";
            var eventValues = new Dictionary<string, string> { { "Source", $"User Info Window from {showSource}" } };
            AnalyticsWrapper.LogEventWithParameters(eventName, eventValues);
            TeleportToPlayer?.Invoke(userInfo, playerId);
        }

        /// <summary>
        /// Moves the third-person camera distance one step. It shows the new distance, or the
        /// first-person notice, and raises OptionsWindowClosed with the camera flags so listeners
        /// apply the change as if options had closed.
        /// </summary>
        private void CameraChange()
        {
            HideDropDowns();
            OptionsService.IncrementThirdPersonCameraDistance(true);
            string message = OptionsService.Options.EnableThirdPersonCamera
                                 ? $"{LangResources.Options.ThirdPersonNotification} {GameConstants.ThirdCameraDistanceValues[OptionsService.Options.ThirdPersonCameraDistance]}"
                                 : LangResources.Options.FirstPersonNotification;

            TopNotificationService.ShowNotification(message,
                                                    TopNotificationSource.None,
                                                    null,
                                                    nguiFont: true,
                                                    enqueue: true,
                                                    sound: true,
                                                    priority: true,
                                                    notificationLevel: NotificationLevel.Critical);
            OnOptionsWindowClosed(OptionsItemType.EnableThirdPersonCamera |
                                  OptionsItemType.ThirdPersonCameraDistance);
        }

        /// <summary>
        /// Only friendship notifications carrying a long player id open the friendship window, and
        /// only over a visible HUD.
        /// </summary>
        protected virtual void TopNotificationControllerOnClicked(TopNotificationSource source, object metadata)
        {
            if (!IsShown) return;
            if (source == TopNotificationSource.Friendship)
            {
                if (metadata is long playerId)
                {
                    ShowFriendshipController(playerId);
                }
            }
        }

        /// <summary>
        /// Created on first use with the game type's name; Release returns it and clears the field.
        /// </summary>
        protected IPlayersListWindowController PlayersListWindowController
        {
            get
            {
                return _playersListController ??
                       (_playersListController =
                        ViewControllerFactory.CreatePlayersListViewController(GameType.ToString()));
            }
        }

        private IChatInputWindowController ChatInputWindowController
        {
            get
            {
                return _chatInputWindowController ??
                       (_chatInputWindowController = ViewControllerFactory.CreateChatInputWindowController());
            }
        }

        protected IControlsHelpController ControlsHelpController
        {
            get
            {
                return _controlsHelpController ??
                       (_controlsHelpController = ViewControllerFactory.CreateControlsHelpController());
            }
        }

        protected IFPSController FPSController
        {
            get
            {
                return _fpsController ?? (_fpsController = ViewControllerFactory.CreateFPSController());
            }
        }

        private IFilterChatWindowController FilterChatWindowController
        {
            get
            {
                return _filterChatWindowController ??
                       (_filterChatWindowController = ViewControllerFactory.CreateFilterChatWindowController());
            }
        }

        protected IUserInfoWindowController UserInfoWindowController
        {
            get
            {
                return _userInfoWindowController ??
                       (_userInfoWindowController =
                        ViewControllerFactory.CreateUserInfoWindowController(GameType));
            }
        }

        protected LazyInject<IStoreController> LazyStoreController { get; }

        /// <summary>
        /// The first read creates the store through LazyInject. It gives the store the inventory
        /// item counter and game type, and forwards its StoreTypeShown event. Later reads return
        /// the same instance.
        /// </summary>
        protected IStoreController StoreController
        {
            get
            {
                if (!LazyStoreController.HasValue)
                {
                    LazyStoreController.Value.SetGetItemCountFunc(PlayerController.InventoryController.GetItemCount);
                    LazyStoreController.Value.SetGameType(GameType);
                    LazyStoreController.Value.StoreTypeShown += OnStoreTypeStoreShow;
                }
                return LazyStoreController.Value;
            }
        }

        protected IFriendshipController FriendshipController
        {
            get
            {
                return _friendshipController ??
                       (_friendshipController = ViewControllerFactory.CreateFriendshipController());
            }
        }

        /// <summary>
        /// Reads the field so checking visibility never creates the friendship controller.
        /// </summary>
        private bool FriendshipWindowIsShown
        {
            get { return _friendshipController != null && _friendshipController.IsShown; }
        }

        /// <summary>
        /// The first read creates the options controller and gives it the current game type.
        /// </summary>
        protected virtual IOptionsController OptionsController
        {
            get
            {
                if (!_optionsController.HasValue)
                    _optionsController.Value.SetCurrentGameType(GameType, false);
                return _optionsController.Value;
            }
        }

        private void FriendshipServiceOnFriendshipRequested(pUser userInfo,
                                                            FriendPermissions requestedPermissions)
        {
            if (FriendshipWindowIsShown) return;
            TopButtonsController.SetFriendshipNotification(true);
        }

        private void FriendshipServiceOnFriendshipReplied(pUser userInfo, bool isAccepted,
                                                          FriendPermissions approvedPermissions)
        {
            if (FriendshipWindowIsShown) return;
            TopButtonsController.SetFriendshipNotification(true);
        }

        /// <summary>
        /// A message that is the player's own, or from an id not in the friendship list, is logged
        /// and leaves the badge unchanged.
        /// </summary>
        private void FriendshipServiceOnChatted(long userId, string message, bool isMine)
        {
            if (FriendshipWindowIsShown) return;
            if (isMine)
            {
                LogError(LogComponents.Friendship, "Message can't be mine here");
                return;
            }
            if (!FriendshipService.AllUsers.ContainsKey(userId))
            {
                LogError(LogComponents.Friendship, "Can't find friend with such id");
                return;
            }
            TopButtonsController.SetFriendshipNotification(true);
        }
    }
}
