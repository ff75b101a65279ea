using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Model.Map;
using Planet.Model.Options;
using Planet.Scripts.Enums.View;
using Planet.Service.EntityPool;
using Planet.Service.Friendship;
using Planet.Service.ModalWindowsService;
using Planet.Service.Options;
using Planet.Service.Tools;
using Planet.Service.TopNotification;
using Planet.Service.UserInput;
using Planet.Tools;
using Planet.Tools.Map;
using Planet.View;
using Planet.View.Game.HUD.Controls;
using Planet.View.Shared.ToolButton;
using Planet.View.UIRootInheritor;
using Zenjector.Interface;
using Planet.Controller.Entity;
using Planet.Controller.Game.DebugPanel;
using Planet.Controller.Game.GameMenu;
using Planet.Controller.Game.HUD.ChatMessagesWindow;
using Planet.Controller.Game.HUD.Module;
using Planet.Controller.Game.HUD.PositionInfo;
using Planet.Controller.Game.HUD.SystemMessagesWindow;
using Planet.Controller.Game.HUD.TopButtons;
using Planet.Controller.Game.HUD.TTL;
using Planet.Controller.Game.RentChunk;
using Planet.Controller.Game.Toolbox;
using Planet.Controller.Game.Windows.ListWindows.RentedChunksListWindow;
using Planet.Controller.Game.Windows.MapWindow;
using Planet.Controller.Shared.Options;
using Planet.Controller.Shared.SpriteDisplayer;
using Planet.Controller.Store;

namespace Planet.Controller.Game.HUD
{
    /// <summary>
    /// Creative HUD: the common HUD plus chunk renting (the rent-time widget with its drop-down,
    /// the rent window and the rented chunks list), the world map and the fly indicator. The rent
    /// and map windows replace the HUD while shown and bring it back when they close; their
    /// choices go out through the events, with chunk positions as the game process expects them
    /// (the rent window's selection still carries the coordinate offset, the list's and the map's
    /// do not).
    /// </summary>
    public class CreativeHUDController : HUDController, ICreativeHUDController
    {
        private readonly ICreativeToolboxController _toolboxController;
        private readonly ITTLController _ttlController;

        private IRentChunkWindowController _rentChunkWindowController;
        private IRentedChunksListWindowController _rentedChunksListWindowController;
        private IMapWindowController _mapWindowController;

        private bool _chunkRentEnabled;

        public CreativeHUDController(
            IViewControllerFactory viewControllerFactory,
            IPositionInfoController positionInfoController,
            IUserInputService userInputService,
            ITopButtonsController topButtonsController,
            ICreativeToolboxController toolboxController,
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
            : base(viewControllerFactory, positionInfoController, userInputService, topButtonsController,
                toolboxController, chatMessagesWindowController, systemMessagesWindowController, controlsView,
                account, windowsService, debugPanelController, playerController, gameMenuController, viewStack,
                delayedStartLauncher, topNotificationService, uiRootInheritor, entityPoolService, friendshipService,
                toolsService, optionsService, spriteDisplayer, hudModuleFactory, lazyStoreController,
                optionsController)
        {
            _toolboxController = toolboxController;

            // The widget is created here because the rent setter and ShowMainViews use it
            // unconditionally; the windows below are created on first use.
            _ttlController = ViewControllerFactory.CreateTTLController();
            _ttlController.SetAnchor(PositionInfoController.Widget);
            // Both handlers come off again in Release.
            _ttlController.DropDownItemClicked += TTLControllerOnDropDownItemClicked;
            _ttlController.DropDownStateChange += TTLControllerOnDropDownStateChange;
        }

        public event Action<bool> HighlightChunkClicked;
        public event Action<List<Vector2i>> RemoveChunkRent;
        public event Action RentChunkClosed;
        public event Action RentChunkDisplayed;
        public event Action<int, List<Vector2i>, bool> RentChunksClicked;
        public event Action<Vector2i, string> RentedChunkTitleChanged;
        public event Action<Vector2i> TeleportToChunk;
        public event Action TeleportToSpawn;

        /// <summary>
        /// The rent-time widget is shown only on maps where chunks can be rented.
        /// </summary>
        public bool ChunkRentEnabled
        {
            get { return _chunkRentEnabled; }
            set
            {
                _chunkRentEnabled = value;
                _ttlController.SetIsMapRentableState(value);
                // Disabling closes the widget at once; enabling shows it only while the HUD is
                // shown, otherwise ShowMainViews shows it later.
                if (!value)
                    _ttlController.Close();
                else if (IsShown)
                    _ttlController.ShowView();
            }
        }

        protected override List<Rect> DeadAreas
        {
            get
            {
                // The widget's area counts as dead only while renting is enabled.
                var deadAreas = base.DeadAreas;
                if (ChunkRentEnabled)
                    deadAreas.Add(_ttlController.DeadArea);
                return deadAreas;
            }
        }

        private IRentChunkWindowController RentChunkWindowController
        {
            get
            {
                // The window's own events are subscribed once, at creation, and removed in
                // Release; Closed is instead attached on each show.
                if (_rentChunkWindowController == null)
                {
                    _rentChunkWindowController = ViewControllerFactory.CreateRentChunkController();
                    _rentChunkWindowController.RentChunksClicked += RentChunkWindowControllerOnRentChunksClicked;
                    _rentChunkWindowController.ChunkListButtonClicked += RentChunkWindowControllerOnChunkListButtonClicked;
                    _rentChunkWindowController.GotoStoreSelected += RentChunkWindowControllerOnGotoStoreSelected;
                }
                return _rentChunkWindowController;
            }
        }

        private IRentedChunksListWindowController RentedChunksListWindowController
        {
            get
            {
                // Created on first use; Closed is attached on each show and detached in its
                // handler.
                return _rentedChunksListWindowController ??
                       (_rentedChunksListWindowController = ViewControllerFactory.CreateRentedChunksListWindowController());
            }
        }

        private IMapWindowController MapWindowController
        {
            get { return _mapWindowController ?? (_mapWindowController = ViewControllerFactory.CreateMapViewController()); }
        }

        public void DeselectHotbarButton(IToolButton button)
        {
            _toolboxController.DeselectHotbarButton(button);
        }

        public void EnableManualHighlighting(bool enable)
        {
            _ttlController.EnableManualHighlighting(enable);
        }

        public void ProcessRentChunkSucceededEvent()
        {
            // Forwarded only to a window that exists; going through the property would create one
            // just for this.
            if (_rentChunkWindowController != null)
                _rentChunkWindowController.ProcessRentChunkSucceededEvent();
        }

        public void RefreshChunkRentability(IChunk chunk)
        {
            if (_rentChunkWindowController != null && _rentChunkWindowController.IsShown)
                _rentChunkWindowController.RefreshChunkRentability(chunk);
        }

        /// <summary>
        /// An open rent window is rebuilt around the new centre with the player's selection kept.
        /// </summary>
        public void RefreshRentChunkWindow(Vector2i centralChunk)
        {
            CentralMapChunkPosition = centralChunk;
            if (_rentChunkWindowController != null && _rentChunkWindowController.IsShown)
                _rentChunkWindowController.Show(centralChunk, CurrentChunkPosition, PlayerController.CurrentRotationY, true);
        }

        public override IList<IReleasable> Release()
        {
            // Handlers and subscribers are dropped before release so nothing released still holds
            // this HUD.
            _ttlController.DropDownItemClicked -= TTLControllerOnDropDownItemClicked;
            _ttlController.DropDownStateChange -= TTLControllerOnDropDownStateChange;

            HighlightChunkClicked = null;
            RemoveChunkRent = null;
            RentChunkClosed = null;
            RentChunkDisplayed = null;
            RentChunksClicked = null;
            RentedChunkTitleChanged = null;
            TeleportToChunk = null;
            TeleportToSpawn = null;

            var releasables = base.Release();
            releasables.Add(_ttlController);
            if (_rentChunkWindowController != null)
            {
                _rentChunkWindowController.RentChunksClicked -= RentChunkWindowControllerOnRentChunksClicked;
                _rentChunkWindowController.ChunkListButtonClicked -= RentChunkWindowControllerOnChunkListButtonClicked;
                _rentChunkWindowController.GotoStoreSelected -= RentChunkWindowControllerOnGotoStoreSelected;
                releasables.Add(_rentChunkWindowController);
            }
            if (_rentedChunksListWindowController != null)
                releasables.Add(_rentedChunksListWindowController);
            if (_mapWindowController != null)
                releasables.Add(_mapWindowController);

            // Cleared so a later use creates new windows rather than reaching released ones.
            _rentChunkWindowController = null;
            _rentedChunksListWindowController = null;
            _mapWindowController = null;
            return releasables;
        }

        /// <summary>
        /// Opens the rent window around the map centre. selectedChunks, when given, starts the
        /// window with that selection and its slider; otherwise restoreSelectedChunks keeps the last
        /// selection.
        /// </summary>
        public void ShowRentChunkWindow(bool restoreSelectedChunks = false, List<IChunk> selectedChunks = null)
        {
            // Reading the property creates the window on the first call. The early return for a
            // shown window also keeps Closed from being attached twice.
            if (!ChunkRentEnabled || RentChunkWindowController.IsShown)
                return;

            Hide();
            // Detached again in the close handler, or when the window hands over to the chunk
            // list.
            RentChunkWindowController.Closed += RentChunkWindowControllerOnClosed;
            // A given selection takes precedence, and restoreSelectedChunks is ignored.
            if (selectedChunks != null)
                RentChunkWindowController.Show(CentralMapChunkPosition, CurrentChunkPosition, PlayerController.CurrentRotationY, selectedChunks);
            else
                RentChunkWindowController.Show(CentralMapChunkPosition, CurrentChunkPosition, PlayerController.CurrentRotationY, restoreSelectedChunks);

            RentChunkDisplayed?.Invoke();
        }

        public void ToggleFlyIndicator()
        {
            // Touch and standalone views keep separate fly flags; with neither view this does
            // nothing.
            var touchControls = ControlsView as ICreativeControlsView;
            if (touchControls != null)
            {
                touchControls.IsFlyMode = !touchControls.IsFlyMode;
                return;
            }

            var standaloneControls = ControlsView as ICreativeStandaloneControlsView;
            if (standaloneControls != null)
                standaloneControls.IsFlyMode = !standaloneControls.IsFlyMode;
        }

        public void ToggleMapWindow()
        {
            // A shown map closes even though the HUD is hidden behind it.
            if (_mapWindowController != null && _mapWindowController.IsShown)
            {
                _mapWindowController.Close();
                return;
            }

            // The map opens only from a visible HUD with no modal window up.
            if (!IsShown || WindowsService.IsAnyModalWindowShown)
                return;

            Hide();
            MapWindowController.Closed += MapWindowControllerOnClosed;
            MapWindowController.Show(CurrentChunkPosition, LangResources.Common.Teleport, OptionsService.Options.LastMapType);
        }

        public void ToggleRentChunkWindow()
        {
            if (_rentChunkWindowController != null && _rentChunkWindowController.IsShown)
            {
                _rentChunkWindowController.Close();
                return;
            }

            if (!IsShown || WindowsService.IsAnyModalWindowShown)
                return;

            ShowRentChunkWindow();
        }

        public void UpdateMyChunksDropDown(RentedChunksHighlightStatus rentedChunksHighlightStatus)
        {
            _ttlController.UpdateMyChunksDropDown(rentedChunksHighlightStatus);
        }

        public void UpdateTTLInfo(string ttl, ChunkRentStatus rentStatus = ChunkRentStatus.AvailableForRent)
        {
            _ttlController.UpdateTTLInfo(ttl, rentStatus);
        }

        protected override void CloseMainViews()
        {
            _ttlController.Close();
            base.CloseMainViews();
        }

        protected override void HideDropDowns()
        {
            base.HideDropDowns();
            _ttlController.HideDropDown();
        }

        /// <summary>
        /// The creative menu's own buttons: the map and chunk rent windows open in place of the
        /// HUD, which the menu has hidden.
        /// </summary>
        protected override void ProcessGameMenuButtonPressed(GameMenuButtonType gameMenuButtonType)
        {
            switch (gameMenuButtonType)
            {
                case GameMenuButtonType.Map:
                    // No IsShown check here: the menu has already hidden the HUD.
                    MapWindowController.Closed += MapWindowControllerOnClosed;
                    MapWindowController.Show(CurrentChunkPosition, LangResources.Common.Teleport, OptionsService.Options.LastMapType);
                    break;

                case GameMenuButtonType.RentChunk:
                    // Renting still has to be enabled; ShowRentChunkWindow checks that.
                    ShowRentChunkWindow();
                    break;

                default:
                    base.ProcessGameMenuButtonPressed(gameMenuButtonType);
                    break;
            }
        }

        protected override void SetComponentsColor(Color color)
        {
            base.SetComponentsColor(color);
            _ttlController.UpdateHudColors(color);
        }

        /// <summary>
        /// Leaving the spawn zone is where building starts, so the player is told once on the way
        /// out.
        /// </summary>
        protected override void ShowBuildZoneNotification()
        {
            TopNotificationService.ShowNotification(LangResources.ChunkRent.StartBuilding, TopNotificationSource.ChunkRent);
        }

        protected override void ShowMainViews()
        {
            base.ShowMainViews();
            if (ChunkRentEnabled)
                _ttlController.ShowView();
        }

        /// <summary>
        /// A store opened for chunk renting sends the player on to the rent window.
        /// </summary>
        protected override void StoreControllerOnClosed(StoreControllerActionType storeControllerActionType)
        {
            // Every other action goes to the base handling.
            if (storeControllerActionType != StoreControllerActionType.ShowRentChunk)
            {
                base.StoreControllerOnClosed(storeControllerActionType);
                return;
            }

            // The base handler is not run on this path, so the store's Closed subscription is
            // dropped here.
            StoreController.Closed -= StoreControllerOnClosed;
            OnConnectionRequiredViewClosed();
            Show();
            ShowRentChunkWindow();
        }

        private void MapWindowControllerOnClosed(WindowButtonType windowButtonType, Vector2i? position)
        {
            // Detached on every close; each open attaches it again.
            MapWindowController.Closed -= MapWindowControllerOnClosed;
            Show();

            switch (windowButtonType)
            {
                // Positive teleports only when a chunk was picked, Neutral goes to spawn, and any
                // other button only brings the HUD back.
                case WindowButtonType.Positive:
                    if (position.HasValue)
                        TeleportToChunk?.Invoke(position.Value);
                    break;
                case WindowButtonType.Neutral:
                    TeleportToSpawn?.Invoke();
                    break;
            }
        }

        private void RentChunkWindowControllerOnChunkListButtonClicked()
        {
            // Detached before closing, so RentChunkClosed is raised here and the HUD stays hidden
            // while the list replaces the window.
            RentChunkWindowController.Closed -= RentChunkWindowControllerOnClosed;
            RentChunkWindowController.Close(true);
            RentChunkClosed?.Invoke();
            ShowRentedChunksList();
        }

        private void RentChunkWindowControllerOnClosed(RentChunkWindowActionType actionType, Vector2i chunkPosition)
        {
            RentChunkWindowController.Closed -= RentChunkWindowControllerOnClosed;
            Show();
            RentChunkClosed?.Invoke();

            // Only a teleport passes the window's chunk position on.
            if (actionType == RentChunkWindowActionType.TeleportToChunk)
                TeleportToChunk?.Invoke(chunkPosition);
        }

        /// <summary>
        /// The rent window's chunks are map positions with the coordinate offset still on.
        /// </summary>
        private void RentChunkWindowControllerOnRentChunksClicked(int days, List<Vector2i> chunkPositions)
        {
            // true marks positions that still carry the offset; the list passes false.
            RentChunksClicked?.Invoke(days, chunkPositions, true);
        }

        /// <summary>
        /// The rent window stays open under the store; buying coins for the missing amount brings
        /// the player back to it.
        /// </summary>
        private void RentChunkWindowControllerOnGotoStoreSelected(long price)
        {
            // Unlike the list's GoToStore, the HUD is not touched and no store Closed handler is
            // attached.
            StoreController.ShowAndPurchaseInApp(price);
        }

        private void RentedChunksListWindowControllerOnClosed(RentedChunksListWindowActionType actionType,
            List<Vector2i> chunkPositions, int days, long price, string title)
        {
            // Detached on every close; the cases that keep the list open attach it again.
            RentedChunksListWindowController.Closed -= RentedChunksListWindowControllerOnClosed;

            switch (actionType)
            {
                case RentedChunksListWindowActionType.RenewChunkRent:
                case RentedChunksListWindowActionType.RentAllClicked:
                    Show();
                    RentChunksClicked?.Invoke(days, chunkPositions, false);
                    break;
                case RentedChunksListWindowActionType.SetChunkTitle:
                    // The list stays open; the title is shown once the server confirms it.
                    RentedChunksListWindowController.Closed += RentedChunksListWindowControllerOnClosed;
                    // Only the first position is used, so the list must hold at least one.
                    RentedChunkTitleChanged?.Invoke(chunkPositions[0], title);
                    break;
                case RentedChunksListWindowActionType.TeleportToChunk:
                    Show();
                    TeleportToChunk?.Invoke(chunkPositions[0]);
                    break;
                case RentedChunksListWindowActionType.RemoveChunkRent:
                    // The list stays open while the removal is processed.
                    RentedChunksListWindowController.Closed += RentedChunksListWindowControllerOnClosed;
                    RemoveChunkRent?.Invoke(chunkPositions);
                    break;
                case RentedChunksListWindowActionType.RentChunkClicked:
                    RentedChunksListWindowController.Close(true);
                    Show();
                    ShowRentChunkWindow();
                    break;
                case RentedChunksListWindowActionType.GoToStore:
                    RentedChunksListWindowController.Close(true);
                    Show();
                    Hide();
                    // Attached so that closing the store comes back to StoreControllerOnClosed,
                    // which opens the rent window for ShowRentChunk.
                    StoreController.Closed += StoreControllerOnClosed;
                    StoreController.ShowAndPurchaseInApp(price);
                    break;
                default:
                    // Any other action just brings the HUD back.
                    Show();
                    break;
            }
        }

        private void ShowRentedChunksList()
        {
            Hide();
            RentedChunksListWindowController.Closed += RentedChunksListWindowControllerOnClosed;
            RentedChunksListWindowController.Show(CurrentChunkPosition);
        }

        private void TTLControllerOnDropDownItemClicked(RentChunkButtonType buttonType)
        {
            switch (buttonType)
            {
                case RentChunkButtonType.RentChunk:
                    ShowRentChunkWindow();
                    break;
                case RentChunkButtonType.ChunkList:
                    ShowRentedChunksList();
                    break;
                case RentChunkButtonType.HighlightMyChunks:
                    HighlightChunkClicked?.Invoke(true);
                    break;
                case RentChunkButtonType.HideHighlightingMyChunks:
                    HighlightChunkClicked?.Invoke(false);
                    break;
                case RentChunkButtonType.AutohideMyChunks:
                    // Flips the stored auto-highlight option.
                    OptionsService.SetEnableAutoHighlightMyChunks(!OptionsService.Options.EnableAutoHighlightMyChunks);
                    break;
                default:
                    // A button type added without a case here throws.
                    throw new ArgumentOutOfRangeException(nameof(buttonType), buttonType, null);
            }
        }

        private void TTLControllerOnDropDownStateChange(bool state)
        {
            // The open drop-down changes the HUD's dead area.
            UpdateDeadArea(state);
        }
    }
}
