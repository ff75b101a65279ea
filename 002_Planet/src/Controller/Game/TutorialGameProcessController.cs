/*
 * Runs the single-player tutorial on top of the survival game process. It starts the tutorial
 * service, then turns each tutorial goal into HUD hints, analytics events and blocks placed in the
 * world. It also reacts to the service's goal-complete, reset and all-complete events and to the
 * tutorial server's respawn. Both the HUD-ready and the chunks-built callbacks lead into
 * StartTutorial, which either shows a greeting window first or activates the current goal at once.
 * Finishing or skipping disables input, turns the tutorial option off and raises TutorialFinished.
 * Release undoes the subscriptions and the reduced chunk height, and passes the tutorial services
 * back in the list of objects to release.
 */
using System;
using System.Collections.Generic;
using Planet.Ads;
using Planet.Controller.Audio;
using Planet.Controller.Entity;
using Planet.Controller.Environment;
using Planet.Controller.Game.HUD;
using Planet.Controller.Game.Module;
using Planet.Controller.Game.Survival;
using Planet.Controller.Map;
using Planet.Controller.Network;
using Planet.Controller.ProgressBar;
using Planet.Controller.Shared.Spinner;
using Planet.Enums;
using Planet.Model;
using Planet.Model.Atlas;
using Planet.Model.DamageSource;
using Planet.Model.Inventory;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Map.Item;
using Planet.Model.Options;
using Planet.Model.Tutorial;
using Planet.Service.Audio;
using Planet.Service.CrashWatcher;
using Planet.Service.EntityPool;
using Planet.Service.Facebook;
using Planet.Service.Friendship;
using Planet.Service.Map;
using Planet.Service.MediaShare;
using Planet.Service.ModalWindowsService;
using Planet.Service.Network;
using Planet.Service.Options;
using Planet.Service.ParticleGenerator;
using Planet.Service.Rewards;
using Planet.Service.Survival;
using Planet.Service.Tools;
using Planet.Service.Tutorial;
using Planet.Service.TopNotification;
using Planet.Service.UserInput;
using Planet.Tools;
using Planet.Tools.Map;
using Planet.View;
using Planet.View.Shared.ToolButton;
using protocol;
using UnityEngine;
using Zenject;
using Zenjector.Interface;
using Block = Planet.Model.Map.Block.Block;

namespace Planet.Controller.Game
{
    /// <summary>
    /// Survival game process with tutorial behaviour layered on top; several base handlers are
    /// overridden with empty bodies so that the base reaction does not run during the tutorial.
    /// </summary>
    public class TutorialGameProcessController : SurvivalGameProcessController
    {
        /// <summary>
        /// Passed to the static Chunk.InitHeight in the constructor; Release puts Map.WorldHeight
        /// back, so the two calls must stay paired.
        /// </summary>
        private const int TutorialWorldHeight = 256;
        /// <summary>
        /// Stair levels up to this height are one block wide; above it the width grows by two per
        /// level (height 23 spans widths -1..1, height 24 spans -2..2).
        /// </summary>
        private const int OneBlockStairsHeight = 22;
        /// <summary>
        /// Exclusive upper bound for both stair height and stair distance, so levels run 0..24 and
        /// each reaches out to distance 24.
        /// </summary>
        private const int MaxStairsHeight = 25;

        /// <summary>
        /// Raised only through OnTutorialFinished after FinishTutorial; Release sets it to null so
        /// no handler outlives the controller.
        /// </summary>
        public event Action TutorialFinished;

        private readonly IBlocksProcessService _blocksProcessService;
        /// <summary>
        /// Set to true before the greeting window opens; when that window closes, user input is
        /// re-enabled only if this flag is true.
        /// </summary>
        private bool _currentUserInputState;
        /// <summary>
        /// True from a goal's completion until the next ActivateGoal; while true,
        /// HudControllerOnUserInputStateChanged does not start the inventory blinking for Craft
        /// goals.
        /// </summary>
        private bool _goalFinished;
        private ITutorialHUDController _hudController;
        private readonly IOptionsService _optionsService;
        /// <summary>
        /// Chooses the StartTutorial path: true shows the greeting window and is then cleared,
        /// false activates the current goal directly. It starts true and is overwritten by each
        /// TutorialReset event.
        /// </summary>
        private bool _resetTutorial;
        private ITutorialServer _tutorialServer;
        private ITutorialService _tutorialService;

        /// <summary>
        /// The tutorial world does not highlight spawn zones.
        /// </summary>
        protected override bool SpawnZoneHighlightingEnabled => false;

        public TutorialGameProcessController(IProcessEventService processEventService,
                                             IProcessActionService processActionService,
                                             IEntityPoolService entityPoolService,
                                             IEnvironmentController environmentController,
                                             IMapController mapController,
                                             IProgressBarController progressBarController,
                                             IUserInputService userInputService,
                                             IBlockInteractionController blockInteractionController,
                                             ITeleportService teleportService,
                                             IPlayerController playerController,
                                             ITutorialHUDController hudController,
                                             IWindowsService windowsService,
                                             IOptionsService optionsService,
                                             IBlocksProcessService blocksProcessService,
                                             IMap map,
                                             IAccount account,
                                             IAudioListenerService audioListenerService,
                                             IModalViewStack modalViewStack,
                                             IViewStack viewStack,
                                             ISpinnerController spinnerController,
                                             IThreadController threadController,
                                             IViewControllerFactory viewControllerFactory,
                                             IItemStackFactory itemStackFactory,
                                             IEntityInteractionService entityInteractionService,
                                             IPortalActivationService portalActivationService,
                                             IDamageController damageController,
                                             IMediaShareService mediaShareService,
                                             ITutorialServer tutorialServer,
                                             ITutorialService tutorialService,
                                             IDelayedStartLauncher delayedStartLauncher,
                                             ICraftRecipesService craftRecipesService,
                                             IFacebookService facebookService,
                                             IParticleGeneratorService particleGeneratorService,
                                             IAtlasResources atlasResources,
                                             IAnimateTexturesService animateTexturesService,
                                             IGenericFactory<IDirectionArrowController> directionArrowControllerFactory,
                                             ICrashWatcherService crashWatcherService,
                                             IDamageSourceLibrary damageSourceLibrary,
                                             IAudioController audioController,
                                             LazyInject<IAverageFPS> averageFps,
                                             IToolsService toolsService,
                                             IAdsManager adsManager,
                                             ITopNotificationService topNotificationService,
                                             ITextMeshGameObjectFactory textMeshGameObjectFactory,
                                             IRewardService rewardService,
                                             IFriendshipService friendshipService,
                                             IGenericFactory<IGPCModule> gpcModuleFactory,
                                             IPingController pingController)
            : base(processEventService,
                   processActionService,
                   entityPoolService,
                   environmentController,
                   mapController,
                   progressBarController,
                   userInputService,
                   blockInteractionController,
                   teleportService,
                   playerController,
                   hudController,
                   windowsService,
                   optionsService,
                   blocksProcessService,
                   map,
                   account,
                   audioListenerService,
                   modalViewStack,
                   viewStack,
                   spinnerController,
                   threadController,
                   viewControllerFactory,
                   itemStackFactory,
                   entityInteractionService,
                   portalActivationService,
                   damageController,
                   mediaShareService,
                   craftRecipesService,
                   facebookService,
                   particleGeneratorService,
                   atlasResources,
                   animateTexturesService,
                   directionArrowControllerFactory,
                   delayedStartLauncher,
                   crashWatcherService,
                   damageSourceLibrary,
                   audioController,
                   averageFps,
                   toolsService,
                   adsManager,
                   topNotificationService,
                   textMeshGameObjectFactory,
                   rewardService,
                   friendshipService,
                   gpcModuleFactory,
                   pingController
            )
        {
            _hudController = hudController;
            _optionsService = optionsService;
            _blocksProcessService = blocksProcessService;
            _tutorialServer = tutorialServer;
            _tutorialService = tutorialService;
            // The service is started and then subscribed to; Release removes the same three
            // handlers plus the server's Respawn handler.
            _tutorialService.Start();
            _tutorialService.CompleteGoal += TutorialServiceOnCompleteGoal;
            _tutorialService.TutorialsCompleted += TutorialServiceOnTutorialsCompleted;
            _tutorialService.TutorialReset += TutorialServiceOnTutorialReset;
            _tutorialServer.Respawn += TutorialServerOnRespawn;
            // Marks the application as single-player for the lifetime of the tutorial.
            ToolsService.ApplicationStateManager.SetState(ApplicationState.Singleplayer);
            _hudController.Reset();
            _hudController.SkipTutorialClicked += HUDControllerOnSkipTutorialClicked;
            _resetTutorial = true;
            // Lowers the static chunk height for the tutorial world; Release restores it from
            // Map.WorldHeight.
            Chunk.InitHeight(TutorialWorldHeight);
            // The F3 hook exists only on standalone builds, and Release checks the same condition
            // before unsubscribing.
            if (DeviceInfo.IsStandalone) UserInputService.F3ButtonPressed += UserInputServiceOnF3ButtonPressed;
        }

        /// <summary>
        /// Logs the skip for analytics and then ends the tutorial the same way as a full
        /// completion.
        /// </summary>
        private void HUDControllerOnSkipTutorialClicked()
        {
            AnalyticsWrapper.LogEventWithParameters("tutorial", new Dictionary<string, string>
            {
                { "skip", "tutorial" }
            });
            FinishTutorial();
        }

        /// <summary>
        /// Runs once per greeting: it unsubscribes itself from the window's Closed event, brings
        /// the player back, activates the current goal and shows its description. The goal index is
        /// zero-based, so index 2 of 10 goals is shown as 3/10.
        /// </summary>
        private void TutorialGreetingsMessageWindowControllerOnClosed()
        {
            if (_currentUserInputState) UserInputService.Enable();
            PlayerController.Enabled = true;
            PlayerController.Stop();
            WindowsService.MessageWindowController.Closed -= TutorialGreetingsMessageWindowControllerOnClosed;
            var currentGoal = _tutorialService.CurrentGoal;
            ActivateGoal(currentGoal);
            _hudController.ShowGoalDescription(string.Format("{0}{1} {2}/{3} - {4}", "[b]", LangResources.Messages.Goal.ToUpper(),
                                                             _tutorialService.CurrentTutorialGoalIndex + 1, _tutorialService.GoalsCount,
                                                             currentGoal.Description.ToUpper()));
            _hudController.InitializeSkipButton();
            _hudController.Show(false);
        }

        /// <summary>
        /// Restarts from goal 0, unless the current goal is a Finish goal, in which case it
        /// restarts at the current index. It clears the entities of every chunk from MinChunk to
        /// MaxChunk inclusive before resetting the service, then shrinks the look radius to 3 and
        /// rebuilds the map.
        /// </summary>
        private void TutorialServerOnRespawn()
        {
            _tutorialServer.TaskToRestart = 0;
            if (_tutorialService.CurrentGoal.Type == TutorialGoalType.Finish)
                _tutorialServer.TaskToRestart = _tutorialService.CurrentTutorialGoalIndex;
            for (var x = Map.MinChunk.X; x <= Map.MaxChunk.X; x++)
            for (var z = Map.MinChunk.Z; z <= Map.MaxChunk.Z; z++)
            {
                var chunkPos = new Vector2i(x, z);
                EntityPoolService.ClearChunkEntities(chunkPos);
            }

            _tutorialService.Reset(_tutorialServer.TaskToRestart);
            _hudController.DisposeAllOutline();
            MapController.SetLookRadius(3);
            MapController.Rebuild();
        }

        /// <summary>
        /// Locks the HUD and the craft window while the completion is shown, and stops the blinking
        /// that belongs to the finished goal's type. The next goal is activated from a delayed
        /// action: 1 when the whole tutorial is complete, otherwise 1000 (in the launcher's own
        /// units).
        /// </summary>
        private void TutorialServiceOnCompleteGoal(bool autoComplete)
        {
            _hudController.BlockCraftWindowShow(true);
            _goalFinished = true;
            _hudController.ShowGoalComplete();
            switch (_tutorialService.CurrentGoal.Type)
            {
                case TutorialGoalType.Craft:
                    _hudController.CloseInventory();
                    _hudController.StopBlinkingInventory();
                    _hudController.StopBlinking();
                    break;
                case TutorialGoalType.Finish:
                    _hudController.StopBlinking();
                    break;
            }

            // The index is read here, before NextGoal is requested in the delayed action, so the
            // event names the goal that has just been completed.
            AnalyticsWrapper.LogEventWithParameters("tutorial", new Dictionary<string, string>
            {
                { "complete", "goal" + _tutorialService.CurrentTutorialGoalIndex }
            });
            PlayerController.Stop();
            _hudController.BlockHUD();
            DelayedStartLauncher.PerformAction(() =>
            {
                // The null-conditional lets the delayed action return quietly if Release has
                // already nulled the service. A null next goal also returns here without calling
                // UnblockHUD.
                var goal = _tutorialService?.NextGoal;
                if (goal == null)
                    return;

                ActivateGoal(goal);
                _hudController.ShowGoalDescription(string.Format("{0}{1} {2}/{3} - {4}", "[b]", LangResources.Messages.Goal.ToUpper(),
                                                                 _tutorialService.CurrentTutorialGoalIndex + 1, _tutorialService.GoalsCount,
                                                                 goal.Description.ToUpper()));
                _hudController.UnblockHUD();
            }, _tutorialService.IsTutorialComplete ? 1 : 1000, true);
        }

        /// <summary>
        /// Clears the goal text and chat. The flag decides whether the next StartTutorial shows the
        /// greeting again (true) or resumes the goal directly (false).
        /// </summary>
        private void TutorialServiceOnTutorialReset(bool resetToFirstGoal)
        {
            _hudController.ShowGoalDescription(string.Empty);
            _resetTutorial = resetToFirstGoal;
            _hudController.ClearChatMessages();
        }

        /// <summary>
        /// All goals are done: logs completion and ends the tutorial through the same path that the
        /// skip button uses.
        /// </summary>
        private void TutorialServiceOnTutorialsCompleted()
        {
            AnalyticsWrapper.LogEventWithParameters("tutorial", new Dictionary<string, string>
            {
                { "complete", "tutorial" }
            });
            FinishTutorial();
        }

        private void UserInputServiceOnF3ButtonPressed()
        {
            _hudController.ProcessF3ButtonPressed();
        }

        /// <summary>
        /// Order matters: the handlers and the chunk height are undone first, and base.Release
        /// builds the list. The tutorial-specific services are then appended so the caller releases
        /// them, and finally the references are nulled. The cast assumes ProcessActionService is
        /// the local implementation and throws otherwise.
        /// </summary>
        public override IList<IReleasable> Release()
        {
            if (DeviceInfo.IsStandalone) UserInputService.F3ButtonPressed -= UserInputServiceOnF3ButtonPressed;
            TutorialFinished = null;
            Chunk.InitHeight(Map.WorldHeight);
            _tutorialService.CompleteGoal -= TutorialServiceOnCompleteGoal;
            _tutorialService.TutorialsCompleted -= TutorialServiceOnTutorialsCompleted;
            _tutorialService.TutorialReset -= TutorialServiceOnTutorialReset;
            _tutorialServer.Respawn -= TutorialServerOnRespawn;
            var result = base.Release();
            result.Add((ILocalProcessActionService)ProcessActionService);
            result.Add(_tutorialService);
            result.Add(_tutorialServer);
            _hudController.Reset();
            _tutorialService = null;
            _tutorialServer = null;
            ProcessActionService = null;
            _hudController = null;
            return result;
        }

        /// <summary>
        /// Portal entry notification from the base class is suppressed in the tutorial.
        /// </summary>
        protected override void EnterPortalNotify()
        {
        }

        /// <summary>
        /// Item drops are ignored; the base drop handling never runs here.
        /// </summary>
        protected override void HUDControllerOnDropItem(ItemStack itemStack, int slot)
        {
        }

        /// <summary>
        /// HUD readiness is one of the two triggers for StartTutorial; the other is
        /// MapControllerOnChunkletsAroundPlayerBuilt.
        /// </summary>
        protected override void HUDControllerOnReady()
        {
            base.HUDControllerOnReady();
            StartTutorial();
        }

        /// <summary>
        /// Picking a tool can change the hotbar, so the workbench slot hint is checked again
        /// afterwards.
        /// </summary>
        protected override void HudControllerOnToolButtonClicked(IToolButton toolButton, bool hotbarClicked)
        {
            base.HudControllerOnToolButtonClicked(toolButton, hotbarClicked);
            CheckBlinkWorkbench();
        }

        /// <summary>
        /// Shows or hides the HUD hints with the input state. For Craft goals other than goal index
        /// 8, and only while the goal is unfinished, it also starts or stops the inventory
        /// blinking.
        /// </summary>
        protected override void HudControllerOnUserInputStateChanged(bool state)
        {
            base.HudControllerOnUserInputStateChanged(state);
            if (state)
            {
                _hudController.ShowHudBlinking();
                CheckBlinkWorkbench();
            }
            else
            {
                _hudController.HideHudBlinking();
            }

            if (_tutorialService.CurrentGoal.Type != TutorialGoalType.Craft || _tutorialService.CurrentTutorialGoalIndex == 8 || _goalFinished)
                return;

            if (state)
                _hudController.BlinkInventory();
            else
                _hudController.StopBlinkingInventory();
        }

        /// <summary>
        /// The flag is set before StartTutorial so that the greeting window's Closed handler can
        /// re-enable input. Once _resetTutorial has been consumed, a later StartTutorial call takes
        /// the direct-activation path.
        /// </summary>
        protected override void MapControllerOnChunkletsAroundPlayerBuilt()
        {
            _currentUserInputState = true;
            StartTutorial();
            base.MapControllerOnChunkletsAroundPlayerBuilt();
        }

        /// <summary>
        /// The player is initialized before the base handler runs, and the tutorial is then reset
        /// to its first goal.
        /// </summary>
        protected override void MapControllerOnInitialBuildChunksCompleted()
        {
            PlayerController.Initialize(true);
            base.MapControllerOnInitialBuildChunksCompleted();
            _tutorialService.Reset(0);
        }

        /// <summary>
        /// Action failures reported by the process event service produce no reaction here.
        /// </summary>
        protected override void ProcessEventServiceOnActionFailed(ActionError actionError, pMessage.Type type)
        {
        }

        protected override void ShowSpawnZoneRestrictionMessage()
        {
        }

        protected override void TraderEntityClicked(int shopId)
        {
        }

        protected override void UserInputServiceOnF2ButtonPressed()
        {
        }

        protected override void UserInputServiceOnTButtonPressed()
        {
        }

        /// <summary>
        /// Logs the goal start, clears the finished flag and unlocks the inventory and craft
        /// windows, then adds type-specific hints. Movement and Jump only blink controls on mobile.
        /// Mine and Finish build their targets in the world near the player.
        /// </summary>
        private void ActivateGoal(TutorialGoal goal)
        {
            AnalyticsWrapper.LogEventWithParameters("tutorial", new Dictionary<string, string>
            {
                { "start", "goal" + _tutorialService.CurrentTutorialGoalIndex }
            });
            _goalFinished = false;
            goal.Activate();
            _hudController.BlockInventoryShow(false);
            _hudController.BlockCraftWindowShow(false);
            if (goal.Type == TutorialGoalType.Craft)
            {
                // Goal index 8 keeps the inventory locked instead of blinking it; every other
                // Craft goal blinks the inventory.
                if (_tutorialService.CurrentTutorialGoalIndex == 8)
                    _hudController.BlockInventoryShow(true);
                else
                    _hudController.BlinkInventory();
                _hudController.BlinkCraftButton();
            }

            // Cleared here for every goal and set again only in the Craft case, so no recipe stays
            // selected from an earlier goal.
            _hudController.SetCurrentRecipeId(-1);
            switch (goal.Type)
            {
                case TutorialGoalType.Movement:
                    if (DeviceInfo.IsMobile)
                        _hudController.BlinkJoystick();

                    break;
                case TutorialGoalType.Jump:
                    if (DeviceInfo.IsMobile)
                        _hudController.BlinkJumpButton();

                    break;
                case TutorialGoalType.Craft:
                    _hudController.SetCurrentRecipeId(((CraftTutorialGoal)_tutorialService.CurrentGoal).ItemId);
                    break;
                case TutorialGoalType.PutBlock:
                    var blockId = ((PutBlockTutorialGoal)_tutorialService.CurrentGoal).BlockId;
                    var inventory = PlayerController.InventoryController.Inventory.MainInventory;
                    var indexes = PlayerController.InventoryController.Inventory.HotBar;

                    // Scans the hotbar without breaking out, so the last slot holding the goal's
                    // block id wins. idx is a hotbar position, and indexes[idx] turns it into the
                    // main-inventory index used by the calls below.
                    var idx = -1;
                    for (var i = 0; i < indexes.Length; i++)
                        if (inventory[indexes[i]].Item.Id == blockId)
                            idx = i;

                    PlayerController.SelectInventoryItem(indexes[idx], true, false);
                    _hudController.UpdateAndSelectHotBarSlot(indexes[idx], true);
                    ProcessActionService.HandAction(ActionType.ChangeItem, indexes[idx]);
                    break;
                case TutorialGoalType.Mine:
                    CardinalDirections playerDirection;
                    // Looks for a clear run of 6 blocks in a single lane (width 0), starting about
                    // 10 blocks from the player. The run direction is turned perpendicular to
                    // where the camera faces.
                    var blockPosition = GetBlockPosition(6, 0, out playerDirection, 10, true);

                    // Places block id 17 at the start and at offsets 1..5 along the chosen
                    // direction, six blocks in a line. For North these are blockPosition plus
                    // Forward*1 to Forward*5.
                    _blocksProcessService.PutBlockData(17, 0, blockPosition);
                    for (var i = 1; i < 6; i++)
                        _blocksProcessService.PutBlockData(17, 0, blockPosition + (
                                                               playerDirection == CardinalDirections.North || playerDirection == CardinalDirections.South
                                                                   ? playerDirection == CardinalDirections.North
                                                                         ? Vector3i.Forward * i
                                                                         : Vector3i.Back * i
                                                                   : playerDirection == CardinalDirections.East
                                                                       ? Vector3i.Right * i
                                                                       : Vector3i.Left * i));
                    break;
                case TutorialGoalType.Finish:
                    CardinalDirections playerDirection2;
                    // Needs a 35-block run, three lanes wide (width 1), about 4 blocks out. The
                    // stairs are built there, and the portal base is taken from the last stair
                    // block: one step along the direction, two perpendicular steps back and one
                    // block up.
                    var blockPosition2 = GetBlockPosition(35, 1, out playerDirection2, 4);
                    var blockPos = GenerateStairs(blockPosition2, playerDirection2) + playerDirection2 - playerDirection2.Perpendicular() -
                                   playerDirection2.Perpendicular() + Vector3i.Up;
                    GeneratePortal(blockPos, playerDirection2);
                    GeneratePortalBorder(blockPos, playerDirection2);
                    if (DeviceInfo.IsMobile)
                        _hudController.BlinkSneakButton();
                    break;
            }

            // If the toolbox is not open, this replays a "false" input-state change, which hides
            // the HUD blinking set up above.
            if (!_hudController.IsToolboxShowing)
                HudControllerOnUserInputStateChanged(false);
        }

        /// <summary>
        /// Acts only on the PutBlock goal with index 7. If item id 58 is not in the hotbar, it
        /// selects the item from the main inventory and searches the hotbar again. When a slot is
        /// found, that slot blinks, and the second argument says whether it is the current hotbar
        /// slot.
        /// </summary>
        private void CheckBlinkWorkbench()
        {
            if (_tutorialService.CurrentGoal.Type != TutorialGoalType.PutBlock ||
                _tutorialService.CurrentTutorialGoalIndex != 7) return;
            var inventoryPlayer = PlayerController.InventoryController.Inventory;
            var indexes = inventoryPlayer.HotBar;

            var idx = GetWorkbenchIndexInHotbar(indexes, inventoryPlayer);
            if (idx == -1)
            {
                idx = GetWorkbenchIndexInMainInventory(inventoryPlayer, idx);
                PlayerController.SelectInventoryItem(idx, false, false);
                _hudController.UpdateAndSelectHotBarSlot(idx, true);
                ProcessActionService.HandAction(ActionType.ChangeItem, idx);
                idx = GetWorkbenchIndexInHotbar(indexes, inventoryPlayer);
            }
            if(idx != -1)
                _hudController.BlinkWorkbenchSlot(idx, idx == PlayerController.CurrentHotbarSlot);
        }

        /// <summary>
        /// Stops the player and disables input before leaving the game. It then clears the tutorial
        /// option so the tutorial is off from then on, restores the look radius and notifies the
        /// TutorialFinished listeners last.
        /// </summary>
        private void FinishTutorial()
        {
            PlayerController.Stop();
            UserInputService.Disable();
            _optionsService.SetTutorialEnabled(false);
            _tutorialServer.RestoreLookRadius();
            QuitGame(false);
            OnTutorialFinished();
        }

        /// <summary>
        /// Fills a 3-wide by 4-high panel, 12 blocks of id 90, from the base upward. For North and
        /// South the panel spans X; for the other directions it spans Z.
        /// </summary>
        private void GeneratePortal(Vector3i blockPosition, CardinalDirections playerDirection)
        {
            for (var i = -1; i <= 1; i++)
                for (var j = 0; j < 4; j++)
                {
                    var blockPos = blockPosition + (playerDirection == CardinalDirections.North || playerDirection == CardinalDirections.South
                                                        ? new Vector3i(i, j, 0)
                                                        : new Vector3i(0, j, i));
                    _blocksProcessService.PutBlockData(90, 0, blockPos);
                }
        }

        /// <summary>
        /// Surrounds the portal base with block id 7. There are three blocks one below the base and
        /// three at four above it, each at offsets of zero and one perpendicular step. Two columns
        /// run from -1 to +4 at two perpendicular steps on each side, so 18 blocks in all.
        /// </summary>
        private void GeneratePortalBorder(Vector3i blockPosition, CardinalDirections playerDirection)
        {
            var botBorder = blockPosition + Vector3i.Down;
            _blocksProcessService.PutBlockData(7, 0, botBorder);
            _blocksProcessService.PutBlockData(7, 0, botBorder + playerDirection.Perpendicular());
            _blocksProcessService.PutBlockData(7, 0, botBorder - playerDirection.Perpendicular());

            var topBorder = blockPosition + Vector3i.Up * 4;
            _blocksProcessService.PutBlockData(7, 0, topBorder);
            _blocksProcessService.PutBlockData(7, 0, topBorder + playerDirection.Perpendicular());
            _blocksProcessService.PutBlockData(7, 0, topBorder - playerDirection.Perpendicular());

            for (var i = -1; i < 4 + 1; i++)
            {
                var pos = new Vector3i(blockPosition.X, blockPosition.Y + i, blockPosition.Z);
                _blocksProcessService.PutBlockData(7, 0, pos + playerDirection.Perpendicular() + playerDirection.Perpendicular());
                _blocksProcessService.PutBlockData(7, 0, pos - playerDirection.Perpendicular() - playerDirection.Perpendicular());
            }
        }

        /// <summary>
        /// At each height h (0..24) a solid row runs from distance h to 24, so every level starts
        /// one block further out and the result is a ramp. For example, height 0 has 25 blocks and
        /// height 22 has 3. Only levels 23 and 24 are wider than one block.
        /// </summary>
        private Vector3i GenerateStairs(Vector3i blockPosition, CardinalDirections playerDirection)
        {
            var blockPos = blockPosition;
            for (var height = 0; height < MaxStairsHeight; height++)
                for (var distance = height; distance < MaxStairsHeight; distance++)
                {
                    var start = height > OneBlockStairsHeight ? OneBlockStairsHeight - height : 0;
                    for (var width = start; width <= (height > OneBlockStairsHeight ? Mathf.Abs(OneBlockStairsHeight - height) : 0); width++)
                    {
                        // Distance runs along the facing axis and is negated for South and West.
                        // The width offset goes on the other axis without any sign change.
                        blockPos = blockPosition + (playerDirection == CardinalDirections.North || playerDirection == CardinalDirections.South
                                                        ? new Vector3i(width,
                                                                       height,
                                                                       playerDirection == CardinalDirections.North ? distance : -distance)
                                                        : new Vector3i(playerDirection == CardinalDirections.East ? distance : -distance,
                                                                       height,
                                                                       width));
                        _blocksProcessService.PutBlockData(7, 0, blockPos);
                    }
                }

            // Returns the last block placed: height 24, distance 24, width offset +2. This is the
            // top far corner of the ramp.
            return blockPos;
        }

        /// <summary>
        /// Searches for a place where a run of `length` blocks in each of 2*width+1 parallel lanes
        /// can go. Each rejection turns the search 20 degrees; after passing 360 (19 angles, 0 to
        /// 360) it moves 3 blocks further out. Once the counter has gone above 7, the search
        /// restarts from distance 0 with the run direction taken from the camera alone. The loop
        /// repeats until a candidate passes.
        /// </summary>
        private Vector3i GetBlockPosition(int length, int width, out CardinalDirections playerDirection, int distance,
                                          bool perpendicular = false)
        {
            bool allowToPut;
            Vector3i worldPos;
            var rotAngle = 0;
            var rotCounter = 0;
            var secondTrack = false;
            do
            {
                allowToPut = true;
                // A camera yaw of 0 gives dir (0, 0, 1), which is +Z, and a yaw of 90 gives (1, 0,
                // 0). rotAngle turns the probe away from the camera direction.
                var dir = new Vector3((float)Math.Cos((90 - PlayerController.CameraRotation.y + rotAngle) * Mathf.Deg2Rad),
                                      0,
                                      (float)Math.Sin((90 - PlayerController.CameraRotation.y + rotAngle) * Mathf.Deg2Rad));
                var point = PlayerController.Position + dir * distance;
                // The height is fixed at 51, and the int casts truncate toward zero (for example
                // -3.7 becomes -3).
                worldPos = new Vector3i((int)point.x, 51, (int)point.z);
                playerDirection = ((PlayerController.CameraRotation.y + (secondTrack ? 0 : rotAngle)) * Mathf.Deg2Rad % (2 * Mathf.PI))
                   .GetCardinalDirectionByRotation();
                if (perpendicular)
                    playerDirection = playerDirection.Perpendicular();
                for (var k = -width; k <= width; k++)
                {
                    var position = worldPos + (playerDirection == CardinalDirections.North || playerDirection == CardinalDirections.South
                                                   ? Vector3i.Right
                                                   : Vector3i.Forward) * k;
                    for (var i = 0; i < length; i++)
                    {
                        // A candidate is rejected if any block of the run lies in a spawn chunk or
                        // in the player's own X/Z column.
                        if (Map.GetChunk(Chunk.ToChunkPosition(position)).IsSpawnChunk || position.X == PlayerController.Position3I.X && position.Z == PlayerController.Position3I.Z)
                        {
                            allowToPut = false;
                            break;
                        }

                        // Blocks reported as stubs also reject the candidate; null blocks are
                        // accepted.
                        if (Map.GetBlock(position.X, position.Y, position.Z) != null &&
                            Map.GetBlock(position.X, position.Y, position.Z).IsStub)
                        {
                            allowToPut = false;
                            break;
                        }

                        position += playerDirection == CardinalDirections.North || playerDirection == CardinalDirections.South
                                        ? playerDirection == CardinalDirections.North
                                              ? Vector3i.Forward
                                              : Vector3i.Back
                                        : playerDirection == CardinalDirections.East
                                            ? Vector3i.Right
                                            : Vector3i.Left;
                    }

                    if (!allowToPut)
                        break;
                }

                if (!allowToPut) rotAngle += 20;
                if (rotAngle > 360)
                {
                    rotAngle = 0;
                    distance += 3;
                    if (rotCounter > 7)
                    {
                        secondTrack = true;
                        rotCounter = 0;
                        distance = 0;
                    }

                    rotCounter++;
                }
            } while (!allowToPut);

            return worldPos;
        }

        /// <summary>
        /// Returns the hotbar position (not the main-inventory index) of the first slot holding
        /// item id 58, or -1.
        /// </summary>
        private static int GetWorkbenchIndexInHotbar(int[] hotBar, IInventoryPlayer inventoryPlayer)
        {
            var idx = -1;
            for (var i = 0; i < hotBar.Length; i++)
                if (inventoryPlayer.MainInventory[hotBar[i]].Item.Id == 58)
                {
                    idx = i;
                    break;
                }

            return idx;
        }

        /// <summary>
        /// Returns the main-inventory index of the first item with id 58, or the idx passed in when
        /// none matches.
        /// </summary>
        private int GetWorkbenchIndexInMainInventory(IInventoryPlayer inventoryPlayer, int idx)
        {
            for (var i = 0; i < PlayerController.InventoryController.Inventory.MainInventory.Length; i++)
                if (inventoryPlayer.MainInventory[i].Item.Id == 58)
                {
                    idx = i;
                    break;
                }

            return idx;
        }

        private void OnTutorialFinished()
        {
            TutorialFinished?.Invoke();
        }

        /// <summary>
        /// Both paths wait a delay of 100 first. The first start disables the player and input,
        /// closes the HUD and shows the greeting window, whose Closed handler activates the goal
        /// later. A resumed start activates the current goal at once and re-enables input and the
        /// player.
        /// </summary>
        private void StartTutorial()
        {
            if (_resetTutorial)
            {
                _resetTutorial = false;
                DelayedStartLauncher.PerformAction(() =>
                {
                    _currentUserInputState = true;
                    PlayerController.Enabled = false;
                    PlayerController.Stop();
                    UserInputService.Disable();
                    _hudController.Close();
                    MapController.EnableChunkletsRenderer(true);
                    WindowsService.MessageWindowController.ShowTutorialGreetings();
                    WindowsService.MessageWindowController.Closed += TutorialGreetingsMessageWindowControllerOnClosed;
                }, 100, true);
            }
            else
            {
                DelayedStartLauncher.PerformAction(() =>
                {
                    var currentGoal = _tutorialService.CurrentGoal;
                    ActivateGoal(currentGoal);
                    _hudController.ShowGoalDescription(string.Format("{0}{1} {2}/{3} - {4}", "[b]", LangResources.Messages.Goal.ToUpper(),
                                                                     _tutorialService.CurrentTutorialGoalIndex + 1, _tutorialService.GoalsCount,
                                                                     currentGoal.Description.ToUpper()));
                    UserInputService.Enable();
                    PlayerController.Enabled = true;
                }, 100, true);
            }
        }
    }
}
