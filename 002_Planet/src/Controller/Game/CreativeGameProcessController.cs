/*
 * Runs the creative-mode game session on top of the shared game process base, adding chunk
 * renting, spawn-zone rules and friend-based edit permissions. HUD, map, options, rent-service and
 * server-event callbacks are wired in Subscribe, which the constructor calls, and unwired in
 * Release. The handlers turn HUD actions into ProcessActionService requests and turn server
 * replies into dialogs, notifications and map highlighting. Three fields hold per-session state:
 * the last time-to-live text, whether the player already counts as inside the spawn zone, and
 * whether the held item must be cleared once the HUD is ready.
 */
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
using Planet.Enums.View;
using Planet.Model;
using Planet.Model.Atlas;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Map.Item;
using Planet.Model.Options;
using Planet.Model.RentChunk;
using Planet.Model.View.Friendship;
using Planet.Scripts.Enums.View;
using Planet.Service.Audio;
using Planet.Service.EntityPool;
using Planet.Service.Facebook;
using Planet.Service.Friendship;
using Planet.Service.MediaShare;
using Planet.Service.Map;
using Planet.Service.ModalWindowsService;
using Planet.Service.Network;
using Planet.Service.Options;
using Planet.Service.ParticleGenerator;
using Planet.Service.RentChunk;
using Planet.Service.Rewards;
using Planet.Service.Survival;
using Planet.Service.Tools;
using Planet.Service.TopNotification;
using Planet.Service.UserInput;
using Planet.Tools;
using Planet.View;
using Planet.View.Entity;
using Planet.View.Shared.ToolButton;
using System;
using System.Collections.Generic;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using UnityEngine;
using Zenject;
using Zenjector.Interface;
using TaskType = Planet.Enums.Thread.TaskType;
using ActionError = protocol.ActionError;

namespace Planet.Controller.Game
{
	/// <summary>
	/// Overrides base hooks for joining, teleporting, movement and chunk metadata, and adds
	/// rent-specific event handlers on top of them.
	/// </summary>
	public class CreativeGameProcessController : GameProcessController
	{
		private readonly IFriendshipService _friendshipService;
		private readonly ICreativeHUDController _hudController;
		private readonly IRentChunkService _rentChunkService;

		/// <summary>
		/// Last text sent to the HUD's time-to-live display; UpdatePositionInfo rewrites it each
		/// time the player moves to a new block.
		/// </summary>
		private string _currentTtlValue;
		/// <summary>
		/// True while the player is known to be inside a spawn-zone chunk, so the held item is
		/// cleared once on entering rather than on every block moved inside the zone.
		/// </summary>
		private bool _playerWasInSpawnChunk;
		/// <summary>
		/// Set when the join data carries no hand slot; HUDControllerOnReady reads it and clears
		/// the held item once the HUD exists.
		/// </summary>
		private bool _deselectHandItem;

		/// <summary>
		/// All dependencies except the three kept in fields go straight to the base constructor.
		/// The base constructor runs first, so the protected services that Subscribe uses are
		/// already assigned when it is called at the end.
		/// </summary>
		public CreativeGameProcessController(IProcessEventService processEventService, IProcessActionService processActionService,
			IEntityPoolService entityPoolService, IEnvironmentController environmentController, IMapController mapController,
			IProgressBarController progressBarController, IUserInputService userInputService, IToolsService toolsService,
			IBlockInteractionController blockInteractionController, ITeleportService teleportService, IPlayerController playerController,
			ICreativeHUDController hudController, IWindowsService windowsService, IOptionsService optionsService,
			IBlocksProcessService blocksProcessService, IMap map, IAccount account, IAudioListenerService audioListenerService,
			IModalViewStack modalViewStack, IViewStack viewStack, ISpinnerController spinnerController, IThreadController threadController,
			IMediaShareService mediaShareService, IItemStackFactory itemStackFactory, IEntityInteractionService entityInteractionService,
			IFacebookService facebookService, IParticleGeneratorService particleGeneratorService, IAtlasResources atlasResources,
			IAnimateTexturesService animateTexturesService, IGenericFactory<IDirectionArrowController> directionArrowControllerFactory,
			IDelayedStartLauncher delayedStartLauncher, IAudioController audioController, LazyInject<IAverageFPS> averageFps,
			IAdsManager adsManager, IRentChunkService rentChunkService, ITopNotificationService topNotificationService, 
			IRewardService rewardService, IFriendshipService friendshipService, IGenericFactory<IGPCModule> gpcModuleFactory,
			ITextMeshGameObjectFactory textMeshGameObjectFactory, IPingController pingController)
			: base(processEventService, processActionService, entityPoolService, environmentController, mapController,
						progressBarController, userInputService, toolsService, blockInteractionController, teleportService, playerController, hudController,
						windowsService, optionsService, blocksProcessService, map, account, audioListenerService, modalViewStack, viewStack,
						spinnerController, threadController, mediaShareService, facebookService, itemStackFactory,
						particleGeneratorService, atlasResources, animateTexturesService, directionArrowControllerFactory, delayedStartLauncher,
						audioController, averageFps, adsManager, topNotificationService, rewardService, friendshipService, entityInteractionService,
						gpcModuleFactory, textMeshGameObjectFactory, pingController)
		{
			_friendshipService = friendshipService;
			_hudController = hudController;
			_rentChunkService = rentChunkService;

			Subscribe();
		}

		private void AccountOnChunkExpiring(IRentedChunk rentedChunk, bool expired)
		{
			// The whole reaction is queued with AddTaskToMainThread, so the map, notification and
			// chat calls run on the main thread whichever thread raises ChunkExpiring.
			ThreadController.AddTaskToMainThread(() =>
			{
				// Only a chunk that has actually expired has its rentability recomputed and the
				// player's highlight redrawn; a chunk that is only expiring keeps its state and
				// just triggers the warnings.
				if (expired)
				{
					var chunk = Map.GetChunk(rentedChunk.Position);
					SetChunkRentabilityType(chunk);
					MapController.RehighlightPlayersRentedChunks();
				}

				TopNotificationService.ShowNotification(expired ? LangResources.ChunkRent.Expired : LangResources.ChunkRent.Expiring, TopNotificationSource.None, null, true, true,
					true, false, "", NotificationLevel.Critical);

				// The red colour hex and the chunk title fill the placeholders of the localized
				// chat template.
				HUDController.AddChatMessage(ChatMessageType.System, null, "Admin", string.Format(expired
						? LangResources.ChunkRent.ChatExpired
						: LangResources.ChunkRent.ChatExpiring,
					Color.red.ToHex(), rentedChunk.Title));
			}, false, TaskType.Default);
		}

		private void BuildInSpawnRentChunksQuestionDialogClosed(WindowButtonType windowButtonType)
		{
			// The dialog offers the rent window only when the map allows renting and at least one
			// chunk is still AvailableForRent; otherwise Positive falls back to teleporting.
			var mapIsRentable = Map.IsMapRentable && IsRentableChunkAvailable();
			// Unsubscribes before acting so this handler fires once per dialog shown by
			// ShowSpawnZoneRestrictionMessage, which adds it again each time.
			WindowsService.ThreeButtonsDialogWindowController.Closed -= BuildInSpawnRentChunksQuestionDialogClosed;
			switch (windowButtonType)
			{
				case WindowButtonType.Positive:
					if (mapIsRentable)
						_hudController.ShowRentChunkWindow();
					else
						TeleportService.TeleportToNearestRentableChunk();
					break;
				// Of the three buttons, only Negative turns the controls back on here, undoing
				// SetControlsState(false) from ShowSpawnZoneRestrictionMessage.
				case WindowButtonType.Negative:
					SetControlsState(true);
					break;
				case WindowButtonType.Neutral:
					TeleportService.TeleportToNearestRentableChunk();
					break;
				default:
					// Any button value besides these three is treated as a programming error.
					throw new ArgumentOutOfRangeException();
			}
		}

		private void HudControllerOnHighlightChunkClicked(bool enableHighlighting)
		{
			MapController.HighlightPlayersRentedChunks(enableHighlighting);
		}

		private void HUDControllerOnRemoveChunkRent(List<Vector2i> chunkPositions)
		{
			ProcessActionService.CleanupRentedChunksAction(chunkPositions);
		}

		private void HUDControllerOnRentChunkClosed()
		{
			MapController.RebuildChunkletsForRentWindow(false);
		}

		private void HUDControllerOnRentChunkDisplayed()
		{
			// The chunklet renderer is switched on before the rent-window rebuild; on close only
			// the rebuild is reversed and the renderer is left as it is.
			MapController.EnableChunkletsRenderer(true);
			MapController.RebuildChunkletsForRentWindow(true);
		}

		private void HUDControllerOnRentChunksClicked(int days, List<Vector2i> chunkPositions, bool removeCoordinatesOffset = false)
		{
			// Empty selections and zero-day rentals are logged and dropped without reaching the
			// server; negative day counts are not filtered here.
			if (chunkPositions.Count == 0)
			{
				SLogger.LogError(SLogger.LogComponents.Errors, "Tried to send empty chunk list for rent!");
				return;
			}

			if (days == 0)
			{
				SLogger.LogError(SLogger.LogComponents.Errors, "Tried to rent chunks for 0 days!");
				return;
			}

			ProcessActionService.RentChunks(chunkPositions, days, removeCoordinatesOffset: removeCoordinatesOffset);
		}

		private void HUDControllerOnRentedChunkTitleChanged(Vector2i position, string title)
		{
			SLogger.Log(SLogger.LogComponents.GUI, () => $"Change title for: {position}; title: {title}");
			// Null or empty titles are rejected on the client; length limits are enforced by the
			// server and come back through ProcessEventServiceOnSetChunkTitleFailed.
			if (string.IsNullOrEmpty(title))
			{
				SLogger.LogWarning(() => "Tried to set empty chunk title");
				return;
			}

			ProcessActionService.ChangeRentedChunkTitle(position, title);
		}

		private void HUDControllerOnTeleportToChunk(Vector2i chunkPos)
		{
			// The closure is kept in the base's LastTeleportAction before it runs. IgnoreTimeLimit
			// is read when the closure executes and cleared afterwards, so a time-limit bypass
			// covers only one teleport.
			LastTeleportAction = () =>
			{
				TeleportService.TeleportToChunk(chunkPos, IgnoreTimeLimit);
				IgnoreTimeLimit = false;
			};

			LastTeleportAction();
		}

		private void HUDControllerOnTeleportToSpawn()
		{
			// Same pattern as HUDControllerOnTeleportToChunk, aimed at the spawn point.
			LastTeleportAction = () =>
			{
				TeleportService.TeleportToSpawn(IgnoreTimeLimit);
				IgnoreTimeLimit = false;
			};

			LastTeleportAction();
		}

		private void MapControllerOnAllPendingChunksReceived()
		{
			// The rent window is refreshed around the current central chunk only after all pending
			// chunks have arrived, so it reflects their rent data.
			ThreadController.AddTaskToMainThread(() =>
			{
				_hudController.RefreshRentChunkWindow(Map.CentralChunk);
			}, false, TaskType.Default);
		}

		private void MapControllerOnHighlightPlayerRentedChunksChanged(bool highlighted)
		{
			// On maps that cannot be rented the drop-down is left alone, even when highlighting
			// changes.
			if (Map.IsMapRentable)
			{
				_hudController.UpdateMyChunksDropDown(highlighted ? RentedChunksHighlightStatus.HighlightShow : RentedChunksHighlightStatus.HighlightHide);
			}
		}

		private void MapControllerOnRentedChunksInLookRadiusChanged(bool existRented)
		{
			if (Map.IsMapRentable)
			{
				// Enables the manual highlight control only when a rented chunk lies within look
				// radius, and only on rentable maps.
				ThreadController.AddTaskToMainThread(() =>
				{
					_hudController.EnableManualHighlighting(existRented);
				}, false, TaskType.Default);
			}
		}

		private void OptionsServiceOnChangeEnableAutoHighlightMyChunks()
		{
			MapController.EnableAutoHighlightMyChunks = OptionsService.Options.EnableAutoHighlightMyChunks;
		}

		private void OptionsServiceOnChangeTimeAutoHideMyChunks()
		{
			// Copies OptionsService.Options.HighlightRentedChunks into
			// MapController.TimeAutoHideMyChunks; ProcessEventServiceRoomUpdated applies the same
			// mapping when the room updates.
			MapController.TimeAutoHideMyChunks = OptionsService.Options.HighlightRentedChunks;
		}

		private void PrivateChunkRestrictionOnTeleportDialogOnClosed(WindowButtonType buttonType)
		{
			// One-shot handler: it removes itself, and TeleportServiceOnTeleportFailed adds it
			// again before each dialog.
			WindowsService.DialogWindowController.Closed -= PrivateChunkRestrictionOnTeleportDialogOnClosed;

			// Only the Positive answer shows the direction arrow. Every answer turns the controls
			// back on.
			if (buttonType == WindowButtonType.Positive)
				ShowDirectionArrowToClosestFreeChunk();

			SetControlsState(true);
		}

		private void ProcessEventServiceOnRentChunksFailed(ActionError actionError)
		{
			switch (actionError)
			{
				// Each error with a dialog is silent during battle, so no modal window opens
				// mid-fight. BlockCountLimitReached is shown as an insufficient-funds message.
				case ActionError.BlockCountLimitReached:
					if (PlayerController.InBattle)
						return;
					WindowsService.MessageWindowController.ShowInsufficientFundsErrorMessage();
					break;
				case ActionError.SpawnZoneRentRestriction:
					if (PlayerController.InBattle)
						return;
					WindowsService.MessageWindowController.ShowSpawnZoneRentRestrictionError();
					break;
				case ActionError.ForbiddenRentChunkZone:
					if (PlayerController.InBattle)
						return;
					WindowsService.MessageWindowController.ShowForbiddenRentZoneError();
					break;
				case ActionError.RentPrivateRestriction:
					if (PlayerController.InBattle)
						return;
					WindowsService.MessageWindowController.ShowPrivateChunkRestrictionError();
					break;
				// HiTouchBonusChunkExpirationLimitReached is accepted silently; any error not
				// listed here throws.
				case ActionError.HiTouchBonusChunkExpirationLimitReached:
					break;
				default:
					throw new ArgumentException($"Action Error type not expected: {actionError}");
			}
		}

		private void ProcessEventServiceOnRentChunksSucceeded()
		{
			// After a successful rent the HUD is updated, highlighting is redrawn, nearby
			// ownership is re-checked, and the options remember that the player has rented a chunk
			// at least once.
			_hudController.ProcessRentChunkSucceededEvent();
			MapController.RehighlightPlayersRentedChunks();
			MapController.CheckWhetherNearbyChunksAreMine();
			OptionsService.SetHadEverRentedChunk(true);
		}

		private void ProcessEventServiceOnSetChunkTitleFailed(ActionError actionError)
		{
			SLogger.Log(SLogger.LogComponents.GUI, () => $"SetChunkTitleFailed: {actionError}");
			// ChunkTitleTooLong gets its own message; every other error falls back to the generic
			// bad-request message.
			if (actionError == ActionError.ChunkTitleTooLong)
			{
				WindowsService.MessageWindowController.ShowChunkTitleTooLongMessage();
				return;
			}

			WindowsService.MessageWindowController.ShowBadRequestMessage();
		}

		private static void ProcessEventServiceOnSetChunkTitleSucceeded()
		{
			SLogger.Log(SLogger.LogComponents.GUI, () => "SetChunkTitleSucceeded");
		}

		public override void RejoinMap(protocol.pPlayer playerInfo, List<Vector2i> chunkPositions)
		{
			// The hotbar is loaded before the base rejoin logic and the held item is restored
			// after it. ProcessEventServiceOnJoinMapSucceeded uses the same order.
			InitializePlayerInventory(null, hotbar: playerInfo.hotbar);
			base.RejoinMap(playerInfo, chunkPositions);
			InitializePlayerCurrentItem(playerInfo);
		}

		private void InitializePlayerCurrentItem(protocol.pPlayer playerInfo)
		{
			// When the server sent a hand slot it is selected now. Otherwise the deselect is
			// deferred to HUDControllerOnReady, because the hotbar buttons it clears may not exist
			// yet.
			if (playerInfo.hand_slotSpecified)
				SelectHandSlot(playerInfo);
			else
				_deselectHandItem = true;
		}

		public override IList<IReleasable> Release()
		{
			// The R and M keys are only hooked on standalone builds, so they are only unhooked
			// there too, matching Subscribe.
			if (DeviceInfo.IsStandalone)
			{
				UserInputService.RButtonPressed -= UserInputServiceOnRButtonPressed;
				UserInputService.MButtonPressed -= UserInputServiceOnMButtonPressed;
			}

			_hudController.RentChunkDisplayed -= HUDControllerOnRentChunkDisplayed;
			_hudController.RentChunkClosed -= HUDControllerOnRentChunkClosed;
			_hudController.RentChunksClicked -= HUDControllerOnRentChunksClicked;
			_hudController.RentedChunkTitleChanged -= HUDControllerOnRentedChunkTitleChanged;
			_hudController.RemoveChunkRent -= HUDControllerOnRemoveChunkRent;
			_hudController.HighlightChunkClicked -= HudControllerOnHighlightChunkClicked;

			ProcessEventService.SetChunkTitleFailed -= ProcessEventServiceOnSetChunkTitleFailed;
			ProcessEventService.SetChunkTitleSucceeded -= ProcessEventServiceOnSetChunkTitleSucceeded;
			ProcessEventService.RentChunksSucceeded -= ProcessEventServiceOnRentChunksSucceeded;
			ProcessEventService.RentChunksFailed -= ProcessEventServiceOnRentChunksFailed;

			MapController.AllPendingChunksReceived -= MapControllerOnAllPendingChunksReceived;
			_rentChunkService.ChunkExpiring -= AccountOnChunkExpiring;
			MapController.RentedChunksInLookRadiusChanged -= MapControllerOnRentedChunksInLookRadiusChanged;
			MapController.HighlightPlayerRentedChunksChanged -= MapControllerOnHighlightPlayerRentedChunksChanged;

			OptionsService.ChangeTimeAutoHideMyChunks -= OptionsServiceOnChangeTimeAutoHideMyChunks;
			OptionsService.ChangeEnableAutoHighlightMyChunks -= OptionsServiceOnChangeEnableAutoHighlightMyChunks;

			// The base releasables are collected first and the rent service is appended, so it is
			// released along with the other session objects.
			var list = base.Release();
			list.Add(_rentChunkService);
			return list;
		}

		protected override void HUDControllerOnReady()
		{
			base.HUDControllerOnReady();
			// Runs after the base HUD setup so the hotbar buttons exist when the deferred deselect
			// clears them.
			DeselectItemIfNeeded();
		}

		private void DeselectItemIfNeeded()
		{
			if (_deselectHandItem)
			{
				DeselectItemInPlayerHand();
				_deselectHandItem = false;
			}
		}

		protected override void HudControllerOnToolButtonClicked(IToolButton toolButton, bool hotbarClicked)
		{
			// Clicking the hotbar button of the slot already held and selected toggles it off: the
			// local item is cleared, the button is unhighlighted and an empty item is sent to the
			// server. Any other click goes through the base behaviour.
			if (hotbarClicked && PlayerController.CurrentItemSlot == toolButton.Index && toolButton.Selected)
			{
				PlayerController.DeselectCurrentItem();
				_hudController.DeselectHotbarButton(toolButton);
				ProcessActionService.HandAction(ActionType.ChangeItem, new protocol.pItem());
			}
			else
			{
				base.HudControllerOnToolButtonClicked(toolButton, hotbarClicked);
			}
		}

		protected override void MapControllerOnAllRequestedChunksLoadedAfterRestoreSession(TeleportChunkLoadState teleportChunkLoadState)
		{
			// Partial loads are ignored, and the base is not called for them either; work starts
			// only once every requested chunk has loaded.
			if (teleportChunkLoadState != TeleportChunkLoadState.AllChunkLoaded)
				return;

			base.MapControllerOnAllRequestedChunksLoadedAfterRestoreSession(teleportChunkLoadState);

			ThreadController.AddTaskToMainThread(() =>
			{
				MapController.CheckWhetherRentedChunksIntoLookRadius();
				// The spawn-zone check runs before the item is restored. Landing in the spawn zone
				// already cleared the hand, so in that case the item is not reselected.
				CheckIfLandedInSpawnChunk();
				if (_playerWasInSpawnChunk)
					return;

				// Reselects the current slot without the two optional effects and reports it to
				// the server only when the slot holds an item, so an empty hand sends nothing.
				PlayerController.SelectInventoryItem(PlayerController.CurrentItemSlot, false, false);
				if (!PlayerController.CurrentItem.IsEmpty)
				{
					ProcessActionService.HandAction(ActionType.ChangeItem, PlayerController.CurrentItem.ToPItem());
				}
			}, false, TaskType.Default);
		}

		protected override void MapControllerOnInitialBuildChunksCompleted()
		{
			// The player is initialized and the stored fly mode is restored before base completion
			// runs, so the fly state survives sessions through OptionsService.
			PlayerController.Initialize(true);
			PlayerController.FlyModeSet(OptionsService.Options.IsFlying);
			base.MapControllerOnInitialBuildChunksCompleted();
		}

		protected override void MapControllerOnUpdatedChunkMetadata(IChunk chunk)
		{
			base.MapControllerOnUpdatedChunkMetadata(chunk);

			// Bonus chunk positions are kept without the coordinate offset, so the offset is
			// removed from the chunk position before the lookup. A match overrides whatever
			// RentStatus the base metadata update set.
			if (_rentChunkService.Model.BonusChunksPositions.Contains(ToolsService.CoordinatesOffsetService.RemoveOffset(chunk.Position)))
			{
				chunk.RentStatus = ChunkRentStatus.BonusChunk;
			}
			_hudController.RefreshChunkRentability(chunk);
		}

		protected override void PlayerControllerOnTransformChanged(PlayerMove move)
		{
			// The movement type is forced to NONE before the base handles the move.
			move.MovementType = global::protocol.pMovementType.NONE;
			base.PlayerControllerOnTransformChanged(move);

			var currentChunkPosition = Chunk.ToChunkPosition(Vector3i.Unity2MapPosition(move.MoveData.WorldPosition));
			// Everything below runs only when the player crossed into a different block; the chunk
			// position above is computed either way.
			if (!move.ChangedBlock)
				return;

			var chunk = Map.GetChunk(currentChunkPosition);
			// Entering the spawn zone clears the hand once per entry; leaving resets the flag so
			// the next entry clears it again.
			if (chunk.RentStatus == ChunkRentStatus.SpawnZone)
			{
				if (!_playerWasInSpawnChunk)
				{
					_playerWasInSpawnChunk = true;
					DeselectItemInPlayerHand();
				}
			}
			else
				_playerWasInSpawnChunk = false;


			if (!DirectionArrowIsShown)
				return;

			// When the direction arrow is up and the player reaches a chunk they may build in
			// (free, their own or bonus), the arrow closes with a left-zone notice whose wording
			// depends on whether the map is rentable. Otherwise the arrow is re-aimed from the new
			// position.
			if (chunk.RentStatus == ChunkRentStatus.AvailableForRent || chunk.RentStatus == ChunkRentStatus.RentedByCurrentPlayer || chunk.RentStatus == ChunkRentStatus.BonusChunk)
			{
				DirectionArrowController.Close(false);
				TopNotificationService.ShowNotification(Map.IsMapRentable ? LangResources.Messages.LeftSpawnZoneMessage : LangResources.Game.CreativeSpawnOccupiedZoneLeave, TopNotificationSource.None,
					null, true, false, true, false, "", NotificationLevel.Critical);
			}
			else
			{
				SetDirectionArrowRotation();
			}
		}

		protected override void ProcessAttemptToEditRentedChunk(long renterId)
		{
			UserInfo user;
			// TryGetValue leaves user null for an unknown renter, which is handled like having no
			// friendship.
			_friendshipService.AllUsers.TryGetValue(renterId, out user);
			// The dialog depends on the relationship: no friendship offers a friend request, a
			// pending one offers approval, and an existing friend is asked for chunk-edit
			// permission. In each case renterId travels as the dialog metadata and is read back as
			// a long by the click handler.
			if (user == null || user.Status == FriendshipStatus.None)
			{
				TopNotificationService.ShowNotificationDialog(
					LangResources.Friendship.RentedChunkFriendshipRequestMessage,
					LangResources.Common.Yes, LangResources.Windows.Cancel,
					TopNotificationDialogControllerOnRequestFriendshipClicked,
					TopNotificationSource.ModifyRentedChunkRestriction,
					renterId,
					false,
					true,
					null,
					NotificationLevel.Critical);
			}
			else if (user.Status == FriendshipStatus.Pending)
			{
				TopNotificationService.ShowNotificationDialog(
					string.Format(LangResources.Friendship.RentedChunkFriendshipPendingMessage, user.Nickname),
					LangResources.Common.Yes,
					LangResources.Windows.Cancel,
					TopNotificationDialogControllerOnApproveFriendshipClicked,
					TopNotificationSource.ModifyRentedChunkRestriction,
					renterId,
					false,
					true,
					null,
					NotificationLevel.Critical);
			}
			else
			{
				TopNotificationService.ShowNotificationDialog(
					string.Format(LangResources.Friendship.RentedChunkChangeFriendPermissionsMessage, user.Nickname),
					LangResources.Common.Yes,
					LangResources.Windows.Cancel,
					TopNotificationDialogControllerOnAttemptToEditRentedChunkClicked,
					TopNotificationSource.ModifyRentedChunkRestriction,
					renterId,
					false,
					true,
					null,
					NotificationLevel.Critical);
			}
		}

		protected override void ProcessEventServiceOnJoinMapSucceeded(protocol.pPlayer playerInfo)
		{
			InitializePlayerInventory(null, hotbar: playerInfo.hotbar);
			base.ProcessEventServiceOnJoinMapSucceeded(playerInfo);
			InitializePlayerCurrentItem(playerInfo);
		}

		protected override void ProcessEventServiceOnMapRejoined(protocol.pPlayer playerInfo, List<Vector2i> chunkPositions)
		{
			base.ProcessEventServiceOnMapRejoined(playerInfo, chunkPositions);
			// After rejoin, the current slot is set to the first hotbar entry.
			PlayerController.SetCurrentItemSlot(PlayerController.InventoryController.Inventory.HotBar[0], false);
		}

		protected override void ProcessEventServiceRoomUpdated(protocol.pRoom room)
		{
			base.ProcessEventServiceRoomUpdated(room);
			// The rent UI is enabled per room. The auto-highlight settings are pushed to the map
			// controller only when the map is rentable.
			_hudController.ChunkRentEnabled = Map.IsMapRentable;
			if (Map.IsMapRentable)
			{
				MapController.TimeAutoHideMyChunks = OptionsService.Options.HighlightRentedChunks;
				MapController.EnableAutoHighlightMyChunks = OptionsService.Options.EnableAutoHighlightMyChunks;
			}
		}

		protected override void ShowModifyRentedChunkRestrictionDialog()
		{
			// Positive teleports to the nearest rentable chunk and Negative (the View Map button)
			// opens the rent window; see TopNotificationDialogControllerOnClicked.
			TopNotificationService.ShowNotificationDialog(LangResources.Messages.RentedChunkMessage, LangResources.Common.TeleportToFreeChunk,
				LangResources.Windows.ViewMap, TopNotificationDialogControllerOnClicked, TopNotificationSource.ModifyRentedChunkRestriction, null,
				false, true, null, NotificationLevel.Critical);
		}

		protected override void ShowSpawnZoneRestrictionMessage()
		{
			// Nothing is shown during battle, and the controls stay enabled.
			if (PlayerController.InBattle)
				return;

			// The close handler is attached before the dialog opens and removes itself when the
			// dialog closes. Controls stay disabled until the player answers, and only the
			// Negative answer re-enables them.
			WindowsService.ThreeButtonsDialogWindowController.Closed += BuildInSpawnRentChunksQuestionDialogClosed;
			// Same availability test as in the close handler: rentable map and at least one free
			// chunk.
			var mapIsRentable = Map.IsMapRentable && IsRentableChunkAvailable();
			WindowsService.ThreeButtonsDialogWindowController.ShowChangeInSpawnZoneWithRentableChunksAvailableDialog(mapIsRentable);
			SetControlsState(false);
		}

		protected void Subscribe()
		{
			// Only standalone builds bind the R key to the rent window and the M key to the map
			// window.
			if (DeviceInfo.IsStandalone)
			{
				UserInputService.RButtonPressed += UserInputServiceOnRButtonPressed;
				UserInputService.MButtonPressed += UserInputServiceOnMButtonPressed;
			}

			ProcessEventService.SetChunkTitleFailed += ProcessEventServiceOnSetChunkTitleFailed;
			ProcessEventService.SetChunkTitleSucceeded += ProcessEventServiceOnSetChunkTitleSucceeded;
			// Every subscription here except the teleport ones has a matching unsubscription in
			// Release.
			_rentChunkService.ChunkExpiring += AccountOnChunkExpiring;

			_hudController.TeleportToChunk += HUDControllerOnTeleportToChunk;
			_hudController.TeleportToSpawn += HUDControllerOnTeleportToSpawn;
			MapController.RentedChunksInLookRadiusChanged += MapControllerOnRentedChunksInLookRadiusChanged;
			MapController.HighlightPlayerRentedChunksChanged += MapControllerOnHighlightPlayerRentedChunksChanged;
			_hudController.RentChunkDisplayed += HUDControllerOnRentChunkDisplayed;
			_hudController.RentChunkClosed += HUDControllerOnRentChunkClosed;
			_hudController.RentChunksClicked += HUDControllerOnRentChunksClicked;
			_hudController.RentedChunkTitleChanged += HUDControllerOnRentedChunkTitleChanged;
			_hudController.RemoveChunkRent += HUDControllerOnRemoveChunkRent;
			_hudController.HighlightChunkClicked += HudControllerOnHighlightChunkClicked;

			ProcessEventService.RentChunksSucceeded += ProcessEventServiceOnRentChunksSucceeded;
			ProcessEventService.RentChunksFailed += ProcessEventServiceOnRentChunksFailed;

			OptionsService.ChangeTimeAutoHideMyChunks += OptionsServiceOnChangeTimeAutoHideMyChunks;
			OptionsService.ChangeEnableAutoHighlightMyChunks += OptionsServiceOnChangeEnableAutoHighlightMyChunks;

			MapController.AllPendingChunksReceived += MapControllerOnAllPendingChunksReceived;
		}

		protected override void TeleportServiceOnAllRequestedChunksLoaded(TeleportChunkLoadState teleportChunkLoadState)
		{
			switch (teleportChunkLoadState)
			{
				// On the first loaded chunk, ownership of nearby chunks and a spawn-zone landing
				// are checked. On the full load, rented chunks in look radius are re-checked. Both
				// are queued for the main thread, and the base handler always runs afterwards.
				case TeleportChunkLoadState.FirstChunkLoaded:
					ThreadController.AddTaskToMainThread(MapController.CheckWhetherNearbyChunksAreMine, false, TaskType.Default);
					ThreadController.AddTaskToMainThread(CheckIfLandedInSpawnChunk, false, TaskType.Default);
					break;
				case TeleportChunkLoadState.AllChunkLoaded:
					ThreadController.AddTaskToMainThread(MapController.CheckWhetherRentedChunksIntoLookRadius, false, TaskType.Default);
					break;
			}

			base.TeleportServiceOnAllRequestedChunksLoaded(teleportChunkLoadState);
		}

		protected override void TeleportServiceOnTeleportFailed(ActionError actionError)
		{
			// A private-chunk refusal gets its own dialog, and Positive then points the direction
			// arrow at a free chunk. During battle nothing is shown. Other errors go to the base.
			if (actionError == ActionError.RentPrivateRestriction)
			{
				if (PlayerController.InBattle)
					return;

				WindowsService.DialogWindowController.Closed += PrivateChunkRestrictionOnTeleportDialogOnClosed;
				WindowsService.DialogWindowController.ShowPrivateChunkRestrictionOnTeleport();
			}
			else
			{
				base.TeleportServiceOnTeleportFailed(actionError);
			}
		}

		protected override void TeleportServiceOnTeleportSucceeded(protocol.pMapPosition mapPosition)
		{
			base.TeleportServiceOnTeleportSucceeded(mapPosition);

			// A successful teleport retires any direction arrow, since the player is no longer
			// walking toward its target.
			if (DirectionArrowIsShown)
				DirectionArrowController.Close(false);
		}

		protected override void UpdatePositionInfo(Vector2i chunkPosition, float yaw, Vector3 localPosition, bool changedBlock = true)
		{
			if (changedBlock)
			{
				// Text shown: the remaining rent time while RentLeftTime is positive, otherwise
				// "0" in the spawn zone, otherwise the chunk's TTL string. For example, a free
				// chunk with RentLeftTime 0 shows StringTTL, and an expired spawn chunk shows "0".
				var chunk = Map.GetChunk(chunkPosition);
				var chunkRent = chunk.RentStatus;
				_currentTtlValue = chunk.RentLeftTime > 0 ? chunk.StringRentLeftTime : (chunkRent == ChunkRentStatus.SpawnZone ? "0" : chunk.StringTTL);
				_hudController.UpdateTTLInfo(_currentTtlValue, chunkRent);
			}

			base.UpdatePositionInfo(chunkPosition, yaw, localPosition, changedBlock);
		}

		protected override void UserInputServiceOnFlyModeSet(bool isFlying)
		{
			// The fly indicator is toggled only on standalone, and the new state is saved to
			// options so MapControllerOnInitialBuildChunksCompleted can restore it next time.
			if (DeviceInfo.IsStandalone)
				_hudController.ToggleFlyIndicator();

			OptionsService.SetIsFlying(isFlying);

			base.UserInputServiceOnFlyModeSet(isFlying);
		}

		private void CheckIfLandedInSpawnChunk()
		{
			// Sets or clears the spawn flag from the chunk under the player right after a teleport
			// or restore, so PlayerControllerOnTransformChanged does not clear the hand a second
			// time for the same visit.
			if (Map.GetChunk(PlayerController.ChunkPosition).RentStatus == ChunkRentStatus.SpawnZone)
			{
				DeselectItemInPlayerHand();
				_playerWasInSpawnChunk = true;
			}
			else
				_playerWasInSpawnChunk = false;
		}

		private void DeselectItemInPlayerHand()
		{
			// Clears the item in three places, the player model, the HUD hotbar and the server (as
			// an empty pItem), so they stay in agreement.
			PlayerController.DeselectCurrentItem();
			HUDController.DeselectAllHotbarButtons();
			ProcessActionService.HandAction(ActionType.ChangeItem, new protocol.pItem());
		}

		private Vector2i? FindClosestRentableChunkPos()
		{
			Vector2i? closestFreeChunkPos = default(Vector2i?);
			int distanceToSpawn = int.MaxValue;
			// Scans every chunk between MinChunk and MaxChunk and skips stubs. Chunks count when
			// they are free, owned by this player or bonus. Distance is the Manhattan distance
			// from the player's position to the point at local offset (8, 8) of each chunk.
			// Because the comparison is strict, a tie keeps the chunk found first in x-then-z
			// order. Returns null when no chunk qualifies.
			for (int x = Map.MinChunk.X; x <= Map.MaxChunk.X; x++)
			{
				for (int z = Map.MinChunk.Z; z <= Map.MaxChunk.Z; z++)
				{
					var chunk = Map.GetChunk(new Vector2i(x, z));
					if (!chunk.IsStub)
					{
						if (chunk.RentStatus == ChunkRentStatus.AvailableForRent || chunk.RentStatus == ChunkRentStatus.RentedByCurrentPlayer ||
							 chunk.RentStatus == ChunkRentStatus.BonusChunk)
						{
							var newDistanceToSpawn = Vector2i.ManhattanDistance((Vector2i)PlayerController.Position3I, (Vector2i)Chunk.ToWorldPosition(chunk.Position, 8, PlayerController.Position3I.Y, 8));
							if (distanceToSpawn > newDistanceToSpawn)
							{
								closestFreeChunkPos = chunk.Position;
								distanceToSpawn = newDistanceToSpawn;
							}
						}
					}
				}
			}

			return closestFreeChunkPos;
		}

		private Vector3 GetRotationByDirection(Vector2i direction)
		{
			// Axis-aligned directions map to fixed yaws before the camera's yaw is subtracted: +Z
			// gives 90, -Z gives -90, +X gives 180, -X gives 0, and zero also gives 0. For
			// example, direction (1, 0) with camera yaw 30 gives (90, 150, 0).
			if (direction.Equals(new Vector2i(0, 1)) || (direction.X == 0 && direction.Z > 0))
				return new Vector3(90, 90 - PlayerController.CameraRotation.y, 0);
			if (direction.Equals(new Vector2i(0, -1)) || (direction.X == 0 && direction.Z < 0))
				return new Vector3(90, -90 - PlayerController.CameraRotation.y, 0);
			if (direction.Equals(new Vector2i(1, 0)) || (direction.X > 0 && direction.Z == 0))
				return new Vector3(90, 180 - PlayerController.CameraRotation.y, 0);
			if (direction.Equals(new Vector2i(-1, 0)) || (direction.X < 0 && direction.Z == 0))
				return new Vector3(90, 0 - PlayerController.CameraRotation.y, 0);
			if (direction.Equals(Vector2i.Zero))
				return new Vector3(90, 0 - PlayerController.CameraRotation.y, 0);


			// Both components are non-zero past the checks above, so the division cannot hit zero.
			// The angle from the Z/X ratio is added to or subtracted from a base yaw that depends
			// on the quadrant.
			float tanValue = 1.0f * direction.Z / (1.0f * direction.X);
			if (direction.X > 0 && direction.Z > 0)
				return new Vector3(90, 90 + MathU.Atan(tanValue) * Mathf.Rad2Deg - PlayerController.CameraRotation.y, 0);
			if (direction.X > 0 && direction.Z < 0)
				return new Vector3(90, 180 - MathU.Atan(tanValue) * Mathf.Rad2Deg - PlayerController.CameraRotation.y, 0);
			if (direction.X < 0 && direction.Z < 0)
				return new Vector3(90, 0 - MathU.Atan(tanValue) * Mathf.Rad2Deg - PlayerController.CameraRotation.y, 0);
			return new Vector3(90, 0 - MathU.Atan(tanValue) * Mathf.Rad2Deg - PlayerController.CameraRotation.y, 0);
		}

		private bool IsRentableChunkAvailable()
		{
			// Returns at the first chunk that is AvailableForRent. Unlike
			// FindClosestRentableChunkPos, this counts neither owned nor bonus chunks and does not
			// skip stubs.
			for (int x = Map.MinChunk.X; x <= Map.MaxChunk.X; x++)
			{
				for (int z = Map.MinChunk.Z; z <= Map.MaxChunk.Z; z++)
				{
					if (Map.GetChunk(new Vector2i(x, z)).RentStatus == ChunkRentStatus.AvailableForRent)
					{
						return true;
					}
				}
			}
			return false;
		}

		private void SetDirectionArrowRotation()
		{
			var closestFreeChunkPos = FindClosestRentableChunkPos();
			if (closestFreeChunkPos != null)
			{
				// The chunk offset is reduced to the sign of each axis. For example, a target at
				// (5, -3) seen from chunk (2, 1) gives (3, -4), which becomes (1, -1), so the
				// arrow points along one of eight directions.
				var directionToFreeChunk = closestFreeChunkPos.Value - PlayerController.ChunkPosition;
				directionToFreeChunk = new Vector2i(
					directionToFreeChunk.X != 0 ? directionToFreeChunk.X / MathU.Abs(directionToFreeChunk.X) : 0,
					directionToFreeChunk.Z != 0 ? directionToFreeChunk.Z / MathU.Abs(directionToFreeChunk.Z) : 0);
				DirectionArrowController.SetInitialRotate(GetRotationByDirection(directionToFreeChunk));
			}
		}

		private void ShowDirectionArrowToClosestFreeChunk()
		{
			var closestFreeChunkPos = FindClosestRentableChunkPos();
			if (closestFreeChunkPos != null)
			{
				// Same sign reduction as SetDirectionArrowRotation when a target exists.
				var directionToFreeChunk = closestFreeChunkPos.Value - PlayerController.ChunkPosition;
				directionToFreeChunk = new Vector2i(
					directionToFreeChunk.X != 0 ? directionToFreeChunk.X / MathU.Abs(directionToFreeChunk.X) : 0, 
					directionToFreeChunk.Z != 0 ? directionToFreeChunk.Z / MathU.Abs(directionToFreeChunk.Z) : 0);
				DirectionArrowController.SetInitialRotate(GetRotationByDirection(directionToFreeChunk));
			}
			else
			{
				// With no free chunk anywhere, the arrow points toward the neighbour with the
				// largest TTL. Because the search starts at 0, neighbours with a TTL of 0 or less
				// never win, and if every neighbour does so, the first entry of
				// Vector2i.Directions is used.
				long maxTimeToExpire = 0;
				Vector2i maxTimeDirectionOffset = Vector2i.Directions[0];
				Vector3 rotation;
				for (int i = 0; i < Vector2i.Directions.Length; i++)
				{
					var chunkTTL = Map.GetChunk(PlayerController.ChunkPosition + Vector2i.Directions[i]).TTL;
					if (chunkTTL > maxTimeToExpire)
					{
						maxTimeDirectionOffset = Vector2i.Directions[i];
						maxTimeToExpire = chunkTTL;
					}
				}

				maxTimeDirectionOffset = new Vector2i(maxTimeDirectionOffset.X != 0 ? maxTimeDirectionOffset.X / MathU.Abs(maxTimeDirectionOffset.X) : 0,
					maxTimeDirectionOffset.Z != 0 ? maxTimeDirectionOffset.Z / MathU.Abs(maxTimeDirectionOffset.Z) : 0);
				rotation = GetRotationByDirection(maxTimeDirectionOffset);
				DirectionArrowController.SetInitialRotate(rotation);
			}
			// The arrow is shown in both cases, after its rotation has been set.
			DirectionArrowController.ShowView();
		}

		private void TopNotificationDialogControllerOnApproveFriendshipClicked(
			TopNotificationSource topNotificationSource, WindowButtonType windowButtonType, object metaData)
		{
			if (windowButtonType != WindowButtonType.Positive)
				return;
			// The renter id must come back as a boxed long from ProcessAttemptToEditRentedChunk.
			// Any other metadata is logged and no request is sent. The two friendship handlers
			// below follow the same rule.
			if (metaData is long)
			{
				_friendshipService.FriendshipReply((long)metaData, true, FriendPermissions.AllowChunkEdit);
			}
			else
			{
				SLogger.LogWarning(SLogger.LogComponents.Friendship,
					() => $"metaData should be long and contain userId. metaData: {metaData}");
			}
		}

		private void TopNotificationDialogControllerOnAttemptToEditRentedChunkClicked(
			TopNotificationSource topNotificationSource, WindowButtonType windowButtonType, object metaData)
		{
			if (windowButtonType != WindowButtonType.Positive)
				return;
			if (metaData is long)
			{
				_friendshipService.RequestNewFriendPermissions((long)metaData, FriendPermissions.AllowChunkEdit);
			}
			else
			{
				SLogger.LogWarning(SLogger.LogComponents.Friendship,
					() => $"metaData should be long and contain userId. metaData: {metaData}");
			}
		}

		private void TopNotificationDialogControllerOnClicked(
			TopNotificationSource topNotificationSource, WindowButtonType windowButtonType, object metaData)
		{
			// Clears the block highlight before acting on either answer. Any button other than
			// Positive or Negative throws.
			BlockInteractionController.HighlightBlock(false, Vector2.zero);
			switch (windowButtonType)
			{
				case WindowButtonType.Positive:
					TeleportService.TeleportToNearestRentableChunk();
					break;
				case WindowButtonType.Negative:
					_hudController.ShowRentChunkWindow();
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		private void TopNotificationDialogControllerOnRequestFriendshipClicked(
			TopNotificationSource topNotificationSource, WindowButtonType windowButtonType, object metaData)
		{
			if (windowButtonType != WindowButtonType.Positive)
				return;
			if (metaData is long)
			{
				_friendshipService.FriendshipRequest((long)metaData, FriendPermissions.AllowChunkEdit);
			}
			else
			{
				SLogger.LogWarning(SLogger.LogComponents.Friendship,
					() => $"metaData should be long and contain userId. metaData: {metaData}");
			}
		}

		private void UserInputServiceOnMButtonPressed()
		{
			// Standalone-only key bindings attached in Subscribe: M toggles the map window here,
			// and R toggles the rent window below.
			_hudController.ToggleMapWindow();
		}

		private void UserInputServiceOnRButtonPressed()
		{
			_hudController.ToggleRentChunkWindow();
		}
	}
}
