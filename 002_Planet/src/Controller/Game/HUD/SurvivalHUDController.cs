/*
 * Runs the survival-mode HUD on top of HUDController: it owns the lives, armor, absorption, oxygen
 * and hunger bars, the status-effect and misc-stat strips, the regions map window, the achievement
 * windows and a lazily created achievements button. The constructor subscribes to toolbox and
 * regions-map events and re-raises most of them through this class's own events, so outside code
 * listens here rather than to the toolbox. Initialize must run with the player's inventory before
 * the bars are scaled and the system-messages window is anchored. Later value setters recompute
 * that anchor through UpdateVerticalOffset. Release unhooks the inventory, returns every owned
 * sub-controller to the caller for release and nulls the fields.
 */
using System;
using System.Collections.Generic;
using Planet.Ads;
using Planet.Controller.Entity;
using Planet.Controller.Game.GameMenu;
using Planet.Controller.Game.DebugPanel;
using Planet.Controller.Game.HUD.ChatMessagesWindow;
using Planet.Controller.Game.HUD.MicsStats;
using Planet.Controller.Game.HUD.PositionInfo;
using Planet.Controller.Game.HUD.Stats.ArmorStats;
using Planet.Controller.Game.HUD.Stats.HungerStats;
using Planet.Controller.Game.HUD.Stats.LivesStats;
using Planet.Controller.Game.HUD.Stats.OxygenStats;
using Planet.Controller.Game.HUD.StatusEffects;
using Planet.Controller.Game.HUD.SystemMessagesWindow;
using Planet.Controller.Game.HUD.TopButtons;
using Planet.Controller.Game.Survival;
using Planet.Controller.Game.Toolbox;
using Planet.Controller.Game.Windows.Achievements;
using Planet.Controller.Game.Windows.RegionsMapWindow;
using Planet.Controller.Shared.Options;
using Planet.Controller.Shared.RandomButton;
using Planet.Controller.Shared.SpriteDisplayer;
using Planet.Controller.Store;
using Planet.Enums;
using Planet.Enums.Store;
using Planet.Enums.View;
using Planet.Enums.View.Store;
using Planet.Model.Achievement;
using Planet.Model.Inventory;
using Planet.Model.Map.Item;
using Planet.Model.Options;
using Planet.Model.StatusEffects;
using Planet.Model.View.Friendship;
using Planet.Scripts.Enums.View;
using Planet.Service;
using Planet.Service.TopNotification;
using Planet.Service.EntityPool;
using Planet.Service.Friendship;
using Planet.Service.ModalWindowsService;
using Planet.Service.Options;
using Planet.Service.Tools;
using Planet.Service.UserInput;
using Planet.Tools;
using Planet.View;
using Planet.View.Game.HUD.Controls;
using Planet.View.Game.Windows;
using Planet.View.Game.Windows.Achievements;
using Planet.View.Shared.StatusEffectItem;
using Planet.View.Shared.ToolButton;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using Planet.Tools.NGUIExtensions;
using Planet.View.UIRootInheritor;
using UnityEngine;
using Zenject;
using Zenjector.Interface;
using protocol;

namespace Planet.Controller.Game.HUD
{
    // ReSharper disable once ClassTooBig
    public class SurvivalHUDController : HUDController, ISurvivalHUDController
    {
        /// <summary>
        /// Kept so SetRangeWeaponAimingState can read the chat toggle before hiding the chat while
        /// aiming.
        /// </summary>
        private readonly IChatMessagesWindowController _chatMessagesWindowController;

        /// <summary>
        /// Source of the slot-click, long-press, armor and tile-entity-close events that the
        /// constructor forwards.
        /// </summary>
        private readonly ISurvivalToolboxController _toolboxController;
        /// <summary>
        /// Used as the horizontal anchor target when the achievements button is placed in
        /// InitializeAchievementsButton.
        /// </summary>
        private readonly IUIRootInheritor _uiRoot;

        private IAbsorptionStatsController _absorptionStatsController;
        private IAchievementDetailsWindowController _achievementDetailsWindowController;
        private bool _achievementsAvailable;
        private IAchievementsWindowController _achievementsWindowController;

        private IArmorStatsController _armorStatsController;

        private IBackgroundBlockController _backgroundBlockController;

        /// <summary>
        /// Remembers whether chat was toggled on when aiming began, so the chat state is only
        /// touched again on aiming end if it was on.
        /// </summary>
        private bool _chatStateBeforeAiming;
        private IInventoryPlayer _inventory;

        /// <summary>
        /// Set only by SetBattleMode; OnTeleportToPlayer refuses teleports while it is true.
        /// </summary>
        private bool _isInBattle;

        private ILivesStatsController _livesStatsController;
        private IMiscStatsController _miscStatsController;
        private IOxygenStatsController _oxygenStatsController;

        private IRegionsMapWindowController _regionsMapWindowController;
        private IStatusEffectsController _statusEffectsController;

        /// <summary>
        /// Protected, unlike the other bar controllers, so derived HUDs can reach the hunger bar.
        /// </summary>
        protected IHungerStatsController HungerStatsController;

        /// <summary>
        /// Read through HasValue in every show, close, offset and release path, so those paths
        /// never force the button into existence; only InitializeAchievementsButton reads Value
        /// unconditionally and creates it.
        /// </summary>
        protected LazyInject<IRandomButtonController> RandomButtonController;

        public SurvivalHUDController(IViewControllerFactory viewControllerFactory,
            IPositionInfoController positionInfoController, IUserInputService userInputService,
            ITopButtonsController topButtonsController, ISurvivalToolboxController toolboxController,
            IChatMessagesWindowController chatMessagesWindowController,
            ISystemMessagesWindowController systemMessagesWindowController,
            IControlsView controlsView, IAccount account, IMiscStatsController miscStatsController,
            IWindowsService windowsService, IDebugPanelController debugPanelController,
            IAbsorptionStatsController absorptionStatsController, ILivesStatsController livesStatsController,
            IArmorStatsController armorStatsController,
            IOxygenStatsController oxygenStatsController, IPlayerController playerController,
            IViewStack viewStack, IDelayedStartLauncher delayedStartLauncher,
            IGameMenuController gameMenuController, IHungerStatsController hungerStatsController,
            IStatusEffectsController statusEffectsController, IUIRootInheritor uiRootInheritor,
            IEntityPoolService entityPoolService, IFriendshipService friendshipService,
            ITopNotificationService topNotificationService, IToolsService toolsService,
            IOptionsService optionService, IRegionsMapWindowController regionsMapWindowController,
            ISpriteDisplayerController spriteDisplayer, IGenericFactory<Module.IHUDModule> hudModuleFactory,
            LazyInject<IStoreController> lazyStoreController, LazyInject<IOptionsController> optionsController,
            IAchievementsWindowController achievementsWindowController,
            IAchievementDetailsWindowController achievementDetailsWindowController,
            LazyInject<IRandomButtonController> randomButtonController) : base(viewControllerFactory,
            positionInfoController, userInputService, topButtonsController, toolboxController,
            chatMessagesWindowController,
            systemMessagesWindowController, controlsView, account, windowsService,
            debugPanelController, playerController, gameMenuController, viewStack, delayedStartLauncher,
            topNotificationService, uiRootInheritor, entityPoolService, friendshipService, toolsService, optionService,
            spriteDisplayer, hudModuleFactory, lazyStoreController, optionsController)
        {
            // The base class receives these dependencies too, but the fields here are private
            // copies this class uses directly.
            _uiRoot = uiRootInheritor;
            _toolboxController = toolboxController;
            _chatMessagesWindowController = chatMessagesWindowController;
            _miscStatsController = miscStatsController;
            _livesStatsController = livesStatsController;
            _absorptionStatsController = absorptionStatsController;
            _armorStatsController = armorStatsController;

            _oxygenStatsController = oxygenStatsController;
            HungerStatsController = hungerStatsController;
            _statusEffectsController = statusEffectsController;
            _achievementsWindowController = achievementsWindowController;
            _achievementDetailsWindowController = achievementDetailsWindowController;
            RandomButtonController = randomButtonController;

            _regionsMapWindowController = regionsMapWindowController;
            // Closing the map is forwarded as MapRegionsWindowClosed; clicking an undiscovered
            // region shows a message instead.
            _regionsMapWindowController.Closed += RegionsMapWindowControllerOnClosed;
            _regionsMapWindowController.ClosedRegionClicked += RegionsMapWindowControllerOnClosedRegionClicked;

            // The system messages window uses the same ScaleToolbox scale as the toolbox.
            SystemMessagesWindowController.SetScale(ScaleToolbox);

            // Each toolbox event is routed to a private handler that re-raises it on this
            // controller's matching event; the long-press handler first drops empty stacks.
            _toolboxController.InventoryToolButtonLongPressed += ToolboxControllerOnInventoryToolButtonLongPressed;
            _toolboxController.TileEntitySlotClicked += ToolboxControllerOnTileEntitySlotClicked;
            _toolboxController.PrivateChestSlotClicked += ToolboxControllerOnPrivateChestSlotClicked;
            _toolboxController.ArmorChanged += ToolboxControllerOnArmorChanged;
            _toolboxController.TileEntityWindowControllerClosed += ToolboxControllerOnTileEntityWindowControllerClosed;                        
        }

        public event Action<IToolButton> ArmorChanged;
        public event Action<ItemStack, int> DropItem;

        public event Action<WindowButtonType, pMapRegion> MapRegionsWindowClosed;
        public event Action PlayerRespawn;
        public event Action<ItemStack, int, bool, int> PrivateChestSlotClicked;

        public event Action<Vector2i, Vector3i, ItemStack, int, bool, int> TileEntitySlotClicked;

        public event Action<Vector2i, Vector3i> TileEntityWindowControllerClosed;

        /// <summary>
        /// Player control stays off while the regions map or the in-app purchase store is open, on
        /// top of whatever the base class requires.
        /// </summary>
        public override bool CanActivatePlayer
        {
            get
            {
                // HasValue is checked first so reading this property never creates the store
                // controller just to ask its type.
                bool isStoreShown = LazyStoreController.HasValue &&
                                    StoreController.CurrentStoreType == StoreType.InAppPurchase;
                return !_regionsMapWindowController.IsShown && !isStoreShown && base.CanActivatePlayer;
            }
        }

        public IBackgroundBlockController BackgroundBlockController
        {
            // Created on first access only; Release adds it to the release list only if this
            // getter has run.
            get { return _backgroundBlockController ?? (_backgroundBlockController = ViewControllerFactory.CreateBackgroundBlockController()); }
        }

        /// <summary>
        /// Must be called with the player inventory before the stat bars are shown, since it sets
        /// their scale and the system-messages anchor.
        /// </summary>
        public override void Initialize(IInventoryPlayer inventory)
        {
            _inventory = inventory;
            base.Initialize(_inventory);
            _inventory.InventorySlotChanged += InventoryOnInventorySlotChanged;

            // The bars share 47 percent of the hotbar width, converted from hotbar to HUD units;
            // e.g. HotbarWidth 400 gives FloorToInt(188) = 188, and with ScaleToolbox 2 and
            // HotbarLocalScale 1 each bar gets scale 94.
            int statsScale = (int) ((MathU.FloorToInt(_toolboxController.HotbarWidth * 0.47f) / ScaleToolbox) *
                                    _toolboxController.HotbarLocalScale);

            _livesStatsController.SetScale(statsScale);
            _armorStatsController.SetScale(statsScale);
            _oxygenStatsController.SetScale(statsScale);
            HungerStatsController.SetScale(statsScale);
            _absorptionStatsController.SetScale(statsScale);

            // The anchor is recomputed after scaling, and the oxygen bar starts visible only when
            // the player's head is already underwater.
            UpdateVerticalOffset();
            ShowOxygenStats(PlayerController.IsHeadInWater);
        }

        public override void ShowStore(int shopId = 0, string storeName = null,
            ClientProductType? productType = null)
        {
            // Opening the store in battle is refused with a warning only when the platform has the
            // store enabled; otherwise the base call runs.
            if (PlayerController.InBattle && PlatformDependentConstants.StoreEnabled)
            {
                AddSystemMessage(LangResources.ActionErrors.CantShowStoreInBattle, SystemMessagesType.Warning, MessageSpriteType.None);
                return;
            }

            base.ShowStore(shopId, storeName, productType);
        }

        /// <summary>
        /// Clears PlayerRespawn subscribers and detaches from the inventory before tearing down,
        /// then appends every owned sub-controller to the base list so the caller releases them.
        /// </summary>
        public override IList<IReleasable> Release()
        {
            PlayerRespawn = null;

            if (_inventory != null)
            {
                _inventory.InventorySlotChanged -= InventoryOnInventorySlotChanged;
            }

            IList<IReleasable> releasables = base.Release();
            releasables.Add(_armorStatsController);
            releasables.Add(HungerStatsController);
            releasables.Add(_livesStatsController);
            releasables.Add(_absorptionStatsController);
            releasables.Add(_oxygenStatsController);
            releasables.Add(_statusEffectsController);
            releasables.Add(_miscStatsController);
            releasables.Add(_regionsMapWindowController);
            releasables.Add(_achievementsWindowController);
            releasables.Add(_achievementDetailsWindowController);

            // The button is released only if it was created, so teardown does not create it just
            // to destroy it.
            if (RandomButtonController.HasValue)
            {
                releasables.Add(RandomButtonController.Value);
            }

            // Likewise the background block controller is released only if its property getter
            // created it.
            if (_backgroundBlockController != null) releasables.Add(_backgroundBlockController);

            // Fields are nulled after being queued, so this controller keeps no references to
            // released objects.
            RandomButtonController = null;
            _armorStatsController = null;
            HungerStatsController = null;
            _livesStatsController = null;
            _absorptionStatsController = null;
            _oxygenStatsController = null;
            _statusEffectsController = null;
            _miscStatsController = null;
            _achievementsWindowController = null;
            _achievementDetailsWindowController = null;

            _regionsMapWindowController.Closed -= RegionsMapWindowControllerOnClosed;
            _regionsMapWindowController = null;

            return releasables;
        }

        public void ClearSystemMessages()
        {
            SystemMessagesWindowController.Clear();
        }

        /// <summary>
        /// The details window is closed before the list window; each is closed only if currently
        /// shown.
        /// </summary>
        public void CloseAchievementsViews()
        {
            if (_achievementDetailsWindowController.IsShown)
            {
                _achievementDetailsWindowController.Close(false);
            }

            if (_achievementsWindowController.IsShown)
            {
                _achievementsWindowController.Close(false);                
            }
        }

        public void CloseInventory()
        {
            _toolboxController.CloseInventory();
        }

        public void DisableAchievementsButton()
        {
            // Besides the menu entry, the floating achievements button is closed if it exists.
            GameMenuController.DisableAchievementsButton();

            if (RandomButtonController.HasValue)
            {
                RandomButtonController.Value.Close(false);
            }
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so the cross shows when requested, or in split control
        /// mode unless the camera is third-person; e.g. state false, split mode on, first person
        /// gives show true.
        /// </summary>
        public void EnableCross(bool state)
        {
            bool show = state || OptionsService.Options.IsSplitControlMode &&
                        PlayerController.PlayerCameraMode != PlayerViewMode.ThirdPersonMode;
            ControlsView.EnableCross(show);
        }

        public void EnablePlayerRendererInArmorWindow(bool activate)
        {
            _toolboxController.EnablePlayerRendererInArmorWindow(activate);
        }

        /// <summary>
        /// Reading Value creates the achievements button; it is anchored horizontally to the sneak
        /// button and vertically centred on it, e.g. a sneak button 90 high gives offset 45 and
        /// absolute insets {0, 0, -45, 45}.
        /// </summary>
        public void InitializeAchievementsButton()
        {
            RandomButtonController.Value.Clicked += RandomButtonControllerOnClicked;

            Transform buttonTransform = ControlsView.SneakButtonTransform.Transform;
            int offset = (int)(ControlsView.SneakButtonHeight / 2f);
            RandomButtonController.Value.SetParameters(string.Empty, "Achievements", false, Color.white, 0,
                new AnchorAdvanced(buttonTransform, buttonTransform, _uiRoot.Transform, _uiRoot.Transform, new[] { 0, 0, -offset, offset }, NGUIExtensions.AnchorRelative.LeftRightCenter));
        }

        public void PlayHungerStatsAnimation()
        {
            HungerStatsController.PlayAnimation();
        }

        public void PlayLivesStatsAnimation()
        {
            _livesStatsController.PlayAnimation();
        }

        /// <summary>
        /// Returns early when the value is unchanged; otherwise the armor bar is shifted whenever
        /// absorption is nonzero, the bar shows only while the HUD is not blocked, and the
        /// system-messages anchor is recomputed.
        /// </summary>
        public void SetAbsorption(int absorption)
        {
            if (_absorptionStatsController.CurrentValue == absorption) return;

            _armorStatsController.SetVerticalOffset(absorption != 0);
            _absorptionStatsController.SetValue(absorption);

            if (!Blocked)
            {
                _absorptionStatsController.ShowView();
            }

            UpdateVerticalOffset();
        }

        public void SetArmor(int armor)
        {
            // Unchanged values return early; the armor bar is shown only when the HUD is not
            // blocked and the player is alive, and the anchor is recomputed since armor has top
            // priority there.
            if (_armorStatsController.CurrentValue == armor) return;
            _armorStatsController.SetValue(armor);

            if (!Blocked)
            { 
                if (PlayerController.IsAlive) _armorStatsController.ShowView();
            }

            UpdateVerticalOffset();
        }

        /// <summary>
        /// Entering battle adds a BattleMode misc-stat entry carrying tillClick; leaving removes
        /// it. The stored flag gates teleporting.
        /// </summary>
        public void SetBattleMode(bool inBattle, long tillClick)
        {
            _isInBattle = inBattle;

            if (inBattle)
            {
                _miscStatsController.Add(MiscStatsType.BattleMode, tillClick);
            }
            else
            {
                _miscStatsController.Remove(MiscStatsType.BattleMode);
            }
        }

        /// <summary>
        /// The bar first gets the value with the second flag set unless poisoned; for non-poisoned
        /// updates a delayed call through DelayedStartLauncher with 150 re-applies the same value
        /// with both flags cleared, while poisoned updates keep their flags until the next call.
        /// </summary>
        public void SetHealth(int health, bool isPoisoned = false)
        {
            _livesStatsController.SetValue(health, !isPoisoned, isPoisoned);

            if (isPoisoned) return;

            DelayedStartLauncher.PerformAction(() =>
                {
                    _livesStatsController.SetValue(health, false, false);
                },
                150);
        }

        public void SetHunger(int hunger, bool isPoisoned = false)
        {
            // Hunger never sets the second flag, unlike SetHealth, and has no delayed reset.
            HungerStatsController.SetValue(hunger, false, isPoisoned);
        }

        public void SetOxygen(int oxygen)
        {
            // The anchor is recomputed because a shown oxygen bar with a nonzero value can be the
            // system-messages anchor.
            _oxygenStatsController.SetValue(oxygen);
            UpdateVerticalOffset();
        }

        /// <summary>
        /// When aiming starts the current chat toggle is saved and chat is updated only if it was
        /// on; when aiming ends the same update runs only if chat had been on, then the saved flag
        /// is cleared so a second end does nothing.
        /// </summary>
        public void SetRangeWeaponAimingState(bool isAiming)
        {
            if (isAiming)
            {
                _chatStateBeforeAiming = _chatMessagesWindowController.Toggle;

                if (_chatMessagesWindowController.Toggle)
                {
                    UpdateChatMessageWindowState(false);
                }
            }
            else if (_chatStateBeforeAiming)
            {
                UpdateChatMessageWindowState(false);
                _chatStateBeforeAiming = false;
            }
        }

        public void ShowMapRegionsWindow(List<pMapRegion> pMapRegions, bool showHomeButton)
        {
            _regionsMapWindowController.Show(pMapRegions, showHomeButton);
        }

        /// <summary>
        /// Shown only when requested and the HUD is not blocked, otherwise closed; the anchor is
        /// recomputed because the oxygen bar's visibility decides whether it can be the anchor.
        /// </summary>
        public void ShowOxygenStats(bool state)
        {
            if (state && !Blocked)
            {
                _oxygenStatsController.ShowView();
            }
            else
            {
                _oxygenStatsController.Close(false);
            }            

            UpdateVerticalOffset();
        }

        public void ShowPrivateChest()
        {
            // Stat bars, particles and the achievements button are hidden before the chest window
            // opens.
            CloseMainViews();
            _toolboxController.ShowPrivateChest();
        }

        public void ShowTileEntityWindow(TileEntityType tileEntityType, Vector3i position)
        {
            // Same hide-then-open order as ShowPrivateChest, for tile-entity windows.
            CloseMainViews();
            _toolboxController.ShowTileEntityWindow(tileEntityType, position);
        }

        public virtual void ShowWorkbenchWindow(Vector3i position3I)
        {
            // Virtual so derived HUDs can change how the workbench opens; the base version hides
            // the main views first.
            CloseMainViews();
            _toolboxController.ShowWorkbenchWindow(position3I);
        }

        public void TryCloseInventoryAt(Vector3i position3I)
        {
            _toolboxController.TryCloseInventoryAt(position3I);
        }

        public void UpdateCraftWindow(bool enableCraftButton = false)
        {
            _toolboxController.UpdateCraftWindow(enableCraftButton);
        }

        /// <summary>
        /// Both the HUD strip and the toolbox receive the list, then the misc-stat strip is
        /// re-anchored to the status-effect widget according to which effect, if any, is the anchor
        /// item.
        /// </summary>
        public void UpdateStatusEffect(List<StatusEffect> list)
        {
            _statusEffectsController.UpdateStatusEffects(list);
            _toolboxController.UpdateStatusEffects(list);

            if (_statusEffectsController.AnchorItem == null)
            {
                // With no anchor item the misc stats sit 41 units left of the strip's top-right
                // corner.
                SetMiscStatAnchor(new[] { -41, 0, -41, 0 }, NGUIExtensions.AnchorRelative.TopRight);
            }
            else
            {
                // A positive anchor item puts the misc stats in a 41-unit row just below the right
                // edge.
                if (_statusEffectsController.AnchorItem.Model.Positive)
                {
                    SetMiscStatAnchor(new[] { -41, 0, 0, 41 }, NGUIExtensions.AnchorRelative.BottomRight);
                }
                else
                {
                    // A negative anchor item pushes the misc stats further left by its distance;
                    // e.g. local x -120 gives offset 161 and insets {-202, -161, 0, 41}.
                    int offset =
                        MathU.Abs((int) _statusEffectsController.AnchorItem.GetLocalPosition().x) + 41;
                    SetMiscStatAnchor(new[] {-(offset + 41), -offset, 0, 41}, NGUIExtensions.AnchorRelative.BottomRight);
                }
            }
        }

        public virtual void UpdateStoreWindow()
        {
            // Skipped when the store controller was never created, so this never creates it.
            if (LazyStoreController.HasValue)
            {
                StoreController.Update();
            }
        }

        public void UpdateTileEntityView(pBlockEntity blockEntity = null)
        {
            _toolboxController.UpdateTileEntityView(blockEntity);
        }

        public void UpdateWeaponInArmorWindow()
        {
            _toolboxController.UpdateWeaponInArmorWindow();
        }

        /// <summary>
        /// One-shot handler: it unsubscribes itself, matching the single subscription made each
        /// time an achievements window opens, then restores the HUD.
        /// </summary>
        private void AchievementsWindowControllerOnClosed()
        {
            _achievementsWindowController.Closed -= AchievementsWindowControllerOnClosed;
            Show(false);
        }        

        private void InventoryOnInventorySlotChanged(int slot, ItemStack itemStack)
        {
            // Only indexes below MaxInventorySize are treated as hotbar slots; changes to higher
            // slots are ignored here.
            if (slot < _inventory.MaxInventorySize)
            {
                _toolboxController.UpdateAndSelectHotBarSlot(slot, false);
            }
        }

        /// <summary>
        /// Virtual so derived HUDs can react differently to the achievements button.
        /// </summary>
        protected virtual void RandomButtonControllerOnClicked()
        {
            ShowAchievementView();
        }        

        private void RegionsMapWindowControllerOnClosed(WindowButtonType windowButtonType, pMapRegion mapRegion)
        {
            MapRegionsWindowClosed?.Invoke(windowButtonType, mapRegion);
        }

        private void RegionsMapWindowControllerOnClosedRegionClicked(pMapRegion mapRegion)
        {
            // Clicking a locked region only shows the "not discovered" message; the map window is
            // left open.
            WindowsService.MessageWindowController.ShowRealmNotDiscoveredMessage();
        }

        private void ToolboxControllerOnArmorChanged(IToolButton toolButton)
        {
            ArmorChanged?.Invoke(toolButton);
        }

        private void ToolboxControllerOnInventoryToolButtonLongPressed(IToolButton toolButton)
        {
            // Long-pressing an empty slot does nothing; otherwise the stack and the slot's index
            // are sent to DropItem listeners.
            if (toolButton.ItemStack.IsEmpty) return;
            DropItem?.Invoke(toolButton.ItemStack, toolButton.Index);
        }

        private void ToolboxControllerOnPrivateChestSlotClicked(ItemStack itemStack, int index, bool toPlayerInventory,
                                                                int targetSlot)
        {
            PrivateChestSlotClicked?.Invoke(itemStack, index, toPlayerInventory, targetSlot);
        }

        private void ToolboxControllerOnTileEntitySlotClicked(Vector2i chunkPosition, Vector3i blockPosition,
            ItemStack itemStack, int index, bool toPlayerInventory, int targetSlot)
        {
            TileEntitySlotClicked?.Invoke(chunkPosition, blockPosition, itemStack, index, toPlayerInventory, targetSlot);
        }

        private void ToolboxControllerOnTileEntityWindowControllerClosed(Vector2i chunkPosition, Vector3i blockPosition)
        {
            TileEntityWindowControllerClosed?.Invoke(chunkPosition, blockPosition);
        }

        /// <summary>
        /// Expanding the chat shows the stat bars, status effects and achievements button,
        /// collapsing hides them; the misc-stat strip is not touched on either path.
        /// </summary>
        protected override void ChatMessagesWindowControllerOnResizing(bool state)
        {
            base.ChatMessagesWindowControllerOnResizing(state);

            if (state)
            {
                _statusEffectsController.ShowView();
                _livesStatsController.ShowView();
                _absorptionStatsController.ShowView();
                _armorStatsController.ShowView();
                // Oxygen goes through ShowOxygenStats so it still obeys the underwater and blocked
                // checks.
                ShowOxygenStats(PlayerController.IsHeadInWater);
                HungerStatsController.ShowView();
                if (RandomButtonController.HasValue)
                {
                    RandomButtonController.Value.ShowView();
                }
            }
            else
            {
                _statusEffectsController.Close(false);
                _livesStatsController.Close(false);
                _absorptionStatsController.Close(false);
                _armorStatsController.Close(false);
                _oxygenStatsController.Close(false);
                HungerStatsController.Close(false);
                if (RandomButtonController.HasValue)
                {
                    RandomButtonController.Value.Close(false);
                }
            }
        }

        /// <summary>
        /// Hides every survival bar, the player particles, the misc stats and the achievements
        /// button before the base class hides its own views.
        /// </summary>
        protected override void CloseMainViews()
        {
            _statusEffectsController.Close(false);
            _livesStatsController.Close(false);
            _absorptionStatsController.Close(false);
            _armorStatsController.Close(false);
            _oxygenStatsController.Close(false);
            HungerStatsController.Close(false);
            PlayerController.HideParticles();
            _miscStatsController.Close(false);
            if (RandomButtonController.HasValue)
            {
                RandomButtonController.Value.Close(false);
            }

            base.CloseMainViews();
        }

        /// <summary>
        /// Teleport requests are checked in order: the friend must be online or away, must allow
        /// teleports, and this player must not be in battle; each failure notifies, restores the
        /// HUD with Show(false) and stops before the base teleport.
        /// </summary>
        protected override void OnTeleportToPlayer(UserInfo userInfo, long playerId, string showSource)
        {
            if (!FriendshipService.IsFriendOnlineOrAway(playerId))
            {
                TopNotificationService.ShowNotification(LangResources.Friendship.TeleportOnlyOnlineUsers,
                    TopNotificationSource.Friendship, notificationLevel: NotificationLevel.Critical);
                Show(false);
                return;
            }

            if (!FriendshipService.FriendAllowsTeleport(playerId))
            {
                // The permission dialog needs the friend's nickname, so it is shown only when the
                // user is in AllUsers; either way the HUD is restored.
                if (FriendshipService.AllUsers.TryGetValue(playerId, out UserInfo userInfo1))
                {
                    TopNotificationService.ShowNotificationDialog(
                        string.Format(LangResources.Friendship.UserDoesNotAllowTeleports, userInfo1.Nickname),
                        LangResources.Common.Yes, LangResources.ChunkRent.Ignore,
                        TopNotificationServiceOnTeleportToFriendWithNoPermission, TopNotificationSource.Friendship,
                        userInfo1.Id, true, notificationLevel: NotificationLevel.Critical);
                }

                Show(false);
                return;
            }

            if (_isInBattle)
            {
                TopNotificationService.ShowNotification(LangResources.Friendship.TeleportInBattle,
                    TopNotificationSource.Friendship, notificationLevel: NotificationLevel.Critical);
                Show(false);
                return;
            }

            base.OnTeleportToPlayer(userInfo, playerId, showSource);
        }

        protected override void OptionsInitialize(OptionsItemType changedOptions = OptionsItemType.All,
                                                  bool initialize = true)
        {
            base.OptionsInitialize(changedOptions, initialize);

            // Status effects hang under the FPS widget when it is enabled, so toggling that option
            // must reparent them.
            if (changedOptions.HasFlagFast(OptionsItemType.EnableFPS))
            {
                SetStatusEffectsAnchor();
            }
        }

        protected override void ProcessGameMenuButtonPressed(GameMenuButtonType gameMenuButtonType)
        {
            switch (gameMenuButtonType)
            {
                // Respawn is raised as an event; Achievement hides the HUD and disables user input
                // before opening the achievements list, and every other button goes to the base
                // class.
                case GameMenuButtonType.Respawn:
                    OnPlayerRespawn();
                    break;

                case GameMenuButtonType.Achievement:
                    Hide();
                    UserInputService.Disable();
                    ShowAchievementView();
                    break;

                default:
                    base.ProcessGameMenuButtonPressed(gameMenuButtonType);
                    break;
            }
        }

        /// <summary>
        /// Status effects are reparented before the base offset is applied; the achievements button
        /// follows only bottom offsets, and only if it exists.
        /// </summary>
        protected override void SetOffset(int offset, OffsetDirection offsetDirection)
        {
            SetStatusEffectsAnchor();
            base.SetOffset(offset, offsetDirection);

            if (offsetDirection == OffsetDirection.Bottom && RandomButtonController.HasValue)
            {
                RandomButtonController.Value.SetOffset(offset);
            }
        }

        /// <summary>
        /// Intentionally empty in survival mode.
        /// </summary>
        protected override void ShowBuildZoneNotification()
        {
            //don't show build zone
        }

        protected override void ShowMainViews()
        {
            base.ShowMainViews();

            // Particles are restored even when the chat is expanded; the bars below are skipped in
            // that case because ChatMessagesWindowControllerOnResizing shows them when chat
            // shrinks.
            PlayerController.ShowParticles();
            if (IsChatExpanded) return;

            _statusEffectsController.ShowView();
            _livesStatsController.ShowView();
            _absorptionStatsController.ShowView();
            _armorStatsController.ShowView();
            ShowOxygenStats(PlayerController.IsHeadInWater);
            HungerStatsController.ShowView();
            _miscStatsController.ShowView();

            if (RandomButtonController.HasValue)
            {
                RandomButtonController.Value.ShowView();
            }
        }

        protected override void TopNotificationControllerOnClicked(TopNotificationSource source, object metadata)
        {
            // Achievement notifications open the details view; the metadata for that source is
            // cast to IAchievement, so it must be one.
            if (source == TopNotificationSource.Achievement)
            {
                ShowAchievementDetails((IAchievement)metadata);
            }
            else
            {
                base.TopNotificationControllerOnClicked(source, metadata);
            }
        }

        private void OnPlayerRespawn()
        {
            PlayerRespawn?.Invoke();
        }

        private void SetMiscStatAnchor(int[] absolute, float[] relative)
        {
            // The misc-stat strip is always anchored to the status-effect widget's transform with
            // the given insets and relative point.
            _miscStatsController.SetAnchor(new AnchorAdvanced(_statusEffectsController.Widget.cachedTransform, absolute,
                relative));
        }

        private void SetStatusEffectsAnchor()
        {
            // Status effects hang under the FPS widget when FPS display is on; otherwise under the
            // help-buttons background on standalone devices and the menu-buttons background
            // elsewhere.
            if (DeviceInfo.IsStandalone)
            {
                _statusEffectsController.SetParent(OptionsService.Options.EnableFPS
                    ? FPSController.Widget.cachedTransform
                    : TopButtonsController.HelpButtonsBackground);
            }
            else
            {
                _statusEffectsController.SetParent(OptionsService.Options.EnableFPS
                    ? FPSController.Widget.cachedTransform
                    : TopButtonsController.MenuButtonsBackground);
            }
        }

        private void ShowAchievementDetails(IAchievement metadata)
        {
            // The HUD is hidden first; the Closed subscription lets
            // AchievementsWindowControllerOnClosed bring it back.
            Hide();

            _achievementsWindowController.Closed += AchievementsWindowControllerOnClosed;
            _achievementsWindowController.ShowDetails(metadata, AchievementDetailsType.Complete);
        }

        private void ShowAchievementView()
        {
            Hide();

            // Unlike the details path, the toolbox is also closed before the achievements list
            // opens.
            _toolboxController.Close();
            _achievementsWindowController.Closed += AchievementsWindowControllerOnClosed;
            _achievementsWindowController.Show();
        }

        private void TopNotificationServiceOnTeleportToFriendWithNoPermission(
            TopNotificationSource topNotificationSource, WindowButtonType windowButtonType, object metaData)
        {
            // Only the Negative button, the dialog's second button, acts: it asks the friend for
            // teleport permission. The metadata is the friend's Id given when the dialog was
            // shown.
            if (windowButtonType == WindowButtonType.Negative)
            {
                if (metaData is long)
                {
                    FriendshipService.RequestNewFriendPermissions((long)metaData, FriendPermissions.AllowTeleport);
                }
                else
                {
                    // Non-long metadata is only logged, and no request is sent.
                    SLogger.LogWarning(SLogger.LogComponents.Friendship,
                        () => "metaData should be long and contain userId. metaData: " + metaData);
                }
            }
        }

        /// <summary>
        /// Picks the widget the system messages hang under, in priority order: armor if nonzero,
        /// then oxygen if shown and nonzero, then absorption if nonzero, else lives; e.g. armor 0
        /// with a visible oxygen bar at 5 picks oxygen.
        /// </summary>
        private void UpdateVerticalOffset()
        {
            UIWidget widget;

            if (_armorStatsController.CurrentValue != 0)
            {
                widget = _armorStatsController.Widget;
            }
            else if (_oxygenStatsController.View.IsShown && _oxygenStatsController.CurrentValue != 0)
            {
                widget = _oxygenStatsController.Widget;
            }
            else if (_absorptionStatsController.CurrentValue != 0)
            {
                widget = _absorptionStatsController.Widget;
            }
            else
            {
                widget = _livesStatsController.Widget;
            }

            SystemMessagesWindowController.SetVerticalParent(widget.cachedTransform);
        }
    }
}
