using System;
using System.Collections.Generic;
using Planet.Controller.Entity;
using Planet.Controller.Game.GameMenu;
using Planet.Controller.Game.DebugPanel;
using Planet.Controller.Game.HUD.ChatMessagesWindow;
using Planet.Controller.Game.HUD.MicsStats;
using Planet.Controller.Game.HUD.Notifications;
using Planet.Controller.Game.HUD.PositionInfo;
using Planet.Controller.Game.HUD.Stats.ArmorStats;
using Planet.Controller.Game.HUD.Stats.HungerStats;
using Planet.Controller.Game.HUD.Stats.LivesStats;
using Planet.Controller.Game.HUD.Stats.OxygenStats;
using Planet.Controller.Game.HUD.StatusEffects;
using Planet.Controller.Game.HUD.SystemMessagesWindow;
using Planet.Controller.Game.HUD.TopButtons;
using Planet.Controller.Game.Toolbox;
using Planet.Controller.Game.Windows.Achievements;
using Planet.Controller.Game.Windows.RegionsMapWindow;
using Planet.Controller.Shared.Options;
using Planet.Controller.Shared.RandomButton;
using Planet.Controller.Shared.SpriteDisplayer;
using Planet.Controller.Store;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Model.Options;
using Planet.Scripts.Enums.View;
using Planet.Service.EntityPool;
using Planet.Service.Friendship;
using Planet.Service.ModalWindowsService;
using Planet.Service.Options;
using Planet.Service.Tools;
using Planet.Service.TopNotification;
using Planet.Service.UserInput;
using Planet.View;
using Planet.View.Factory;
using Planet.View.Game.HUD.Controls;
using Planet.View.Shared.Outline;
using Planet.View.Shared.Windows.DialogWindow;
using Planet.View.UIRootInheritor;
using Zenject;
using Zenjector.Interface;

namespace Planet.Controller.Game.HUD
{
    /// <summary>
    /// Survival HUD for the tutorial: goal texts, outlines that blink over the control the current
    /// goal needs (joystick, jump and sneak buttons, inventory and craft buttons, the hotbar slot
    /// holding the workbench), a skip button, and blocks on the inventory, the craft window and the
    /// controls while a goal changes.
    /// </summary>
    public class TutorialHUDController : SurvivalHUDController, ITutorialHUDController
    {
        /// <summary>
        /// The same toolbox the base class gets, held under its tutorial interface. That interface
        /// is where the craft and inventory buttons, the workbench slot transform and
        /// ToolboxShowing come from.
        /// </summary>
        private readonly ITutorialToolboxController _tutorialToolboxController;
        private readonly INotificationsController _notificationsController;
        private readonly IPoolableFactory<IOutlineView> _outlineViewFactory;

        /// <summary>
        /// Outlines of the goal's controls; the inventory and workbench outlines are kept apart
        /// because they are stopped on their own.
        /// </summary>
        private readonly List<IOutlineView> _outlines = new List<IOutlineView>();
        /// <summary>
        /// Null while no inventory outline is live. BlinkInventory checks it so that at most one
        /// exists.
        /// </summary>
        private IOutlineView _inventoryOutline;
        /// <summary>
        /// Null once the slot is selected or blinking has stopped. Every BlinkWorkbenchSlot call
        /// replaces it.
        /// </summary>
        private IOutlineView _workbenchSlotOutline;

        /// <summary>
        /// True at start and after Reset. CreateOutline copies it, so an outline made while hints
        /// are hidden starts hidden.
        /// </summary>
        private bool _hudBlinkingShown = true;
        /// <summary>
        /// Read only when the toolbox asks to show a tab. Setting it does not close a craft window
        /// that is already open.
        /// </summary>
        private bool _craftWindowBlocked;
        /// <summary>
        /// Set on the first goal text or goal-complete call. Reset clears the label only after
        /// this, so it never calls an uninitialised notifications controller.
        /// </summary>
        private bool _notificationsInitialized;

        public TutorialHUDController(IViewControllerFactory viewControllerFactory,
            IPositionInfoController positionInfoController, IUserInputService userInputService,
            ITopButtonsController topButtonsController, ITutorialToolboxController toolboxController,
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
            LazyInject<IRandomButtonController> randomButtonController,
            INotificationsController notificationsController,
            IPoolableFactory<IOutlineView> outlineViewFactory)
            : base(viewControllerFactory, positionInfoController, userInputService, topButtonsController,
                toolboxController, chatMessagesWindowController, systemMessagesWindowController, controlsView, account,
                miscStatsController, windowsService, debugPanelController, absorptionStatsController,
                livesStatsController, armorStatsController, oxygenStatsController, playerController, viewStack,
                delayedStartLauncher, gameMenuController, hungerStatsController, statusEffectsController,
                uiRootInheritor, entityPoolService, friendshipService, topNotificationService, toolsService,
                optionService, regionsMapWindowController, spriteDisplayer, hudModuleFactory, lazyStoreController,
                optionsController, achievementsWindowController, achievementDetailsWindowController,
                randomButtonController)
        {
            _tutorialToolboxController = toolboxController;
            _notificationsController = notificationsController;
            _outlineViewFactory = outlineViewFactory;

            // Removed again in Release. Without that, the toolbox would keep calling into a
            // released controller.
            _tutorialToolboxController.ToolboxShowing += TutorialToolboxControllerOnToolboxShowing;
        }

        public event Action SkipTutorialClicked;

        public bool IsToolboxShowing { get; private set; }

        public void BlinkCraftButton()
        {
            // Each call adds one more outline. Two calls stack two outlines over the button until
            // StopBlinking.
            AddOutline(_tutorialToolboxController.CraftButton);
        }

        public void BlinkInventory()
        {
            // Without this guard a second call would overwrite the field, and the first pooled
            // outline could never be put back.
            if (_inventoryOutline != null)
                return;

            _inventoryOutline = CreateOutline(_tutorialToolboxController.InventoryButton);
        }

        /// <summary>
        /// The movement controls exist only on touch screens; on desktop there is nothing to show.
        /// </summary>
        public void BlinkJoystick()
        {
            var touchControls = ControlsView as ITouchControlsView;
            if (touchControls != null)
                AddOutline(touchControls.Joystick.Obj.Transform);
        }

        public void BlinkJumpButton()
        {
            var touchControls = ControlsView as ITouchControlsView;
            if (touchControls != null)
                AddOutline(touchControls.RightJumpButton);
        }

        public void BlinkSneakButton()
        {
            // No touch check here, because the sneak button transform is part of every controls
            // view.
            AddOutline(ControlsView.SneakButtonTransform);
        }

        /// <summary>
        /// The hotbar slot holding the workbench blinks until the player selects it.
        /// </summary>
        public void BlinkWorkbenchSlot(int index, bool selected)
        {
            // The old outline goes back to the pool first, so a call with a new index moves the
            // outline instead of adding one.
            PutOutline(ref _workbenchSlotOutline);
            if (!selected)
                _workbenchSlotOutline = CreateOutline(_tutorialToolboxController.GetWorkbenchSlotTransform(index));
        }

        public void BlockCraftWindowShow(bool value)
        {
            _craftWindowBlocked = value;
        }

        /// <summary>
        /// Stops the player's controls while the next goal is prepared.
        /// </summary>
        public void BlockHUD()
        {
            // Undone by UnblockHUD or Reset, which both enable input again.
            UserInputService.Disable();
        }

        public void BlockInventoryShow(bool value)
        {
            ToolboxController.BlockInventoryShow(value);
        }

        public void DisposeAllOutline()
        {
            // Returns every outline to the pool: the list, the inventory one and the workbench
            // slot one.
            StopBlinking();
            StopBlinkingInventory();
            PutOutline(ref _workbenchSlotOutline);
        }

        public void HideHudBlinking()
        {
            _hudBlinkingShown = false;
            // Outlines stay alive while hidden and only their Enabled flag changes.
            // ShowHudBlinking brings back the same set.
            SetOutlinesEnabled(false);
        }

        /// <summary>
        /// The skip button is a notification the player can answer at any time; skipping is
        /// confirmed before the tutorial ends.
        /// </summary>
        public void InitializeSkipButton()
        {
            // SkipNotificationOnClosed runs when the notification closes. Only the positive answer
            // leads on to the confirmation dialog.
            TopNotificationService.ShowNotificationDialog(LangResources.Tutorial.TutorialTitle, LangResources.Tutorial.Skip,
                null, SkipNotificationOnClosed);
        }

        /// <summary>
        /// F3 hides or shows the hints.
        /// </summary>
        public void ProcessF3ButtonPressed()
        {
            if (_hudBlinkingShown)
                HideHudBlinking();
            else
                ShowHudBlinking();
        }

        public override IList<IReleasable> Release()
        {
            // Handlers are detached before outlines go back to the pool and the base releases its
            // parts, so none runs on a released controller.
            _tutorialToolboxController.ToolboxShowing -= TutorialToolboxControllerOnToolboxShowing;
            SkipTutorialClicked = null;
            DisposeAllOutline();

            var releasables = base.Release();
            // The base list also takes the two extra dependencies this class holds, so they are
            // released with the rest.
            releasables.Add(_notificationsController);
            releasables.Add(_outlineViewFactory);
            return releasables;
        }

        public void Reset()
        {
            // Brings the HUD back to its starting state: no outlines, no blocks, hints shown and
            // input on.
            DisposeAllOutline();
            _craftWindowBlocked = false;
            _hudBlinkingShown = true;
            ToolboxController.BlockInventoryShow(false);
            UserInputService.Enable();
            if (_notificationsInitialized)
                _notificationsController.ShowTopLabelMessage(string.Empty);
        }

        public void SetCurrentRecipeId(int itemId)
        {
            _tutorialToolboxController.SetCurrentRecipeId(itemId);
        }

        public void ShowGoalComplete()
        {
            // Notifications are set up lazily, on the first goal or completion message.
            InitializeNotifications();
            _notificationsController.ShowGoalComplete();
        }

        /// <summary>
        /// The goal stays on screen until the next one replaces it; an empty text clears it.
        /// </summary>
        public void ShowGoalDescription(string description)
        {
            InitializeNotifications();
            _notificationsController.ShowTopLabelMessage(description, false);
        }

        public void ShowHudBlinking()
        {
            _hudBlinkingShown = true;
            SetOutlinesEnabled(true);
        }

        public void StopBlinking()
        {
            // Every outline is returned to the factory before the list is cleared. Clearing first
            // would lose them.
            for (var i = 0; i < _outlines.Count; i++)
                _outlineViewFactory.Put(_outlines[i]);
            _outlines.Clear();
            // The toolbox runs its own blinking besides these outlines, so it is stopped here too.
            _tutorialToolboxController.StopBlinking();
        }

        public void StopBlinkingInventory()
        {
            PutOutline(ref _inventoryOutline);
        }

        public void UnblockHUD()
        {
            UserInputService.Enable();
        }

        protected override void ToolboxControllerOnWindowStateChanged(bool state)
        {
            // Set before the base call, so anything the base triggers already reads the new state.
            IsToolboxShowing = state;
            base.ToolboxControllerOnWindowStateChanged(state);
        }

        private void AddOutline(ITransform target)
        {
            _outlines.Add(CreateOutline(target));
        }

        private IOutlineView CreateOutline(ITransform target)
        {
            var outline = _outlineViewFactory.Create();
            outline.SetAnchor(target);
            // A new outline follows the current F3 hide state.
            outline.Enabled = _hudBlinkingShown;
            return outline;
        }

        private void InitializeNotifications()
        {
            if (_notificationsInitialized)
                return;

            // The flag is set first, so any later call returns at once.
            _notificationsInitialized = true;
            _notificationsController.Initialize(FPSAnchor);
            _notificationsController.ShowView();
        }

        private void PutOutline(ref IOutlineView outline)
        {
            // A second call on the same field does nothing.
            if (outline == null)
                return;

            _outlineViewFactory.Put(outline);
            // Cleared through ref, so the caller's field is null and the same outline is never put
            // back twice.
            outline = null;
        }

        private void SetOutlinesEnabled(bool enabled)
        {
            for (var i = 0; i < _outlines.Count; i++)
                _outlines[i].Enabled = enabled;
            if (_inventoryOutline != null)
                _inventoryOutline.Enabled = enabled;
            if (_workbenchSlotOutline != null)
                _workbenchSlotOutline.Enabled = enabled;
        }

        private void SkipConfirmationOnClosed(WindowButtonType windowButtonType)
        {
            // The dialog controller comes from WindowsService and other dialogs use it too.
            // Detaching at once keeps this handler from running when they close.
            WindowsService.DialogWindowController.Closed -= SkipConfirmationOnClosed;
            if (windowButtonType == WindowButtonType.Positive)
                SkipTutorialClicked?.Invoke();
            else
                InitializeSkipButton();
        }

        private void SkipNotificationOnClosed(TopNotificationSource source, WindowButtonType windowButtonType, object metaData)
        {
            if (windowButtonType != WindowButtonType.Positive)
                return;

            var dialog = WindowsService.DialogWindowController;
            // Subscribed before ShowView, so no close of this dialog is missed.
            dialog.Closed += SkipConfirmationOnClosed;
            ((IDialogWindowView) dialog.View).SetParameters(LangResources.Tutorial.TutorialTitle,
                LangResources.Tutorial.SkipConfirmation, LangResources.Common.Yes, LangResources.Common.No);
            dialog.ShowView();
        }

        /// <summary>
        /// While the craft window is blocked, opening it closes the toolbox again.
        /// </summary>
        private void TutorialToolboxControllerOnToolboxShowing(SurvivalInventoryWindowButtonType buttonType)
        {
            // Only the craft tab is refused. Other toolbox tabs open as usual.
            if (_craftWindowBlocked && buttonType == SurvivalInventoryWindowButtonType.Craft)
                ToolboxController.Close();
        }
    }
}
