/*
 * Runs the survival-mode game session on the client, on top of the shared GameProcessController.
 * The constructor stores the survival-only services and calls Subscribe, which wires handlers to
 * events from the process event, HUD, entity pool, map, input, portal, crafting and timer
 * services. Those handlers turn server events into player, inventory and HUD updates, and turn
 * player input into ProcessActionService requests. A death leads from PlayerDie through the die or
 * home-point dialogs to StartRespawn, and ends when chunk-load events restore the HUD. Release
 * detaches these handlers, releases the state the base class tracks and hands the survival-owned
 * services back for disposal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
using Planet.Controller.Shared.Windows;
using Planet.Controller.Shared.Windows.DialogWindow;
using Planet.Enums;
using Planet.Enums.Thread;
using Planet.Enums.View;
using Planet.Enums.View.Store;
using Planet.Model.Atlas;
using Planet.Model.DamageSource;
using Planet.Model.Entity;
using Planet.Model.Inventory;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Map.Item;
using Planet.Model.Map.Item.Data;
using Planet.Model.Network.Protobuf.Elements;
using Planet.Model.Options;
using Planet.Model.View.Friendship;
using Planet.Scripts.Enums.View;
using Planet.Service.Achievement;
using Planet.Service.Audio;
using Planet.Service.CrashWatcher;
using Planet.Service.EntityPool;
using Planet.Service.Facebook;
using Planet.Service.Friendship;
using Planet.Service.MediaShare;
using Planet.Service.Map;
using Planet.Service.ModalWindowsService;
using Planet.Service.Network;
using Planet.Service.Options;
using Planet.Service.ParticleGenerator;
using Planet.Service.Rewards;
using Planet.Service.Survival;
using Planet.Service.Tools;
using Planet.Service.TopNotification;
using Planet.Service.UserInput;
using Planet.Tools;
using Planet.Tools.Map;
using Planet.View;
using Planet.View.Entity;
using UnityEngine;
using Zenject;
using Zenjector.Interface;

namespace Planet.Controller.Game
{
    public class SurvivalGameProcessController : GameProcessController
    {
        /// <summary>
        /// Offset in world units that PushPlayerAwayFromPortal applies along one horizontal axis
        /// when the player leaves the map-regions window without choosing a destination.
        /// </summary>
        private const float DistanceToPushPlayerFromPortal = 2;
        private readonly ICraftRecipesService _craftRecipesService;
        private readonly ICrashWatcherService _crashWatcherService;
        private readonly IDelayedStartLauncher _delayedStartLauncher;
        private readonly ISurvivalHUDController _hudController;
        private readonly IViewControllerFactory _viewControllerFactory;

        private IDamageController _damageController;
        private IDamageSourceLibrary _damageSourceLibrary;
        private IDieWindowController _dieWindowController;
        /// <summary>
        /// Set when the player confirms the respawn dialog and SuicideAction is sent. PlayerDie
        /// reads it to respawn straight away instead of showing the die window, then clears it.
        /// </summary>
        private bool _isSuicideActivate;
        /// <summary>
        /// True from a dig start that has a throwable item in hand until the next dig stop. While
        /// it is set, every timer tick calls TryToThrowItem.
        /// </summary>
        private bool _isTryingToThrowItem;
        /// <summary>
        /// Last in_battle_till_tick value from the server. UpdatePlayerInfo compares against it so
        /// the HUD battle mode and notification level change only when the server value changes.
        /// </summary>
        private long _playerInfoInBattleTillTick;
        private IPortalActivationService _portalActivationService;
        /// <summary>
        /// Chunk the player stood in when StartRespawn ran. UpdatePlayerInfo compares it with the
        /// current chunk when health comes back above zero.
        /// </summary>
        private Vector2i _respawnChunkPosition;
        /// <summary>
        /// Counts timer ticks between hunger-bar animations. TimeControllerOnTick resets it to zero
        /// after each animation.
        /// </summary>
        private int _timerCounter;

        [Inject]
        public IAchievementService AchievementService { get; set; }

        /// <summary>
        /// Lazily creates the die window controller on first access and reuses that instance
        /// afterwards, so the factory runs at most once per controller.
        /// </summary>
        private IDieWindowController DieWindowController
        {
            get
            {
                return _dieWindowController ?? (_dieWindowController = _viewControllerFactory.CreateDieWindowController());
            }
        }

        /// <summary>
        /// The base class may teleport to a friend only while the local player is alive.
        /// </summary>
        protected override bool IsPossibleToTeleportToFriend
        {
            get
            {
                return PlayerController.IsAlive;
            }
        }

        /// <summary>
        /// Event subscription in the base class is tied to the player being alive.
        /// </summary>
        protected override bool SubscribeNeeded
        {
            get
            {
                return PlayerController.IsAlive;
            }
        }

        public SurvivalGameProcessController(IProcessEventService processEventService, IProcessActionService processActionService,
            IEntityPoolService entityPoolService, IEnvironmentController environmentController, IMapController mapController,
            IProgressBarController progressBarController, IUserInputService userInputService,
            IBlockInteractionController blockInteractionController, ITeleportService teleportService, IPlayerController playerController,
            ISurvivalHUDController hudController, IWindowsService windowsService, IOptionsService optionsService,
            IBlocksProcessService blocksProcessService, IMap map, IAccount account, IAudioListenerService audioListenerService, IModalViewStack modalViewStack,
            IViewStack viewStack, ISpinnerController spinnerController, IThreadController threadController, IViewControllerFactory viewControllerFactory
                , IItemStackFactory itemStackFactory, IEntityInteractionService entityInteractionService, IPortalActivationService portalActivationService
                , IDamageController damageController,
            IMediaShareService mediaShareService, ICraftRecipesService craftRecipesService,
            IFacebookService facebookService, IParticleGeneratorService particleGeneratorService, IAtlasResources atlasResources,
            IAnimateTexturesService animateTexturesService, IGenericFactory<IDirectionArrowController> directionArrowControllerFactory
                , IDelayedStartLauncher delayedStartLauncher, ICrashWatcherService crashWatcherService, IDamageSourceLibrary damageSourceLibrary, IAudioController audioController,
            LazyInject<IAverageFPS> averageFps, IToolsService toolsService, IAdsManager adsManager, ITopNotificationService topNotificationService, ITextMeshGameObjectFactory textMeshGameObjectFactory
                , IRewardService rewardService, IFriendshipService friendshipService, IGenericFactory<IGPCModule> gpcModuleFactory, IPingController pingController)
            : base(processEventService, processActionService, entityPoolService, environmentController, mapController,
                progressBarController, userInputService, toolsService, blockInteractionController, teleportService, playerController, hudController, windowsService,
                optionsService, blocksProcessService, map, account, audioListenerService, modalViewStack, viewStack, spinnerController, threadController,
                mediaShareService, facebookService, itemStackFactory, particleGeneratorService, atlasResources, animateTexturesService
                , directionArrowControllerFactory, delayedStartLauncher, audioController, averageFps, adsManager, topNotificationService, rewardService, friendshipService, entityInteractionService
                , gpcModuleFactory, textMeshGameObjectFactory, pingController)
        {
            _hudController = hudController;
            _viewControllerFactory = viewControllerFactory;
            _portalActivationService = portalActivationService;
            _damageController = damageController;
            _craftRecipesService = craftRecipesService;
            _delayedStartLauncher = delayedStartLauncher;
            _crashWatcherService = crashWatcherService;
            _damageSourceLibrary = damageSourceLibrary;

            // The minimum tick gap between melee hits is copied from the server's setup protocol
            // settings when the controller is built, so later changes to those settings do not
            // reach the player here.
            playerController.MinTicksBetweenHits = ToolsService.SetupProtocolSettings.MinTicksBetweenHits;

            // This must run after every field above is assigned, because Subscribe attaches
            // handlers to _hudController, _portalActivationService and _craftRecipesService.
            Subscribe();
        }

        #region Subscribes and events

        /// <summary>
        /// Shows a completion notification only when the task's state has actually changed and it
        /// is now DONE. Repeated DONE updates that IsTaskStateUpdated does not treat as new are
        /// ignored.
        /// </summary>
        private void AchievementServiceOnTaskUpdated(protocol.pTask task)
        {
            if (AchievementService.IsTaskStateUpdated(task) && task.state == protocol.pTaskState.DONE)
            {
                // Builds a path from the parent id with its first character upper-cased, followed
                // by the task id. For example, parent "daily" and task "t1" give "Daily/t1". An
                // empty parent_id makes First() throw.
                var parentId = task.parent_id.First().ToString().ToUpper() + task.parent_id.Substring(1) + "/" + task.id;
                TopNotificationService.ShowNotification(
                    string.Format(LangResources.Achievements.TaskStateComplete, LanguageWrapper.Get(task.id, Constants.SheetNames.Achievements), task.coins_reward),
                    TopNotificationSource.Achievement, AchievementService[task.id], true, true, true, false, parentId);
            }
        }

        private void CraftRecipesServiceOnCraftRecipe(int recipeId)
        {
            ProcessActionService.CraftItemAction(recipeId);
        }

        /// <summary>
        /// Restores the camera and detaches this handler before acting. PlayerDie attaches it again
        /// for each death, so only one subscription is live at a time. Buttons other than Positive
        /// and Negative do nothing.
        /// </summary>
        private void DieWindowControllerOnClosed(WindowButtonType buttonType)
        {
            PlayerController.RestoreCameraPosition();

            DieWindowController.Closed -= DieWindowControllerOnClosed;

            switch (buttonType)
            {
                case WindowButtonType.Positive:
                    GoToCreativeMode();
                    break;
                case WindowButtonType.Negative:
                    Respawn();
                    break;
            }
        }

        /// <summary>
        /// The projectile is stuck only when EntityInteractionService reports a hit point. The body
        /// flag from that check goes to the view along with the position.
        /// </summary>
        private void EntityPoolServiceOnCheckIntersection(long projectileEntityId, long shooterId, Ray ray, float distance)
        {
            bool body;
            var intersection = EntityInteractionService.ProjectileEntityCheckIntersection(projectileEntityId, shooterId, ray, distance, out body);

            if (!intersection.HasValue)
            {
                return;
            }

            // The 'as' cast plus the null-conditional call skip entities that are missing or are
            // not projectile views.
            var projectileEntityView = EntityPoolService.GetMapEntity(projectileEntityId) as IProjectileEntityView;
            projectileEntityView?.SetStuckPosition(intersection.Value, body);
        }

        private void EntityPoolServiceOnDroppableItemAdded()
        {
            PickUpDroppableItems();
        }

        /// <summary>
        /// With no striker, the damage type's death message is formatted with the victim's name.
        /// With a striker, only the victim's name is passed as the text and the striker's name goes
        /// as a separate argument.
        /// </summary>
        private void EntityPoolServiceOnEntityKilled(string name, long id, string strikerName, protocol.pDamageType damageType)
        {
            var deathMessage = _damageSourceLibrary[damageType].DeathMessage;
            var killedMessage = string.IsNullOrEmpty(strikerName) ? string.Format(deathMessage, name) : name;

            _hudController.AddChatMessage(ChatMessageType.Death, null, killedMessage, strikerName, MessageSpriteType.Death);
        }

        private void EntityPoolServiceOnPlayerHit(string strikerName, Vector3 enemyPos, bool isFatal, bool showDamage)
        {
            // A fatal hit runs the whole death sequence and resets the count of games started
            // after death to zero.
            if (isFatal)
            {
                PlayerDie();
                OptionsService.SetGamesStartedAfterDeath(0);
            }
            else
            {
                // A zero enemy position counts as a hit with no source location. It suppresses the
                // chat message, the damage indicator and the achievement-view closing, and it
                // selects the suffocation branch when the head is underwater.
                var showNotification = !enemyPos.Equals(Vector3.zero);
                if (showNotification && strikerName != string.Empty)
                {
                    _hudController.AddSystemMessage(string.Format(LangResources.Survival.HitPlayer, strikerName), SystemMessagesType.Error);
                }
                if (PlayerController.IsHeadInWater && enemyPos.Equals(Vector3.zero))
                {
                    // Hit sounds and effects are skipped while a spinner or progress bar is on
                    // screen, for example during respawn or loading.
                    if (SpinnerController.View.IsShown || ProgressBarController.View.IsShown) {
                        return;
                    }

                    PlayerController.PlayBubblesParticle();
                    PlayerController.PlaySuffocation();
                }
                else
                {
                    if (SpinnerController.View.IsShown || ProgressBarController.View.IsShown) {
                        return;
                    }

                    PlayerController.PlayPain();
                    if (showDamage)
                    {
                        // showDamage only controls the directional damage indicator. The pain
                        // sound above plays either way.
                        _damageController.Show(PlayerController.Position, PlayerController.CurrentRotationY, enemyPos);
                    }
                    if (showNotification) {
                        _hudController.CloseAchievementsViews();
                    }
                }
            }
        }

        private void EntityPoolServiceOnPlayersArrowAdded()
        {
            // A player's arrow showing up in the entity pool ends local aiming. A bow still
            // charging is cancelled completely, which also sends StopAiming; otherwise only
            // StopAiming is sent.
            if (PlayerController.RangeWeaponIsCharging)
                CancelShooting();
            else
                ProcessActionService.HandAction(ActionType.StopAiming);
        }

        private void EntityPoolServiceOnUpdateChunkletCollider(Vector3i chunkletPosition, bool activateCollider)
        {
            if (activateCollider)
            {
                MapController.CreateCollider(chunkletPosition);
            }
            else
            {
                MapController.DeleteCollider(chunkletPosition);
            }
        }

        /// <summary>
        /// Logs the chosen item before the armor change is sent. Armor slots are numbered after the
        /// main inventory, so indices at or above MaxInventorySize select ArmorInventory[index -
        /// MaxInventorySize].
        /// </summary>
        private void HudControllerOnArmorChanged(View.Shared.ToolButton.IToolButton toolButton)
        {
            IInventoryPlayer inventory = PlayerController.InventoryController.Inventory;
            SLogger.LogToReport(SLogger.LogComponents.Actions, string.Format("Armor change: {0}:{1}", toolButton.Index,
                (PlayerController.InventoryController.IsArmorSlot(toolButton.Index) ? inventory.ArmorInventory[toolButton.Index - inventory.MaxInventorySize] : inventory.MainInventory[toolButton.Index])));
            ProcessActionService.ChangeArmorAction(toolButton.Index);
        }

        /// <summary>
        /// The whole stack in the given slot is dropped, using the stack's current size as the
        /// count.
        /// </summary>
        protected virtual void HUDControllerOnDropItem(ItemStack itemStack, int slot)
        {
            ProcessActionService.DropItemAction(slot, itemStack.StackSize);
        }

        /// <summary>
        /// Positive teleports to the chunk at the region's centre, using its x and z. Neutral
        /// teleports to spawn. Any other button cancels: the player, input and HUD are restored and
        /// the player is moved away from the portal so it does not trigger again at once.
        /// </summary>
        private void HUDControllerOnMapRegionsWindowClosed(WindowButtonType windowButtonType, protocol.pMapRegion mapRegion)
        {
            switch (windowButtonType)
            {
                case WindowButtonType.Positive:
                    var chunkPosition = new Vector2i(mapRegion.center.x, mapRegion.center.z);
                    TeleportService.TeleportToChunk(chunkPosition, false);
                    break;
                case WindowButtonType.Neutral:
                    TeleportService.TeleportToSpawn(IgnoreTimeLimit);
                    break;
                default:
                    PlayerController.Enabled = true;
                    PushPlayerAwayFromPortal();
                    UserInputService.Enable();
                    _hudController.Show(false);
                    break;
            }
        }

        /// <summary>
        /// Opens the suicide/respawn prompt. The HUD and input are turned off here and turned back
        /// on by RespawnDialogWindowControllerOnClosed if the player declines.
        /// </summary>
        private void HudControllerOnPlayerRespawn()
        {
            _hudController.Close();
            UserInputService.Disable();
            // Chunk coordinates have the coordinate offset removed, so the dialog shows the
            // coordinates the player knows rather than the internal ones.
            Vector2i correctedChunkPosition = ToolsService.CoordinatesOffsetService.RemoveOffset(PlayerController.ChunkPosition);

            ShowRespawnDialog(correctedChunkPosition);
        }

        private void HudControllerOnPrivateChestSlotClicked(ItemStack itemStack, int index, bool toPlayerInventory, int targetSlot)
        {
            ProcessActionService.MovePrivateChestItemAction(index, itemStack.Item.Id, itemStack.StackSize, toPlayerInventory, targetSlot);
        }

        /// <summary>
        /// Opening the in-app purchase store tells the server the player is inactive. Any other
        /// store type reports the player as active.
        /// </summary>
        private void HUDControllerOnStoreTypeShown(StoreType storeType)
        {
            if (storeType == StoreType.InAppPurchase)
            {
                ProcessActionService.PlayerDeactivatedAction(false);
            }
            else
            {
                ProcessActionService.PlayerActivatedAction();
            }
        }

        private void HudControllerOnTileEntitySlotClicked(Vector2i chunkPosition, Vector3i blockPosition, ItemStack itemStack, int index, bool toPlayerInventory,
            int targetSlot)
        {
            ProcessActionService.MoveInventoryItemAction(chunkPosition, blockPosition, index, itemStack.Item.Id, itemStack.StackSize, toPlayerInventory, targetSlot);
        }

        private void HudControllerOnTileEntityWindowControllerClosed(Vector2i chunkPosition, Vector3i blockPosition)
        {
            ProcessActionService.CloseEntityAction(blockPosition, chunkPosition);
        }

        private void HUDControllerOnToolboxWindowClosed()
        {
            _hudController.CloseInventory();
        }

        /// <summary>
        /// Acts only during a respawn started by StartRespawn. It waits for the chunklets around
        /// the player to be built before hiding the spinner, and queues on the main thread the step
        /// that clears Respawning and reselects the held item.
        /// </summary>
        private void MapControllerOnAllRequestedChunksAfterRespawn(TeleportChunkLoadState teleportChunkLoadState)
        {
            if (!PlayerController.Respawning)
            {
                return;
            }
            MapController.ChunkletsAroundPlayerBuilt += MapControllerOnChunkletsAroundPlayerBuilt;
            MapController.CheckChunkletsBuiltAroundPlayer();
            ThreadController.AddTaskToMainThread(() =>
            {
                PlayerController.Respawning = false;
                PlayerController.SelectInventoryItem(PlayerController.CurrentItemSlot, true, false);
                UpdateHotBar(PlayerController.CurrentItemSlot, true);
            }, true);
        }

        /// <summary>
        /// A one-shot handler: it removes itself first, so a later chunklet build that is not part
        /// of a respawn does not close the spinner again. The HUD appears after a delay of 1000 in
        /// DelayedStartLauncher units.
        /// </summary>
        protected virtual void MapControllerOnChunkletsAroundPlayerBuilt()
        {
            MapController.ChunkletsAroundPlayerBuilt -= MapControllerOnChunkletsAroundPlayerBuilt;

            DelayedStartLauncher.PerformAction(() =>
            {
                SpinnerController.Close(SpinnerPriority.None);
                _hudController.Show(false);
            }, 1000);
        }

        private void OnRestoreSessionSucceeded(protocol.pUserAccount userAccountInfo, bool isOnMap, long sessionSecret)
        {
            _hudController.CloseInventory();
        }

        private void PlayerControllerOnCurrentItemUpdated()
        {
            // Refreshes the crosshair whenever the held item changes, since NeedShowCross depends
            // on the item.
            _hudController.EnableCross(PlayerController.NeedShowCross);
        }

        private void PlayerControllerOnHealthChanged(int value)
        {
            // The poison state goes along with the value so the HUD can style the health bar to
            // match.
            _hudController.SetHealth(value, PlayerController.IsPoisoned);

            PlayLivesStatsAnimation();
        }

        /// <summary>
        /// Reached after EnterPortalNotify starts portal activation. The player is reported
        /// inactive while choosing a region, and the window learns whether a home point exists.
        /// </summary>
        private void PortalActivationServiceOnMapRegionsEvent(List<protocol.pMapRegion> pMapRegions)
        {
            ProcessActionService.PlayerDeactivatedAction(false);
            _hudController.ShowMapRegionsWindow(pMapRegions, Map.HomePoint.HasValue);
        }

        /// <summary>
        /// The craft window is refreshed on every failure. Only a full inventory also shows a
        /// message.
        /// </summary>
        private void ProcessEventServiceOnCraftingFailed(protocol.ActionError actionError)
        {
            if (actionError == protocol.ActionError.INVENTORY_FULL_FOR_RESULT_CRAFT)
            {
                WindowsService.MessageWindowController.ShowNotEnoughInventorySpaceMessage();
            }

            _hudController.UpdateCraftWindow(true);
        }

        private void ProcessEventServiceOnCraftingSucceeded()
        {
            _hudController.UpdateCraftWindow(true);
        }

        /// <summary>
        /// Furnace, blast furnace and smoker entities that arrive with no inventory slots are
        /// closed again on the server and locally, then logged and reported. Every other entity
        /// fills the tile-entity view.
        /// </summary>
        private void ProcessEventServiceOnEntityOpened(protocol.pBlockEntity blockEntity)
        {
            if ((blockEntity.type == protocol.pBlockEntityType.FURNACE ||
                 blockEntity.type == protocol.pBlockEntityType.BLAST_FURNACE ||
                 blockEntity.type == protocol.pBlockEntityType.SMOKER) &&
                blockEntity.inventory.item_stacks.Count == 0)
            {
                _hudController.ProcessEscapePressed(true);
                var chunkPosition = new Vector2i(blockEntity.chunk_position.x, blockEntity.chunk_position.z);
                var worldPosition = TDLBlockParser.ExtractPosition(blockEntity.block_index);
                ProcessActionService.CloseEntityAction(worldPosition, chunkPosition);
                _hudController.CloseInventory();

                SLogger.LogError(string.Format("Try to open zero-length inventory tile entity: {0} in chunk: {1} position: {2}", 
                    blockEntity.type, ToolsService.CoordinatesOffsetService.RemoveOffset(chunkPosition), worldPosition), false);
                ProblemReportSender.SendReportAProblem(string.Format("Try to open {0} with zero-length inventory", blockEntity.type));
            }
            else
            {
                _hudController.ProcessEscapePressed(true);
                _hudController.UpdateTileEntityView(blockEntity);
            }
        }

        private void ProcessEventServiceOnExplosion(protocol.pExplosionEvent explosionEvent)
        {
            // The event position is turned into world space, and its yaw orients the explosion
            // particle.
            ParticleGeneratorService.CreateParticle(ParticleType.Explosion, Chunk.ToWorldPosition(explosionEvent.position), explosionEvent.position.yaw);
        }

        /// <summary>
        /// Each slot index pairs with the item stack at the same position in pItemStacks. An item
        /// type of 0 means an empty slot.
        /// </summary>
        private void ProcessEventServiceOnInventoryUpdated(List<int> slots, List<protocol.pItemStack> pItemStacks, bool haveBrokenItem)
        {
            bool isNewSlot = false;
            if (haveBrokenItem)
            {
                PlayerController.PlayBrokenItem();
            }
            for (int i = 0; i < slots.Count; i++)
            {
                var index = slots[i];
                var pItemStack = pItemStacks[i];
                // Records whether a main-inventory slot was empty before this update. Each
                // iteration overwrites the flag, so RefreshHotBar receives the value from the last
                // slot in the list.
                isNewSlot = !PlayerController.InventoryController.IsArmorSlot(index) && PlayerController.InventoryController.Inventory.MainInventory[slots[i]].IsEmpty;
                PlayerController.InventoryController.UpdateInventorySlot(pItemStack.item.type != 0 ? ItemStackFactory.CreateItemStack(pItemStack) : ItemStack.Empty, index);

                if (PlayerController.InventoryController.IsArmorSlot(index))
                {
                    PlayerController.UpdateArmor();
                }

                // Reselecting the held slot makes the hand show the new contents of that slot.
                if (PlayerController.CurrentItemSlot == index)
                {
                    PlayerController.SelectInventoryItem(index);
                }
            }

            RefreshHotBar(slots, pItemStacks, isNewSlot);

            _hudController.UpdateStoreWindow();
            _hudController.UpdateCraftWindow(false);
            _hudController.UpdateTileEntityView(null);
            _hudController.EnableCross(PlayerController.NeedShowCross);
            // Auto-equip path: an update that fills exactly one main-inventory slot with armor
            // equips it, but only when the armor slot for that armor type is still empty.
            if (slots.Count == 1 && pItemStacks[0].item.type != 0 && slots[0] < PlayerController.InventoryController.Inventory.MaxInventorySize) {
                if (pItemStacks.Count != 1)
                {
                    var log = string.Format("Inventory Updated: Slots Count : {0} pItemStacks Count : {1}", slots.Count, pItemStacks.Count);
                    SLogger.LogToReport(SLogger.LogComponents.Events, log);
                }
                var itemArmor = PlayerController.InventoryController.Inventory.MainInventory[slots[0]].Item as ItemArmor;
                if (itemArmor != null) {
                    if(!PlayerController.InventoryController.Inventory.ArmorInventory[(int)itemArmor.Type].IsEmpty) {
                        return;
                    }
                    ProcessActionService.ChangeArmorAction(slots[0]);
                }
            }
        }

        private void ProcessEventServiceOnItemPickUpFailed(protocol.ActionError actionError, long id)
        {
            if (actionError == protocol.ActionError.INVENTORY_FULL_FOR_RESULT_CRAFT)
            {
                TopNotificationService.ShowNotification(LangResources.Messages.PickUpInventoryIsFullWarning, TopNotificationSource.None, null, true, false);
            }

            // The item was locked for pickup by PickUpDroppableItems. It is unlocked after a 3000
            // delay so it can be tried again instead of staying locked.
            EntityPoolService.DelayedUnlockItemPickup(id, 3000f);
        }

        /// <summary>
        /// Block-locked and stack-mismatch errors show no message. Unlisted errors fall back to a
        /// generic server-error message.
        /// </summary>
        private void ProcessEventServiceOnMoveInventoryItemFailed(protocol.ActionError actionError)
        {
            switch (actionError)
            {
                case protocol.ActionError.INVENTORY_FULL_FOR_RESULT_CRAFT:
                    WindowsService.MessageWindowController.ShowNotEnoughInventorySpaceMessage();
                    break;
                case protocol.ActionError.INVENTORY_CONSTRAINT_VIOLATION:
                    WindowsService.MessageWindowController.ShowInventoryConstraintViolationMessage();
                    break;
                case protocol.ActionError.ITEM_STACK_MISMATCH:
                    break;
                case protocol.ActionError.BLOCK_LOCKED:
                    break;
                default:
                    WindowsService.MessageWindowController.ShowInternalServerOnMoveInventoryActionMessage();
                    break;
            }

            // Every failure except BLOCK_LOCKED is sent as a problem report, including the silent
            // stack mismatch.
            if (actionError != protocol.ActionError.BLOCK_LOCKED)
            {
                ProblemReportSender.SendReportAProblem(string.Format("MoveInventoryItemFailed: {0}", actionError));
            }
        }

        /// <summary>
        /// A failed open closes whatever window was opened in advance, for example by
        /// OpenTileEntity.
        /// </summary>
        private void ProcessEventServiceOnOpenBlockEntityFailed(protocol.ActionError actionError)
        {
            _hudController.ProcessEscapePressed(true);
            _hudController.CloseInventory();
        }

        private void ProcessEventServiceOnPrivateChestUpdated(int slot, protocol.pItemStack pItemStack)
        {
            // A missing item or item type 0 clears the private-chest slot.
            var itemStack = ItemStack.Empty;
            if (pItemStack.item != null && pItemStack.item.type != 0)
            {
                itemStack = ItemStackFactory.CreateItemStack(pItemStack);
            }

            PlayerController.InventoryController.UpdatePrivateChestSlot(itemStack, slot);
            _hudController.UpdateTileEntityView(null);
        }

        private void ProcessEventServiceOnSplash(protocol.pSplashEvent splashEvent)
        {
            ParticleGeneratorService.CreateSplashParticle(Chunk.ToWorldPosition(splashEvent.position), splashEvent.potion_metadata);
        }

        /// <summary>
        /// Detaches itself before acting. Positive starts the suicide flow: the flag makes
        /// PlayerDie respawn right away when the fatal hit arrives. Any other button just restores
        /// the HUD and input.
        /// </summary>
        private void RespawnDialogWindowControllerOnClosed(WindowButtonType windowButtonType)
        {
            WindowsService.DialogWindowController.Closed -= RespawnDialogWindowControllerOnClosed;

            if (windowButtonType == WindowButtonType.Positive)
            {
                _isSuicideActivate = true;
                ProcessActionService.SuicideAction();
                SpinnerController.Show(WaitingType.Restoration, 3, SpinnerPriority.None);
            }
            else
            {
                _hudController.Show(false);
                UserInputService.Enable();
            }
        }

        /// <summary>
        /// Detaches itself. The checkbox is inverted into the "always show" option, so ticking it
        /// stops the dialog from appearing again.
        /// </summary>
        private void SpawnZoneRestrictionMessageClosed(WindowButtonType buttonType, bool checkboxValue)
        {
            WindowsService.DialogCheckboxWindowController.Closed -= SpawnZoneRestrictionMessageClosed;

            OptionsService.SetSpawnZoneWarningAlwaysShow(!checkboxValue);

            BlockInteractionController.HighlightBlock(false, Vector2.zero);

            switch (buttonType)
            {
                case WindowButtonType.Positive:
                    // Confirming shows the direction arrow only while the player is still inside a
                    // spawn chunk.
                    if (Map.GetChunk(PlayerController.ChunkPosition).IsSpawnChunk)
                    {
                        DirectionArrowController.UpdatePlayerTransform(PlayerController.Head);
                        DirectionArrowController.UpdateTarget();
                        DirectionArrowController.ShowView();
                    }
                    break;
                case WindowButtonType.Negative:
                case WindowButtonType.Neutral:
                    break;
                default:
                    // Any button value other than the three handled above throws, and then the
                    // controls below are not restored.
                    throw new ArgumentOutOfRangeException("buttonType");
            }

            PlayerController.Enabled = true;

            _hudController.Show(false);

            UserInputService.Enable();
        }

        /// <summary>
        /// Runs once per timer tick. A pending throw is retried on every tick while the dig is
        /// held.
        /// </summary>
        private void TimeControllerOnTick()
        {
            if (_isTryingToThrowItem)
            {
                BlockInteractionController.TryToThrowItem();
            }
            _timerCounter++;

            // The wait between hunger animations grows with food points: (FoodPoints + 2) * 10
            // ticks, so 3 food points means 50 ticks. The counter keeps growing while the player
            // is not hungry, so the first hungry tick after a long full period plays the animation
            // at once.
            if (_timerCounter < (PlayerController.FoodPoints + 2) * 10 || !PlayerController.IsHungry)
            {
                return;
            }

            _timerCounter = 0;
            PlayHungerStatsAnimation();
        }

        /// <summary>
        /// Only the press (state true) counts. With an elytra active, fly-up ends the flight
        /// instead of climbing.
        /// </summary>
        private void UserInputServiceOnFlyUp(bool state)
        {
            if (!state)
            {
                return;
            }
            if (PlayerController.IsElytraActivated)
            {
                PlayerController.StopFlying();
            }
            else
            {
                PlayerController.ProcessFlyUp();
            }
        }

        #endregion

        /// <summary>
        /// Stops any running die animation before the base controller is disabled.
        /// </summary>
        public override sealed void Disable()
        {
            PlayerController.StopDieAnimation();
            base.Disable();
        }

        /// <summary>
        /// The inventory must be set up before the base rejoin runs. Health and FOV are applied
        /// after it, from the server's player data.
        /// </summary>
        public override void RejoinMap(protocol.pPlayer playerInfo, List<Vector2i> chunkPositions)
        {
            InitializePlayerInventory(playerInfo.inventory, playerInfo.hotbar);
            base.RejoinMap(playerInfo, chunkPositions);
            PlayerController.ResetFOV();
            EnvironmentController.SetSkyCameraFieldOfView(OptionsService.Options.FieldOfView);
            PlayerController.Health = playerInfo.health;
            _hudController.SetHealth(playerInfo.health, PlayerController.IsPoisoned);
            if (playerInfo.achievements == null || playerInfo.achievements.achievements.Count == 0)
            {
                _hudController.DisableAchievementsButton();
            }
        }

        /// <summary>
        /// Clears a recorded crash flag before releasing, so CheckCrash in HUDControllerOnReady
        /// treats the next session as crash-free.
        /// </summary>
        public override IList<IReleasable> Release()
        {
            if (_crashWatcherService.CrashedLastTime)
            {
                _crashWatcherService.ResetCrashFlag();
            }

            PlayerController.HealthChanged -= PlayerControllerOnHealthChanged;
            PlayerController.CurrentItemUpdated -= PlayerControllerOnCurrentItemUpdated;

            ProcessEventService.InventoryUpdated -= ProcessEventServiceOnInventoryUpdated;
            ProcessEventService.PrivateChestUpdated -= ProcessEventServiceOnPrivateChestUpdated;
            ProcessEventService.TaskUpdatedEvent -= AchievementServiceOnTaskUpdated;

            _hudController.ArmorChanged -= HudControllerOnArmorChanged;
            _hudController.ToolboxWindowClosed -= HUDControllerOnToolboxWindowClosed;
            _hudController.TileEntitySlotClicked -= HudControllerOnTileEntitySlotClicked;
            _hudController.PrivateChestSlotClicked -= HudControllerOnPrivateChestSlotClicked;
            _hudController.MapRegionsWindowClosed -= HUDControllerOnMapRegionsWindowClosed;
            _hudController.StoreTypeShown -= HUDControllerOnStoreTypeShown;

            ProcessEventService.OpenBlockEntityFailed -= ProcessEventServiceOnOpenBlockEntityFailed;
            ProcessEventService.BlockEntityOpened -= ProcessEventServiceOnEntityOpened;
            ProcessEventService.ItemPickUpFailed -= ProcessEventServiceOnItemPickUpFailed;
            ProcessEventService.CraftingSucceeded -= ProcessEventServiceOnCraftingSucceeded;
            ProcessEventService.CraftingFailed -= ProcessEventServiceOnCraftingFailed;
            ProcessEventService.MoveInventoryItemFailed -= ProcessEventServiceOnMoveInventoryItemFailed;
            ProcessEventService.Explosion -= ProcessEventServiceOnExplosion;
            ProcessEventService.Splash -= ProcessEventServiceOnSplash;

            // Uses the same period of 10 that was used to subscribe, so the custom tick
            // registration is removed.
            ToolsService.TimeController.UnsubscribeFromTicksCustom(PickUpDroppableItems, 10);

            _portalActivationService.MapRegionsEvent -= PortalActivationServiceOnMapRegionsEvent;
            _craftRecipesService.CraftRecipe -= CraftRecipesServiceOnCraftRecipe;

            ToolsService.TimeController.Tick -= TimeControllerOnTick;
            MapController.ChunkletsAroundPlayerBuilt -= MapControllerOnChunkletsAroundPlayerBuilt;
            MapController.AllRequestedChunksLoaded -= MapControllerOnAllRequestedChunksAfterRespawn;

            ProcessEventService.RestoreSessionSucceeded -= OnRestoreSessionSucceeded;
            UserInputService.FlyUp -= UserInputServiceOnFlyUp;
            EntityPoolService.PlayersArrowAdded -= EntityPoolServiceOnPlayersArrowAdded;

            _delayedStartLauncher.StopAll();

            // Passing an empty list makes PlayerController report its current effects as removed,
            // so each one is deactivated through ActivateStatusEffect.
            UpdateStatusEffects(new List<protocol.pStatusEffect>());

            if (DirectionArrowIsShown)
            {
                DirectionArrowController.Close(false);
            }

            // The survival-owned services join the base list for the caller to release, and their
            // references are cleared here.
            var toReturn = base.Release();
            toReturn.Add(_portalActivationService);
            toReturn.Add(_damageController);
            toReturn.Add(_damageSourceLibrary);
            toReturn.Add(AchievementService);

            _portalActivationService = null;
            _damageController = null;
            _damageSourceLibrary = null;
            AchievementService = null;
            return toReturn;
        }

        /// <summary>
        /// Containers with server-side inventories open through OpenTileEntity, which asks the
        /// server for their contents. The workbench and private chest open local windows only. All
        /// other blocks fall through to the base handling.
        /// </summary>
        protected override void BlockInteractionControllerOnOpenEntity(Block block, Vector3i position)
        {
            switch (block.Id)
            {
                case (byte)BlockId.FurnaceOff:
                case (byte)BlockId.BlastFurnaceOff:
                case (byte)BlockId.ChestAllocator:
                case (byte)BlockId.ChestAlwaysOpen:
                case (byte)BlockId.SmokerOff:
                case (byte)BlockId.Dispenser:
                    OpenTileEntity(block, position);
                    break;
                case (byte)BlockId.Workbench:
                    OpenWorkbench(position);
                    break;
                case (byte)BlockId.PrivateChest:
                    OpenPrivateChest();
                    break;
                default:
                    base.BlockInteractionControllerOnOpenEntity(block, position);
                    break;
            }
        }
        
        /// <summary>
        /// Ignored in owned rooms. Otherwise portal activation starts, the player is frozen and
        /// input and HUD are off until the map-regions window closes.
        /// </summary>
        protected virtual void EnterPortalNotify()
        {
            if (Map.IsOwnedRoom)
            {
                return;
            }

            _portalActivationService.ActivatePortal();
            PlayerController.Stop();
            PlayerController.Enabled = false;
            UserInputService.Disable();
            _hudController.Close();
        }

        /// <summary>
        /// Every enemy view gets a SetHighlight call, so enemies that no longer qualify are
        /// un-highlighted. Highlighting needs the enemy in range, the player alive, and PvP allowed
        /// in both the given chunk and the enemy's chunk.
        /// </summary>
        protected override void HighlightOtherPlayersInAttackingRange(List<ILivingMapEntity> enemiesList, IChunk chunk)
        {
            foreach (var mapEntityView in EntityPoolService.Enemies.Values)
            {
                // The enemy's chunk is looked up through Map.GetChunk using its server chunk
                // position.
                mapEntityView.SetHighlight(enemiesList.Contains(mapEntityView.Enemy) && PlayerController.IsAlive && chunk.PermitsPvp && Map.GetChunk(mapEntityView.Enemy.ServerChunkPosition).PermitsPvp);
            }
        }

        /// <summary>
        /// HasFlagFast is checked for each option, so one closing can apply several changes.
        /// </summary>
        protected sealed override void HUDControllerOnOptionsWindowClosed(OptionsItemType changedOptions)
        {
            if (changedOptions.HasFlagFast(OptionsItemType.FieldOfView))
            {
                PlayerController.ResetFOV();
                EnvironmentController.SetSkyCameraFieldOfView(OptionsService.Options.FieldOfView);
            }

            if (changedOptions.HasFlagFast(OptionsItemType.EnableThirdPersonCamera))
            {
                var playerViewMode = OptionsService.Options.EnableThirdPersonCamera
                    ? PlayerViewMode.ThirdPersonMode
                    : PlayerViewMode.FirstPersonMode;
                // A charging shot is cancelled before the base handler runs, and only when the
                // chosen view mode differs from the current camera mode.
                if (PlayerController.PlayerCameraMode != playerViewMode && PlayerController.RangeWeaponIsCharging) {
                    CancelShooting();
                }
            }
            base.HUDControllerOnOptionsWindowClosed(changedOptions);

            // After the base handler has run, each trader view looks at PlayerController.Head
            // again.
            if (changedOptions.HasFlagFast(OptionsItemType.EnableThirdPersonCamera))
            {
                foreach (var mapEntityView in EntityPoolService.MapEntities.Values)
                {
                    var traderEntityView = mapEntityView as ITraderEntityView;
                    if (traderEntityView != null)
                    {
                        traderEntityView.SetLookObjectTransform(PlayerController.Head);
                    }
                }
            }
        }

        /// <summary>
        /// Leaving the map is blocked during battle. The HUD comes back with a warning instead.
        /// </summary>
        protected override void HUDControllerOnQuitMenuItemPressed()
        {
            if (PlayerController.InBattle)
            {
                _hudController.Show(false);
                _hudController.AddSystemMessage(LangResources.ActionErrors.CantLeaveMapInBattle, SystemMessagesType.Warning);
                return;
            }

            base.HUDControllerOnQuitMenuItemPressed();
        }

        /// <summary>
        /// Runs once the HUD is ready. The current item is set up without sending a hand action. A
        /// dead player goes through the death sequence after a short delay; a live one gets every
        /// stat bar filled from PlayerController.
        /// </summary>
        protected override void HUDControllerOnReady()
        {
            base.HUDControllerOnReady();

            InitializeCurrentItem(PlayerController.CurrentItemSlot, false, false);

            if (!PlayerController.IsAlive)
            {
                _delayedStartLauncher.PerformAction(() =>
                {
                    // A teleport-to-friend request that was pending when a dead player loads is
                    // dropped, and the player is told why.
                    if (TeleportToFriendId != 0)
                    {
                        TeleportToFriendId = 0;
                        TopNotificationService.ShowNotification(LangResources.Messages.CantTeleportToFriendWhileYouDead, TopNotificationSource.None, null, true, true);
                    }
                    PlayerDie();
                }, 50);
            }
            else
            {
                _hudController.SetArmor(PlayerController.ArmorValue);
                _hudController.SetHealth(PlayerController.Health, PlayerController.IsPoisoned);
                _hudController.SetOxygen(PlayerController.OxygenValue);
                _hudController.SetHunger(PlayerController.FoodPoints, PlayerController.IsFoodPoisoned);
                _hudController.SetAbsorption(PlayerController.Absorption);
                _hudController.UpdateHotBar();
                _hudController.UpdateAndSelectHotBarSlot(PlayerController.CurrentItemSlot, true);
                _hudController.EnableCross(PlayerController.NeedShowCross);
            }

            _crashWatcherService.CheckCrash(true);
        }

        protected sealed override void HUDControllerOnStateChanged(bool hudIsShown)
        {
            if (hudIsShown)
            {
                // Showing the HUD means the player is back in play, so the server is told before
                // the base handling runs.
                ProcessActionService.PlayerActivatedAction();
            }

            base.HUDControllerOnStateChanged(hudIsShown);
        }

        protected override void HudControllerOnToolButtonClicked(View.Shared.ToolButton.IToolButton toolButton, bool hotbarClicked)
        {
            // Selecting the slot that is already held does nothing, so no ChangeItem action or log
            // entry is produced.
            if (PlayerController.CurrentItemSlot == toolButton.Index)
            {
                return;
            }

            UpdateHotBar(toolButton.Index, hotbarClicked);

            SLogger.LogToReport(SLogger.LogComponents.Actions, string.Format("Select item: [index: {0}; {1}]", toolButton.Index, PlayerController.CurrentItem));
        }

        protected override void MapControllerOnAllRequestedChunksLoadedAfterRestoreSession(TeleportChunkLoadState teleportChunkLoadState)
        {
            // Partial loads stop here. The base handling and item reselection run only once every
            // requested chunk has loaded.
            if (teleportChunkLoadState != TeleportChunkLoadState.AllChunkLoaded)
            {
                return;
            }

            base.MapControllerOnAllRequestedChunksLoadedAfterRestoreSession(teleportChunkLoadState);

            ThreadController.AddTaskToMainThread(() =>
            {
                PlayerController.SelectInventoryItem(PlayerController.CurrentItemSlot);
                if (PlayerController.RangeWeaponIsCharging)
                {
                    CancelShooting();
                }
            }, false);
        }

        /// <summary>
        /// The player is set up in walking mode before the base handler finishes the initial build.
        /// Droppable items already in the world are then checked for their spawn animation.
        /// </summary>
        protected override void MapControllerOnInitialBuildChunksCompleted()
        {
            PlayerController.Initialize(false);
            PlayerController.FlyModeSet(false);

            base.MapControllerOnInitialBuildChunksCompleted();

            EntityPoolService.CheckInitialAnimationDroppableItem();
        }

        protected override void OnRestoreSessionFailed(protocol.ActionError error)
        {
            // A failed session restore while on a map marks the account to join the map again
            // automatically after reconnecting.
            if (ToolsService.ApplicationStateManager.IsOnMap())
            {
                Account.ShouldJoinMapAutomaticallyAfterConnectionLost = true;
            }

            base.OnRestoreSessionFailed(error);
        }

        protected override void PlayerControllerOnTransformChanged(PlayerMove move)
        {
            // The move is cast to the survival move data, which carries the body-contact bits sent
            // to the server.
            var data = (PlayerMoveActionData)move;
            if (PlayerController.IsAlive)
            {
                EnvironmentController.ChangeEnvironment(false);
                UpdatePositionInfo(data.ChunkPosition, move.MoveData.Yaw, data.BlockPosition, move.ChangedBlock);
                CheckCollidePlayerWithInteractiveBlocks(false);

                // Portal entry and the direction-arrow target are checked only when the player
                // enters a different block.
                if (move.ChangedBlock)
                {
                    if (PlayerController.IsInPortal)
                    {
                        EnterPortalNotify();
                    }

                    if (DirectionArrowIsShown)
                    {
                        DirectionArrowController.UpdateTarget();
                    }
                }
                // Stub chunks send no move action and play no contact sounds.
                if (!Map.GetChunk(data.ChunkPosition).IsStub)
                {
                    //get delta of first byte
                    short bodyContactsData = (short)((PlayerController.LastSentBodyContacts ^ PlayerController.BodyContactsData) >> 1);
                    // Each contact bit that changed since the last send also sets the bit just
                    // below it. For example, last 0 and current 4 give (4 >> 1) | 4 = 6. The
                    // current state is then stored as the new baseline.
                    bodyContactsData |= PlayerController.BodyContactsData;
                    PlayerController.LastSentBodyContacts = PlayerController.BodyContactsData;
                    data.BodyContactsData = bodyContactsData;
                    ProcessActionService.PlayerMoveAction(data);
                    PlayBodyContactsSFX(bodyContactsData);
                    //bits 10 - isAboveWater, 11 - isAboveWaterWithBlock
                    SetBackgroundBlockState(bodyContactsData);
                }
            }

            // Runs whether or not the player is alive: the arrow closes once the player is outside
            // a spawn chunk.
            if (!Map.GetChunk(data.ChunkPosition).IsSpawnChunk && DirectionArrowIsShown)
            {
                DirectionArrowController.Close(false);
            }
        }

        /// <summary>
        /// A golem patrol-area error shows its own notification, and a failed shoot action only
        /// cancels local aiming. Neither reaches the base handler.
        /// </summary>
        protected override void ProcessEventServiceOnActionFailed(protocol.ActionError actionError, protocol.pMessage.Type type)
        {
            if (actionError == protocol.ActionError.FORBIDDEN_PATROL_AREA_FOR_GOLEM)
            {
                TopNotificationService.ShowNotification(LangResources.Messages.ForbiddenPatrolAreaForGolem, TopNotificationSource.None, null, true, true);
                return;
            }
            if (type == protocol.pMessage.Type.SHOOT_ACTION)
            {
                CancelShooting();
                return;
            }
            base.ProcessEventServiceOnActionFailed(actionError, type);
        }

        protected override void ProcessEventServiceOnBlockEntityUpdated(protocol.pBlockEntity blockEntity)
        {
            // The world position is built from the chunk coordinates and the block index. Shifting
            // its Y right by SizeZBits picks the chunklet that holds the block.
            var worldPosition = Chunk.ToWorldPosition(new Vector2i(blockEntity.chunk_position.x, blockEntity.chunk_position.z), TDLBlockParser.ExtractPosition(blockEntity.block_index));
            var chunklet = Map.GetChunk(new Vector2i(blockEntity.chunk_position.x, blockEntity.chunk_position.z)).Chunklets[worldPosition.Y >> Chunklet.SizeZBits];
            var localPosition = Chunklet.ToLocalPosition(worldPosition);
            switch (blockEntity.type)
            {
                case protocol.pBlockEntityType.CAULDRON:
                    // Colour choice: metadata 0 and rgb 0 give the default water colour; metadata
                    // 0 with a nonzero rgb uses that custom colour; otherwise the potion colour
                    // table is indexed by metadata.
                    var color = blockEntity.cauldron.potion.metadata == 0 && blockEntity.cauldron.potion.rgb == 0 ? BlockColors.DefaultCauldronWaterColor
                        : blockEntity.cauldron.potion.metadata == 0 ? BlockColors.ExtractColor(blockEntity.cauldron.potion.rgb)
                        : PotionHelper.InfoPotionColors[blockEntity.cauldron.potion.metadata];
                    chunklet.CauldronsInfos[localPosition] = new Chunklet.CauldronInfo(blockEntity.cauldron.potion.type, blockEntity.cauldron.potion.metadata, color);
                    // Marks the chunklet dirty so it is rebuilt with the new cauldron state.
                    chunklet.SetDirty();
                    if (blockEntity.cauldron.exploding)
                    {
                        ParticleGeneratorService.CreateExplosionCauldronParticle((Vector3)worldPosition);
                    }
                    break;
                case protocol.pBlockEntityType.CHEST:
                case protocol.pBlockEntityType.SIGN:
                    base.ProcessEventServiceOnBlockEntityUpdated(blockEntity);
                    break;
                default:
                    _hudController.UpdateTileEntityView(blockEntity);
                    break;
            }
        }

        protected override void ProcessEventServiceOnJoinMapSucceeded(protocol.pPlayer playerInfo)
        {
            // Same order as RejoinMap: the inventory first, then the base join, then FOV.
            InitializePlayerInventory(playerInfo.inventory, playerInfo.hotbar);
            base.ProcessEventServiceOnJoinMapSucceeded(playerInfo);
            PlayerController.ResetFOV();
            EnvironmentController.SetSkyCameraFieldOfView(OptionsService.Options.FieldOfView);

            if (playerInfo.achievements == null || playerInfo.achievements.achievements.Count == 0)
            {
                _hudController.DisableAchievementsButton();
            }
            else if (!Map.IsOwnedRoom && GameType == GameType.Survival){
                _hudController.InitializeAchievementsButton();
            }
        }

        protected override void ProcessEventServiceOnLeaveMapFailed(protocol.ActionError actionError)
        {
            base.ProcessEventServiceOnLeaveMapFailed(actionError);
            if (actionError == protocol.ActionError.CURRENTLY_ACTIVE_OR_NPC_SPAWNED)
            {
                _hudController.AddSystemMessage(LangResources.ActionErrors.CantLeaveMapInBattle, SystemMessagesType.Warning);
            }
        }

        protected override void ProcessEventServiceOnMapRejoined(protocol.pPlayer playerInfo, List<Vector2i> chunkPositions)
        {
            // Health is assigned before the base handler so that both it and the IsAlive check
            // below see the server's value.
            PlayerController.Health = playerInfo.health;
            base.ProcessEventServiceOnMapRejoined(playerInfo, chunkPositions);

            if (!(playerInfo.achievements != null && playerInfo.achievements.achievements.Count > 0))
            {
                _hudController.DisableAchievementsButton();
            }

            if (!PlayerController.IsAlive)
            {
                PlayerController.Initialize(false);
                // A player who rejoins dead is set up again, then taken through the death sequence
                // after a delay of 50.
                _delayedStartLauncher.PerformAction(PlayerDie, 50);
            }
        }

        protected override void ProcessEventServiceOnModifiedBlock(BlockInfo blockInfo, long playerId)
        {
            base.ProcessEventServiceOnModifiedBlock(blockInfo, playerId);

            var chunkPosition = new Vector2i(blockInfo.chunkX, blockInfo.chunkZ);
            // Changes in chunks that are not loaded are ignored after the base handling.
            if (!Map.IsChunkPresent(chunkPosition))
            {
                return;
            }

            var blockPos = Chunk.ToWorldPosition(chunkPosition, new Vector3i(blockInfo.x, blockInfo.y, blockInfo.z));

            // The feet and head comparison runs on the main thread because it reads the player's
            // live position.
            ThreadController.AddTaskToMainThread(() =>
            {
                if (blockPos == PlayerController.Position3I || blockPos == PlayerController.HeadPosition3I)
                {
                    PlayerController.CheckBlockChangeOnPlayerPosition();
                }
            }, true);

            // A block that became air may have been an open container, so any inventory window for
            // that position is closed.
            if (blockInfo.blockType == (byte)BlockId.Air)
            {
                _hudController.TryCloseInventoryAt(blockPos);
            }
        }

        protected override void ShowSpawnZoneRestrictionMessage()
        {
            // The dialog appears only when the option allows it, no direction arrow is showing and
            // the player is not in battle. Otherwise a short top notification is shown instead.
            if (OptionsService.Options.SpawnZoneWarningAlwaysShow && !DirectionArrowIsShown
                && !PlayerController.InBattle)
            {
                WindowsService.DialogCheckboxWindowController.Closed += SpawnZoneRestrictionMessageClosed;
                WindowsService.DialogCheckboxWindowController.ShowSpawnZoneSurvivalRestrictionDialog();

                PlayerController.Enabled = false;

                _hudController.Close();

                UserInputService.Disable();

                // All controls stay off until SpawnZoneRestrictionMessageClosed turns them back
                // on.
                SetControlsState(false);
            }
            else
            {
                TopNotificationService.ShowNotification(LangResources.ActionErrors.SpawnZoneRestriction, TopNotificationSource.None, null, true, false);
            }
        }

        protected override void SubscribeMultiplayerEvents()
        {
            base.SubscribeMultiplayerEvents();
            AchievementService.TaskUpdated += AchievementServiceOnTaskUpdated;
        }

        protected override void TeleportServiceOnTeleportSucceeded(protocol.pMapPosition mapPosition)
        {
            base.TeleportServiceOnTeleportSucceeded(mapPosition);

            if (DirectionArrowIsShown)
            {
                DirectionArrowController.Close(false);
            }
        }
        
        /// <summary>
        /// Teleporting to a friend is refused during battle, with an error message and the HUD
        /// restored.
        /// </summary>
        protected override void TeleportToFriend(UserInfo userInfo)
        {
            if (PlayerController.InBattle)
            {
                HUDController.AddSystemMessage(LangResources.ActionErrors.CantLeaveMapInBattle, SystemMessagesType.Error);
                HUDController.Show(false);
            }
            else
            {
                base.TeleportToFriend(userInfo);
            }
        }
        
        protected override void TeleportToPlayer(long playerId, bool showDialog)
        {
            // Checks before teleporting: the user must be known to FriendshipService, and must be
            // on the same server and in the same room. Each failure shows a notification and
            // restores the HUD.
            Action positiveAction = () =>
            {
                UserInfo info;
                if (!FriendshipService.AllUsers.TryGetValue(playerId, out info))
                {
                    TopNotificationService.ShowNotification(LangResources.Friendship.SomethingWentWrong, TopNotificationSource.Friendship, null, true, false);
                    HUDController.Show(false);
                    return;
                }

                if (Map.ServerId != info.ServerId || Map.RoomId != info.Room.id)
                {
                    TopNotificationService.ShowNotification(LangResources.Friendship.UserOnAnotherServer, TopNotificationSource.Friendship, null, true, false);
                    HUDController.Show(false);
                    return;
                }
                base.TeleportToPlayer(playerId, showDialog);
            };

            if (!showDialog)
            {
                positiveAction();
                return;
            }

            Action<WindowButtonType> action = null;
            // Detaches itself when the dialog closes. Positive runs the checked teleport, Negative
            // restores the HUD, and other buttons take no further step.
            action = type => {
                WindowsService.DialogWindowController.Closed -= action;

                switch (type)
                {
                    case WindowButtonType.Positive:
                        positiveAction();
                        break;
                    case WindowButtonType.Negative:
                        HUDController.Show(false);
                        break;
                }
            };
            
            WindowsService.DialogWindowController.ShowTeleportToFriendDialog();
            WindowsService.DialogWindowController.Closed += action;
        }

        protected override void TraderEntityClicked(int shopId)
        {
            // The trader's store opens before the base handling of the click.
            HUDController.ShowStore(shopId, LangResources.Store.Trader);
            base.TraderEntityClicked(shopId);
        }

        /// <summary>
        /// Applies a partial player update from the server. Each block runs only when its field is
        /// present, shown by a null check or its Specified flag, and the base update runs last.
        /// </summary>
        protected override void UpdatePlayerInfo(protocol.pPlayer playerInfo)
        {
            if (playerInfo.achievements != null && playerInfo.achievements.achievements.Count > 0)
            {
                AchievementService.UpdateAchievements(playerInfo.achievements);
            }

            if (playerInfo.inventory != null && playerInfo.hotbar != null)
            {
                InitInventory(playerInfo.hotbar, playerInfo.inventory.item_stacks);
            }

            if (playerInfo.private_chest != null)
            {
                InitPrivateChest(playerInfo.private_chest);
            }
            if (playerInfo.dig_speedSpecified)
            {
                PlayerController.BaseDigSpeed = playerInfo.dig_speed;
            }

            if (playerInfo.absorptionSpecified)
            {
                PlayerController.Absorption = playerInfo.absorption;
                _hudController.SetAbsorption(PlayerController.Absorption);
            }
            
            if (playerInfo.hit_speedSpecified)
            {
                PlayerController.HitSpeed = playerInfo.hit_speed;
            }
            if (playerInfo.movement_speedSpecified)
            {
                PlayerController.MovementSpeed = playerInfo.movement_speed;
            }

            if (playerInfo.max_jump_heightSpecified)
            {
                // The jump speed comes from v = sqrt(2 * g * h). Gravity is stored as a negative
                // acceleration, hence the minus: with gravity -20 and height 1.25, the speed is
                // sqrt(50), about 7.07.
                PlayerController.JumpVelocity = Mathf.Sqrt(2 * -ToolsService.SetupProtocolSettings.GravityAcceleration * playerInfo.max_jump_height);
                PlayerController.MaxJumpHeight = playerInfo.max_jump_height;
            }

            if (playerInfo.armor_pointsSpecified)
            {
                PlayerController.ArmorValue = playerInfo.armor_points;
                _hudController.SetArmor(PlayerController.ArmorValue);
            }

            if (playerInfo.food_pointsSpecified)
            {
                PlayerController.FoodPoints = playerInfo.food_points;
                _hudController.SetHunger(PlayerController.FoodPoints, PlayerController.IsFoodPoisoned);
                CheckUseMode();
            }

            if (playerInfo.hotbar != null && playerInfo.hotbar.Count > 0)
            {
                // Copies at most as many entries as the local hotbar has. Extra server entries are
                // ignored, and any local entries beyond the server list keep their old values.
                for (int i = 0; i < Mathf.Min(playerInfo.hotbar.Count, PlayerController.InventoryController.Inventory.HotBar.Length); i++)
                {
                    PlayerController.InventoryController.Inventory.HotBar[i] = playerInfo.hotbar[i];
                }

                _hudController.UpdateHotBar();
            }

            if (playerInfo.healthSpecified)
            {
                // A drop in health goes through Damage with the difference, for example 20 to 14
                // gives Damage(6), before the new value is stored. An increase is stored directly.
                if (PlayerController.Health > playerInfo.health)
                {
                    PlayerController.Damage(PlayerController.Health - playerInfo.health);
                }

                var oldValue = PlayerController.Health;
                PlayerController.Health = playerInfo.health;

                // Health going from zero or below to above zero means the respawn finished. If the
                // player is still in the chunk recorded by StartRespawn, the chunk-load and
                // chunklet checks are started here so the respawn handlers still run.
                if (oldValue <= 0 && playerInfo.health > 0)
                {
                    if (_respawnChunkPosition == PlayerController.ChunkPosition)
                    {
                        MapController.CheckWhetherAllRequestedChunksLoaded();
                        MapController.CheckChunkletsBuiltAroundPlayer();
                    }

                    PlayerController.Enabled = true;
                }
            }

            if (playerInfo.hand_slotSpecified)
            {
                SelectHandSlot(playerInfo);
                CheckUseMode();
            }

            if (playerInfo.position != null)
            {
                InitializePlayerMapPosition(playerInfo.position);
            }

            if (playerInfo.in_battle_till_tickSpecified)
            {
                // A tick of zero means out of battle. The HUD and the notification level change
                // only when the value differs from the last one seen: critical-only notifications
                // outside battle, default ones during it.
                PlayerController.InBattle = playerInfo.in_battle_till_tick != 0;

                if (playerInfo.in_battle_till_tick != _playerInfoInBattleTillTick)
                {
                    _playerInfoInBattleTillTick = playerInfo.in_battle_till_tick;

                    _hudController.SetBattleMode(PlayerController.InBattle, _playerInfoInBattleTillTick);
                    TopNotificationService.SetNotificationsLevel(PlayerController.InBattle ?
                        NotificationLevel.Default : NotificationLevel.Critical);
                }
            }

            if (playerInfo.status_effects != null)
            {
                UpdateStatusEffects(playerInfo.status_effects.status_effects);
            }

            if (playerInfo.is_burningSpecified)
            {
                PlayerController.SetBurningParticle(playerInfo.is_burning);
            }

            if (playerInfo.oxygen_pointsSpecified)
            {
                PlayerController.OxygenValue = playerInfo.oxygen_points;
                _hudController.SetOxygen(PlayerController.OxygenValue);
            }

            base.UpdatePlayerInfo(playerInfo);
        }

        protected override void UserInputServiceOnBuild(Vector2 fingerPosition)
        {
            // A charged crossbow that the player is aiming fires one projectile. A held firework
            // is thrown. Otherwise the base build runs unless a range weapon is charging.
            if (PlayerController.HoldingChargedCrossbow && PlayerController.TryingToShootWithCrossbow)
            {
                _hudController.SetRangeWeaponAimingState(false);

                PlayerController.TryingToShootWithCrossbow = false;
                BlockInteractionController.LaunchProjectile(1);
                PlayerController.PlayRangeWeaponShot();
            }
            else if (PlayerController.IsHolding((int)ItemId.Firework))
            {
                BlockInteractionController.TryToThrowItem();
            }
            else if (!PlayerController.RangeWeaponIsCharging)
            {
                base.UserInputServiceOnBuild(fingerPosition);
            }
        }

        protected override void UserInputServiceOnDig(Vector2 fingerPosition, DigEventArgs digEventArgs)
        {
            // Digging does nothing while holding a range weapon with arrows available or a
            // throwable item; those are handled by the dig-start and dig-stop handlers.
            if ((PlayerController.IsHoldingRangeWeapon && PlayerController.IsArrowInInventory) ||
                PlayerController.IsThrowableItemInHand)
            {
                return;
            }

            if (PlayerController.ItemCanBeEaten)
            {
                BlockInteractionController.TryToEatFood(digEventArgs);
            }
            else if (PlayerController.IsEating && !PlayerController.IsHungry)
            {
                BlockInteractionController.EatingStop();
            }
            else
            {
                base.UserInputServiceOnDig(fingerPosition, digEventArgs);
            }
        }

        protected override void UserInputServiceOnDigStart(Vector2 vector2)
        {
            // Priority order: eat edible items, then charge a bow-type weapon, then arm a throw,
            // and finally fall back to normal digging. A charged crossbow blocks the fallback,
            // since it fires through build.
            if (PlayerController.ItemCanBeEaten)
            {
                BlockInteractionController.EatingStart(ToolsService.SetupProtocolSettings.EatingTime);
            }
            else if (PlayerController.IsHoldingRangeWeapon && !PlayerController.HoldingChargedCrossbow)
            {
                if (PlayerController.IsArrowInInventory)
                {
                    if (PlayerController.RangeWeaponIsCharging || !PlayerController.IsAlive)
                    {
                        return;
                    }
                    if (PlayerController.IsHolding((int)ItemId.Bow))
                    {
                        // The aiming overlay is shown only for the bow. Other range weapons charge
                        // without it.
                        _hudController.SetRangeWeaponAimingState(true);
                    }

                    PlayerController.ChargingRangeWeapon();
                    ProcessActionService.HandAction(ActionType.StartAiming);
                }
                else
                {
                    _hudController.AddSystemMessage(LangResources.ActionErrors.OutOfArrows, SystemMessagesType.Warning);
                }
            }
            else if (PlayerController.IsThrowableItemInHand && !_isTryingToThrowItem)
            {
                _isTryingToThrowItem = true;
            }
            else if (!PlayerController.HoldingChargedCrossbow)
            {
                base.UserInputServiceOnDigStart(vector2);
            }
        }

        protected override void UserInputServiceOnSelect(bool state, Vector2 fingerPosition)
        {
            // A press while alive and holding a charged crossbow starts aiming once.
            // TryingToShootWithCrossbow stops repeat presses from sending StartAiming again until
            // UserInputServiceOnBuild fires.
            if (state && PlayerController.IsAlive && PlayerController.HoldingChargedCrossbow && !PlayerController.TryingToShootWithCrossbow)
            {
                PlayerController.TryingToShootWithCrossbow = true;
                ProcessActionService.HandAction(ActionType.StartAiming);
            }
            base.UserInputServiceOnSelect(state, fingerPosition);
        }

        /// <summary>
        /// Ends whichever hold action is running: eating, a pending throw or a charging shot that
        /// is released as an arrow. The base dig-stop always runs afterwards.
        /// </summary>
        protected override void UserInputServiceOnDigStop()
        {
            if (PlayerController.IsEating)
            {
                BlockInteractionController.EatingStop();
            }
            else if (_isTryingToThrowItem)
            {
                _isTryingToThrowItem = false;
            }
            else if (PlayerController.RangeWeaponIsCharging)
            {
                _hudController.SetRangeWeaponAimingState(false);

                PlayerController.TryToLaunchArrow();
                ProcessActionService.HandAction(ActionType.StopAiming);
            }

            base.UserInputServiceOnDigStop();
        }

        /// <summary>
        /// Maps each effect type to its visual side effect. Hunger and poison restyle their bars,
        /// invisibility hides the player model in the armor window, and slowness and weakness
        /// refresh the FOV with the same factor whatever activate says.
        /// </summary>
        private void ActivateStatusEffect(protocol.pStatusEffectType statusEffectType, bool activate)
        {
            switch (statusEffectType)
            {
                case protocol.pStatusEffectType.HUNGER:
                    _hudController.SetHunger(PlayerController.FoodPoints, activate);
                    break;
                case protocol.pStatusEffectType.POISON:
                    _hudController.SetHealth(PlayerController.Health, activate);
                    break;
                case protocol.pStatusEffectType.NAUSEA:
                    PlayerController.UpdateNauseaEffect();
                    break;
                case protocol.pStatusEffectType.SLOWNESS:
                case protocol.pStatusEffectType.WEAKNESS:
                    PlayerController.UpdateFOVUsingBowAndMovementFactor(0.1f);
                    break;
                case protocol.pStatusEffectType.INVISIBILITY:
                    PlayerController.Invisibility = activate;
                    _hudController.EnablePlayerRendererInArmorWindow(!activate);
                    break;
                case protocol.pStatusEffectType.WATER_BREATHING:
                    EnvironmentController.SetFogDistancesUnderWater(activate);
                    break;
                case protocol.pStatusEffectType.NIGHT_VISION:
                    EnvironmentController.EnableNightVision(activate);
                    break;
            }
        }

        /// <summary>
        /// Cancels the shot locally and on the server. The aiming overlay is reset through the main
        /// thread queue so this can be called from other threads.
        /// </summary>
        private void CancelShooting()
        {
            PlayerController.CancelShooting();
            ProcessActionService.HandAction(ActionType.StopAiming);
            ThreadController.AddTaskToMainThread(() =>
                _hudController.SetRangeWeaponAimingState(false), false);
        }

        /// <summary>
        /// With an empty hand the use mode is left as it was. Otherwise it is on for range weapons,
        /// usable items and food.
        /// </summary>
        private void CheckUseMode()
        {
            if (!PlayerController.CurrentItem.IsEmpty)
            {
                int id = PlayerController.CurrentItem.Item.Id;
                UserInputService.SetUseMode(PlayerController.IsHoldingRangeWeapon || BlockFactory.ItemsCanBeUsed.Contains(id) || PlayerController.ItemCanBeEaten);
            }
        }

        /// <summary>
        /// If a portal block is directly to the left or right (on the X axis), the player is moved
        /// back along Z; otherwise along +X. For example, at (10, 64, 10) with a portal to the
        /// right, the result is (10, 64, 8).
        /// </summary>
        private Vector3 GetPositionInFrontOfPortal()
        {
            var rightBlock = Map.GetBlock(PlayerController.Position3I + Vector3i.Right);
            var leftBlock = Map.GetBlock(PlayerController.Position3I + Vector3i.Left);
            const byte portalId = (byte)BlockId.Portal;

            if ((rightBlock != null && rightBlock.Id == portalId) || (leftBlock != null && leftBlock.Id == portalId))
            {
                return (Vector3.back * DistanceToPushPlayerFromPortal) + PlayerController.Position;
            }

            return (Vector3.right * DistanceToPushPlayerFromPortal) + PlayerController.Position;
        }

        /// <summary>
        /// The slot is always stored and the use mode updated. For a dead player nothing else
        /// happens. For a live one any eating or charging is ended first, then the server is told
        /// about the change if requested.
        /// </summary>
        private void InitializeCurrentItem(int index, bool hotbarClicked = false, bool sendHandAction = true)
        {
            PlayerController.SetCurrentItemSlot(index, hotbarClicked);
            CheckUseMode();
            if (!PlayerController.IsAlive)
                return;
            if (PlayerController.IsEating)
            {
                // Reuses the dig-stop handler to end eating, which also runs the base dig-stop.
                UserInputServiceOnDigStop();
            }
            else if (PlayerController.RangeWeaponIsCharging)
            {
                CancelShooting();
            }

            if (sendHandAction)
            {
                ProcessActionService.HandAction(ActionType.ChangeItem, index);
            }
            _hudController.UpdateWeaponInArmorWindow();
        }
            
        /// <summary>
        /// Slot i of the private chest takes entry i of the server list. Null entries, missing
        /// items and type 0 become empty stacks.
        /// </summary>
        private void InitPrivateChest(protocol.pInventory inventory)
        {
            if (inventory == null)
            {
                return;
            }

            var itemStacks = inventory.item_stacks;
            for (int i = 0; i < itemStacks.Count; i++)
            {
                var itemStack = ItemStack.Empty;
                if (itemStacks[i] != null &&
                    itemStacks[i].item != null &&
                    itemStacks[i].item.type != 0)
                {
                    itemStack = ItemStackFactory.CreateItemStack(itemStacks[i]);
                }
                PlayerController.InventoryController.UpdatePrivateChestSlot(itemStack, i);
            }
        }

        private void OpenPrivateChest()
        {
            _hudController.ProcessEscapePressed(true);
            _hudController.ShowPrivateChest();
        }
        /// <summary>
        /// The tile-entity window is shown before the server reply arrives. The block position is
        /// split into a chunk-local position and a chunk position for the open request.
        /// </summary>
        private void OpenTileEntity(Block block, Vector3i position)
        {
            _hudController.ProcessEscapePressed(false);
            _hudController.ShowTileEntityWindow(block.Id.GetTileEntityTypeByBlockId(), position);
            ProcessActionService.OpenEntityAction(Chunk.ToLocalPosition(position), Chunk.ToChunkPosition(position));
        }

        private void OpenWorkbench(Vector3i position3I)
        {
            _hudController.ProcessEscapePressed(true);
            _hudController.ShowWorkbenchWindow(position3I);
        }

        /// <summary>
        /// Runs every 10 timer ticks and whenever a droppable item is added. Each pickup request
        /// locks that item or arrow ID so later runs do not send it again before the server
        /// answers.
        /// </summary>
        private void PickUpDroppableItems()
        {
            if (PlayerController == null || !PlayerController.IsAlive)
            {
                return;
            }

            var droppableItems = EntityInteractionService.GetDroppableItemEntitiesNearPlayer();
            for (int i = 0; i < droppableItems.Count; i++)
            {
                var item = droppableItems[i] as IDroppableItem;
                if (item == null || EntityPoolService.DropItemsLockedForPickUp.Contains(item.Id))
                {
                    continue;
                }

                // Items that cannot fit show a full-inventory notification on every run while the
                // player stays near them.
                if (PlayerController.InventoryController.CanPickupItemStack(item.ItemStack))
                {
                    EntityPoolService.DropItemsLockedForPickUp.Add(item.Id);

                    ProcessActionService.PickItemAction(item.Id, item.ServerChunkPosition);
                    PlayerController.PlayItemPickedUpSound();
                }
                else
                {
                    TopNotificationService.ShowNotification(LangResources.Messages.PickUpInventoryIsFullWarning, TopNotificationSource.None, null, true, false);
                }
            }

            var arrows = EntityInteractionService.GetArrowEntities();
            for (int i = 0; i < arrows.Count; i++)
            {
                var arrow = arrows[i];
                // Compares squared distances to the squared pickup radius, which avoids a square
                // root. Arrows are skipped when too far, already locked, or when no inventory slot
                // is empty.
                if (Vector3Extension.SquareDistanceTo(PlayerController.ServerPosition, arrow.ServerPositionBoundingBox.center) > ToolsService.SetupProtocolSettings.PickUpRadiusSqr ||
                    EntityPoolService.ArrowsLockedForPickUp.Contains(arrow.Id) ||
                    !PlayerController.InventoryController.HasEmptySlot)
                {
                    continue;
                }

                EntityPoolService.ArrowsLockedForPickUp.Add(arrow.Id);

                ProcessActionService.PickItemAction(arrow.Id, arrow.ServerChunkPosition);
                PlayerController.PlayItemPickedUpSound();
            }
        }

        /// <summary>
        /// Reads the contact bits built in PlayerControllerOnTransformChanged: 1 lava (2 strong
        /// flow), 4 water (8 full head), and 64 for the oxygen bar, with 128 choosing whether it
        /// shows. Clearing the oxygen bar also stops the bubbles.
        /// </summary>
        private void PlayBodyContactsSFX(short bodyContactsData)
        {
            if ((bodyContactsData & 1) == 1)
            {
                var lavaStrong = (bodyContactsData & 2) == 2;
                PlayerController.PlayLavaFlowSound(lavaStrong);
            }
            if ((bodyContactsData & 4) == 4)
            {
                if ((bodyContactsData & 8) == 8)//playerFullHeadInWater
                {
                    PlayerController.PlayGurgleWaterSound();
                    if (Map.GetBlockMaterial(PlayerController.Position3I.X, PlayerController.Position3I.Y, PlayerController.Position3I.Z) == Model.Map.Block.Material.BlockMaterial.Water)
                    {
                        if (Map.GetBlockData(PlayerController.Position3I).Metadata != 0)//source block - 0
                        {
                            PlayerController.PlayWaterFlowSound(true);
                        }
                    }
                }
                else //playerHalfHeadInWater
                {
                    PlayerController.PlayWaterFlowSound(false);
                }
            }

            if ((bodyContactsData & 64) == 64)
            {
                if ((bodyContactsData & 128) == 128)
                {
                    _hudController.ShowOxygenStats(true);
                }
                else
                {
                    _hudController.ShowOxygenStats(false);
                    PlayerController.StopBubblesParticle();
                }
            }
        }

        /// <summary>
        /// Full local death sequence: windows and stacks are cleared, health is forced to 0,
        /// shooting and the direction arrow are cancelled and the HUD is closed. A suicide then
        /// respawns at once; any other death shows the die window after a delay of 1500.
        /// </summary>
        private void PlayerDie()
        {
            OpenedSignPosition = null;

            _hudController.CloseInventory();
            ClearViewStacks();

            PlayerController.Health = 0;
            PlayerController.Die();

            if (PlayerController.RangeWeaponIsCharging)
            {
                CancelShooting();
            }

            EnvironmentController.SetSkyCameraFieldOfView(OptionsService.Options.FieldOfView);

            if (DirectionArrowIsShown)
            {
                DirectionArrowController.Close(false);
            }

            SLogger.LogToReport(SLogger.LogComponents.Events, string.Format("Player die. Is suicide: {0}", _isSuicideActivate));
            SpinnerController.Close(SpinnerPriority.None);

            _hudController.BackgroundBlockController.Hide();

            _hudController.ClearSystemMessages();
            _hudController.Close();

            if (_isSuicideActivate)
            {
                PlayerController.RestoreCameraPosition();

                Respawn();

                _isSuicideActivate = false;
            }
            else
            {
                EntityPoolService.EnableEntityRenderers(true);
                MapController.EnableChunkletsRenderer(true);

                var deathMessage = _damageSourceLibrary[PlayerController.LethalDamageType].PlayerDeadMessage;
                DieWindowController.Closed += DieWindowControllerOnClosed;

                // The die window offers the creative-mode option only in Survival games that have
                // go-to-creative subscribers.
                var creativeModeEnabled = HasGoToCreativeSubscribers();

                _delayedStartLauncher.PerformAction(() => DieWindowController.Show(string.Format(deathMessage, EntityPoolService.GetLivingEntityName(PlayerController.KillerId)),
                    ToolsService.CoordinatesOffsetService.RemoveOffset(PlayerController.ChunkPosition), GameType == GameType.Survival && creativeModeEnabled), 1500);
            }
        }

        /// <summary>
        /// Hunger and health animations play only while the player is alive.
        /// </summary>
        private void PlayHungerStatsAnimation()
        {
            if (!PlayerController.IsAlive)
            {
                return;
            }

            _hudController.PlayHungerStatsAnimation();
        }

        private void PlayLivesStatsAnimation()
        {
            if (!PlayerController.IsAlive)
            {
                return;
            }

            _hudController.PlayLivesStatsAnimation();
        }

        private void PushPlayerAwayFromPortal()
        {
            var currentPosition = GetPositionInFrontOfPortal();
            PlayerController.MoveTo(currentPosition);
        }

        /// <summary>
        /// Armor slots are skipped. For each newly filled main slot not yet on the hotbar, the
        /// first hotbar entry that points at an empty slot is repointed to it, and a live player
        /// sends the new hotbar to the server.
        /// </summary>
        private void RefreshHotBar(List<int> slots, List<protocol.pItemStack> pItemStacks, bool isNewSlot)
        {
            for (int kIndex = 0; kIndex < slots.Count; kIndex++)
            {
                var slot = slots[kIndex];

                if (PlayerController.InventoryController.IsArmorSlot(slot))
                {
                    continue;
                }

                if ((pItemStacks[kIndex].item.type != 0) & isNewSlot)
                {

                    int emptySlotIndex = -1;
                    bool exists = false;

                    var hotBar = PlayerController.InventoryController.Inventory.HotBar;

                    // The scan stops at the first entry that already references the slot, so an
                    // empty entry found later is never used.
                    for (int index = 0; index < hotBar.Length; index++)
                    {
                        if (hotBar[index] == slot)
                        {
                            exists = true;
                            break;
                        }
                        if (PlayerController.InventoryController.Inventory.MainInventory[hotBar[index]].IsEmpty && emptySlotIndex == -1)
                        {
                            emptySlotIndex = index;
                        }
                    }

                    if (!exists && emptySlotIndex != -1)
                    {
                        hotBar[emptySlotIndex] = slot;

                        // If the repointed slot is the one in hand, it is initialised again (with
                        // a ChangeItem action) and selected.
                        if (PlayerController.CurrentItemSlot == slot)
                        {
                            InitializeCurrentItem(slot, false, true);
                            PlayerController.SelectInventoryItem(slot);
                            _hudController.UpdateAndSelectHotBarSlot(slot, true);
                        }
                        else
                        {
                            _hudController.UpdateAndSelectHotBarSlot(slot, false);
                        }

                        if (PlayerController.IsAlive)
                        {
                            ProcessActionService.UpdateHotbarAction(hotBar);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// With a home point set, the player chooses in a dialog; Positive respawns at home.
        /// Without one, the respawn goes to the default point straight away.
        /// </summary>
        private void Respawn()
        {
            if (Map.HomePoint.HasValue)
            {
                Action<WindowButtonType> homePointClosed = null;
                homePointClosed = b =>
                {
                    WindowsService.DialogWindowController.Closed -= homePointClosed;
                    StartRespawn(b == WindowButtonType.Positive);
                };
                WindowsService.DialogWindowController.Closed += homePointClosed;
                WindowsService.DialogWindowController.ShowHomePointDialog();
            }
            else
            {
                StartRespawn(false);
            }
        }

        /// <summary>
        /// If bit 1024 is not set, the background block stays as it is. If it is set without 2048,
        /// it is hidden. With both set, it shows the front face of a solid block at head height.
        /// </summary>
        private void SetBackgroundBlockState(short bodyContactsData)
        {
            //bit index 10 - isAboveWater, 11 - isAboveWaterWithBlock
            if ((bodyContactsData & 1024) == 1024)
            {
                if ((bodyContactsData & 2048) == 2048)
                {
                    var block = Map.GetBlock(PlayerController.HeadPosition3I);
                    var metadata = Map.GetBlockData(PlayerController.HeadPosition3I).Metadata;
                    if (block != null && block.IsSolid)
                    {
                        _hudController.BackgroundBlockController.Show(block.GetPreviewFace(Enums.CubeFace.Front, metadata));
                    }
                }
                else
                {
                    _hudController.BackgroundBlockController.Hide();
                }
            }
        }

        private void ShowRespawnDialog(Vector2i correctedChunkPosition)
        {
            // Passes the chunk coordinates as "(x,z)", for example "(12,-3)", to the respawn
            // dialog.
            GPCModule.ShowRespawnDialog(string.Format("({0},{1})", correctedChunkPosition.X, correctedChunkPosition.Z));
            WindowsService.DialogWindowController.Closed += RespawnDialogWindowControllerOnClosed;
        }

        /// <summary>
        /// The chunk is recorded and Respawning is set before the request is sent, so the health
        /// and chunk-load handlers can tell that this respawn is in progress.
        /// </summary>
        private void StartRespawn(bool atHome)
        {
            _respawnChunkPosition = PlayerController.ChunkPosition;

            SpinnerController.Show(WaitingType.Restoration, 3, SpinnerPriority.None);
            PlayerController.Respawning = true;
            ProcessActionService.RespawnAction(atHome);
        }

        private void Subscribe()
        {
            // Respawn completion is driven by this handler together with the health change in
            // UpdatePlayerInfo.
            MapController.AllRequestedChunksLoaded += MapControllerOnAllRequestedChunksAfterRespawn;

            _hudController.DropItem += HUDControllerOnDropItem;

            EntityPoolService.PlayerHit += EntityPoolServiceOnPlayerHit;
            EntityPoolService.EntityKilled += EntityPoolServiceOnEntityKilled;
            EntityPoolService.CheckIntersection += EntityPoolServiceOnCheckIntersection;
            EntityPoolService.DroppableItemAdded += EntityPoolServiceOnDroppableItemAdded;
            EntityPoolService.UpdateChunkletCollider += EntityPoolServiceOnUpdateChunkletCollider;
            EntityPoolService.PlayersArrowAdded += EntityPoolServiceOnPlayersArrowAdded;

            PlayerController.HealthChanged += PlayerControllerOnHealthChanged;
            PlayerController.CurrentItemUpdated += PlayerControllerOnCurrentItemUpdated;

            ProcessEventService.InventoryUpdated += ProcessEventServiceOnInventoryUpdated;
            ProcessEventService.PrivateChestUpdated += ProcessEventServiceOnPrivateChestUpdated;

            _hudController.ArmorChanged += HudControllerOnArmorChanged;
            _hudController.ToolboxWindowClosed += HUDControllerOnToolboxWindowClosed;
            _hudController.TileEntitySlotClicked += HudControllerOnTileEntitySlotClicked;
            _hudController.PrivateChestSlotClicked += HudControllerOnPrivateChestSlotClicked;
            _hudController.PlayerRespawn += HudControllerOnPlayerRespawn;
            _hudController.MapRegionsWindowClosed += HUDControllerOnMapRegionsWindowClosed;
            _hudController.StoreTypeShown += HUDControllerOnStoreTypeShown;
            _hudController.TileEntityWindowControllerClosed += HudControllerOnTileEntityWindowControllerClosed;

            ProcessEventService.OpenBlockEntityFailed += ProcessEventServiceOnOpenBlockEntityFailed;
            ProcessEventService.BlockEntityOpened += ProcessEventServiceOnEntityOpened;
            ProcessEventService.ItemPickUpFailed += ProcessEventServiceOnItemPickUpFailed;
            ProcessEventService.CraftingSucceeded += ProcessEventServiceOnCraftingSucceeded;
            ProcessEventService.CraftingFailed += ProcessEventServiceOnCraftingFailed;
            ProcessEventService.MoveInventoryItemFailed += ProcessEventServiceOnMoveInventoryItemFailed;
            ProcessEventService.Explosion += ProcessEventServiceOnExplosion;
            ProcessEventService.Splash += ProcessEventServiceOnSplash;

            ToolsService.TimeController.SubscribeToTicksCustom(PickUpDroppableItems, 10);
            ToolsService.TimeController.Tick += TimeControllerOnTick;

            _portalActivationService.MapRegionsEvent += PortalActivationServiceOnMapRegionsEvent;

            _craftRecipesService.CraftRecipe += CraftRecipesServiceOnCraftRecipe;

            ProcessEventService.RestoreSessionSucceeded += OnRestoreSessionSucceeded;

            UserInputService.FlyUp += UserInputServiceOnFlyUp;
        }

        /// <summary>
        /// If the hand was empty before the switch, the new slot goes into the first hotbar entry
        /// that points at an empty slot, unless it is already on the hotbar. The item is then
        /// initialised and the hotbar slot selected.
        /// </summary>
        private void UpdateHotBar(int index, bool hotbarClicked)
        {
            if (PlayerController.CurrentItem.IsEmpty)
            {
                bool exists = false;
                int emptySlotIndex = -1;
                for (int i = 0; i < PlayerController.InventoryController.Inventory.HotBar.Length; i++)
                {
                    var slot = PlayerController.InventoryController.Inventory.HotBar[i];
                    var itemStack = PlayerController.InventoryController.Inventory.MainInventory[slot];
                    // The empty-entry check runs before the match check, so an empty entry before
                    // the matching one is noted but not used, because the match sets exists.
                    if (emptySlotIndex == -1 && itemStack.IsEmpty)
                    {
                        emptySlotIndex = i;
                    }
                    if (slot == index)
                    {
                        exists = true;
                        break;
                    }
                }
                if (!exists && emptySlotIndex != -1)
                {
                    PlayerController.InventoryController.Inventory.HotBar[emptySlotIndex] = index;
                }
            }

            InitializeCurrentItem(index, hotbarClicked);
            _hudController.UpdateAndSelectHotBarSlot(index, true);
        }

        /// <summary>
        /// All current effects are activated again on each update, which makes the activation side
        /// effects run again. The effects PlayerController reports as removed are then deactivated
        /// and the HUD list is refreshed.
        /// </summary>
        private void UpdateStatusEffects(List<protocol.pStatusEffect> statusEffects)
        {
            var statusEffectsToDeactivate = PlayerController.UpdateStatusEffects(statusEffects);
            for (int i = 0; i < PlayerController.StatusEffectsList.Count; i++)
            {
                ActivateStatusEffect(PlayerController.StatusEffectsList[i].Type, true);
            }
            for (int i = 0; i < statusEffectsToDeactivate.Count; i++)
            {
                ActivateStatusEffect(statusEffectsToDeactivate[i], false);
            }
            _hudController.UpdateStatusEffect(PlayerController.StatusEffectsList);
        }
    }
}
