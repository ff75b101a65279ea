/*
 * Plays the part of a game server for the tutorial, with no network. Each action the client sends
 * raises the local process-action service's Sent event, and ProcessActionServiceOnSent hands it by
 * type to a handler. Each handler answers by calling the event service directly, just as a server
 * reply would. The chunk assets are loaded by a main-thread task that the constructor queues, so
 * ChunksData and DefaultChunk stay empty until that task has run. The handlers share state: the
 * last accepted position, the hand slot, the open tile entity and a static entity-id counter.
 * Release unsubscribes and drops the chunk tables.
 */
using System;
using System.Collections.Generic;
using Planet.Controller;
using Planet.Controller.Entity;
using Planet.Controller.Inventory;
using Planet.Controller.Map;
using Planet.Controller.Shared.Spinner;
using Planet.Enums;
using Planet.Enums.Thread;
using Planet.Model.Craft;
using Planet.Model.Entity.TileEntity;
using Planet.Model.Inventory;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Map.Item;
using Planet.Model.Network.Protobuf;
using Planet.Model.Network.Protobuf.Elements;
using Planet.Model.Network.Protobuf.Event;
using Planet.Model.Options;
using Planet.Service.EntityPool;
using Planet.Service.Network;
using Planet.Service.Options;
using Planet.Service.Tools;
using Planet.Tools;
using Planet.Tools.Map;
using protocol;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Service.Tutorial {
	public class TutorialServer : ITutorialServer, IReleasable {
		#region Fields

		/// <summary>
		/// Static, so all instances share it and ids keep rising across tutorial sessions in one
		/// process. It starts at 0. Dropped items and broken-block items each take the current
		/// value and then increment it.
		/// </summary>
		protected static long MapEntityId;

		private readonly IToolsService _toolsService;
		protected readonly IAccount Account;
		protected readonly ICraftRecipesService CraftRecipesService;
		protected readonly IDelayedStartLauncher DelayedStartLauncher;
		protected readonly IFurnaceRecipesService FurnaceRecipesService;
		protected readonly IInventoryPlayer InventorySurvival;
		protected readonly IItemStackFactory ItemStackFactory;
		protected readonly IMap Map;
		protected readonly IOptionsService OptionsService;
		protected readonly IPlayerController PlayerController;
		protected readonly IProcessEventService ProcessEventService;
		protected readonly ISpinnerController SpinnerController;
		protected readonly IThreadController ThreadController;

		/// <summary>
		/// OnOpenBlockEntity sets it and OnCloseBlockEntity clears it. OnMoveInventoryItem reads
		/// its Type straight away, so it relies on a chest or furnace being open.
		/// </summary>
		protected ITileEntity ActiveTileEntity;
		/// <summary>
		/// Keyed by chunk position and filled once by LoadChunkData. LoadChunks sends chunks found
		/// here with is_spawn true and is_rentable false. Every other position gets DefaultChunk.
		/// Dictionary.Add throws on a duplicate key, so the table can be loaded only once.
		/// </summary>
		protected Dictionary<Vector2i, byte[]> ChunksData = new Dictionary<Vector2i, byte[]>();
		/// <summary>
		/// Set only by hand actions that specify a slot, and 0 until then. OnPutBlock takes one
		/// item from this slot whenever a non-empty block is placed.
		/// </summary>
		protected int CurrentInventorySlot;
		protected byte[] DefaultChunk;
		protected IEntityPoolService EntityPoolService;
		/// <summary>
		/// The look radius saved by OnJoinMap before it forces 3. RestoreLookRadius writes it back.
		/// If no join happened it is still 0.
		/// </summary>
		protected int InitialLoadRadius;
		protected ILocalProcessActionService LocalProcessActionService;

		protected IMapController MapController;
		/// <summary>
		/// Last position from a move that landed outside a spawn chunk. A move into a spawn chunk
		/// is rolled back to it. It is null until the first accepted move.
		/// </summary>
		protected pMapPosition PrevPos;

		#endregion

		#region Events

		/// <summary>
		/// Raised by the private parameterless OnRespawn, after the respawn player update has been
		/// sent.
		/// </summary>
		public event Action Respawn;

		#endregion

		#region Properties

		public int TaskToRestart { get; set; }

		#endregion

		/// <summary>
		/// Stores the injected services and subscribes to the local action stream. Chunk assets are
		/// only queued for loading here, so chunk data exists only after that main-thread task
		/// runs.
		/// </summary>
		public TutorialServer(
			IProcessActionService tutorialProcessActionService,
			IProcessEventService processEventService,
			IOptionsService optionsService,
			IMap map,
			IEntityPoolService entityPoolService,
			IInventoryPlayer inventorySurvival,
			IPlayerController playerController,
			IItemStackFactory itemStackFactory,
			ICraftRecipesService craftRecipesService,
			IThreadController threadController,
			IDelayedStartLauncher delayedStartLauncher,
			IFurnaceRecipesService furnaceRecipesService,
			ISpinnerController spinnerController,
			IMapController mapController,
			IAccount account,
			IToolsService toolsService
			) {
			ProcessEventService = processEventService;
			OptionsService = optionsService;
			Map = map;
			InventorySurvival = inventorySurvival;
			PlayerController = playerController;
			ItemStackFactory = itemStackFactory;
			CraftRecipesService = craftRecipesService;
			ThreadController = threadController;
			DelayedStartLauncher = delayedStartLauncher;
			FurnaceRecipesService = furnaceRecipesService;
			SpinnerController = spinnerController;
			MapController = mapController;
			Account = account;
			_toolsService = toolsService;
			EntityPoolService = entityPoolService;

			// A direct cast, so an injected service that does not implement
			// ILocalProcessActionService throws InvalidCastException here.
			LocalProcessActionService = (ILocalProcessActionService) tutorialProcessActionService;
			LocalProcessActionService.Sent += ProcessActionServiceOnSent;

			// Resources.Load must run on Unity's main thread, so loading is queued rather than
			// done inline.
			ThreadController.AddTaskToMainThread(LoadChunkData, true, TaskType.Default);
		}

		/// <summary>
		/// Pending delayed actions are stopped before the event subscription and the fields are
		/// released. The method then drops the Respawn subscribers, the chunk tables and the
		/// controller references. It returns null, so it hands no further releasables back to the
		/// caller.
		/// </summary>
		public virtual IList<IReleasable> Release() {
			DelayedStartLauncher.StopAll();

			LocalProcessActionService.Sent -= ProcessActionServiceOnSent;
			Respawn = null;
			LocalProcessActionService = null;

			EntityPoolService = null;
			MapController = null;
			ChunksData = null;
			DefaultChunk = null;

			// Runs after ChunksData and DefaultChunk are nulled, so their byte arrays no longer
			// hold anything loaded here.
			Resources.UnloadUnusedAssets();

			return null;
		}

		/// <summary>
		/// Restores the radius saved in OnJoinMap. OnLeaveMap calls it too. The map controller's
		/// look radius is not touched here.
		/// </summary>
		public void RestoreLookRadius() {
			OptionsService.SetChunkletLookRadius(InitialLoadRadius);
		}

		/// <summary>
		/// Dispatches every action type by value. A type listed with no handler is ignored and gets
		/// no reply. A type not named in the switch throws, so any new message type must be added
		/// here.
		/// </summary>
		protected virtual void ProcessActionServiceOnSent(ProtoAction protoAction) {
			switch (protoAction.ProtoActionType) {
			case pMessage.Type.CHAT_ACTION:
				OnChat(protoAction);
				break;
			case pMessage.Type.PLAYER_MOVE_ACTION:
				OnPlayerMove(protoAction);
				break;
			case pMessage.Type.PUT_BLOCK_ACTION:
				OnPutBlock(protoAction);
				break;
			case pMessage.Type.SUBSCRIBE_CHUNKS_ACTION:
				OnSubscribeChunks(protoAction);
				break;
			case pMessage.Type.LOGIN_ACTION:
				OnLogin(protoAction);
				break;
			case pMessage.Type.SETUP_PROTOCOL_ACTION:
				OnSetupProtocol(protoAction);
				break;
			case pMessage.Type.JOIN_MAP_ACTION:
				OnJoinMap(protoAction);
				break;
			case pMessage.Type.UNSUBSCRIBE_CHUNKS_ACTION:
				OnUnsubscribeChunks(protoAction);
				break;
			case pMessage.Type.LEAVE_MAP_ACTION:
				OnLeaveMap(protoAction);
				break;
			case pMessage.Type.HAND_ACTION:
				OnHand(protoAction);
				break;
			case pMessage.Type.PING_ACTION:
				OnPing();
				break;
			case pMessage.Type.OPEN_BLOCK_ENTITY_ACTION:
				OnOpenBlockEntity(protoAction);
				break;
			case pMessage.Type.CLOSE_BLOCK_ENTITY_ACTION:
				OnCloseBlockEntity(protoAction);
				break;
			case pMessage.Type.MOVE_INVENTORY_ITEM_ACTION:
				OnMoveInventoryItem(protoAction);
				break;
			case pMessage.Type.PICK_ITEM_ACTION:
				OnPickItem(protoAction);
				break;
			case pMessage.Type.DROP_ITEM_ACTION:
				OnDropItem(protoAction);
				break;
			case pMessage.Type.CRAFT_ITEM_ACTION:
				OnCraftItem(protoAction);
				break;
			case pMessage.Type.RESPAWN_ACTION:
				OnRespawn(protoAction);
				break;
			case pMessage.Type.SUICIDE_ACTION:
				OnSuicide(protoAction);
				break;
			// Accepted and dropped: these actions produce no event in the tutorial.
			case pMessage.Type.HIT_ENTITY_ACTION:
			case pMessage.Type.ACTIVATE_PLAYER_ACTION:
			case pMessage.Type.USE_BLOCK_ACTION:
			case pMessage.Type.BREAK_BLOCK:
			case pMessage.Type.PLAYER_ANIMATION:
			case pMessage.Type.APPLY_ITEM_TO_BLOCK_ACTION:
			case pMessage.Type.CONSUME_HAND_ITEM_ACTION:
			case pMessage.Type.UPDATE_HOTBAR_ACTION:
			case pMessage.Type.SET_SPAWN:
			case pMessage.Type.UPDATE_USER_ACCOUNT_ACTION:
			case pMessage.Type.START_DIGGING:
			case pMessage.Type.STOP_DIGGING:
			case pMessage.Type.REPORT_PLAYER:
			case pMessage.Type.GET_MAP_INFO:
				break;
			// The exception's parameter name is set to the action type's name, which shows which
			// type was unhandled.
			default:
				throw new ArgumentOutOfRangeException(protoAction.ProtoActionType.ToString());
			}
		}

		/// <summary>
		/// Loads 40 fixed chunks plus the default one. The keys cover every position in the 7 by 7
		/// square from -3 to 3 except the central 3 by 3 (x and z in -1..1). Those nine centre
		/// chunks, and anything outside the square, fall back to DefaultChunk. The asset names
		/// write the coordinates with an underscore for a minus sign, so chunk_1_2 is (-1, -2).
		/// Resources.Load returns null for a missing asset, and reading .bytes then throws.
		/// </summary>
		protected virtual void LoadChunkData() {
			DefaultChunk = Resources.Load<TextAsset>("Tutorial/chunk").bytes;
			ChunksData.Add(new Vector2i(0, 2), Resources.Load<TextAsset>("Tutorial/chunk02").bytes);
			ChunksData.Add(new Vector2i(0, 3), Resources.Load<TextAsset>("Tutorial/chunk03").bytes);
			ChunksData.Add(new Vector2i(0, -2), Resources.Load<TextAsset>("Tutorial/chunk0_2").bytes);
			ChunksData.Add(new Vector2i(0, -3), Resources.Load<TextAsset>("Tutorial/chunk0_3").bytes);
			ChunksData.Add(new Vector2i(1, 2), Resources.Load<TextAsset>("Tutorial/chunk12").bytes);
			ChunksData.Add(new Vector2i(1, 3), Resources.Load<TextAsset>("Tutorial/chunk13").bytes);
			ChunksData.Add(new Vector2i(1, -2), Resources.Load<TextAsset>("Tutorial/chunk1_2").bytes);
			ChunksData.Add(new Vector2i(1, -3), Resources.Load<TextAsset>("Tutorial/chunk1_3").bytes);
			ChunksData.Add(new Vector2i(2, 0), Resources.Load<TextAsset>("Tutorial/chunk20").bytes);
			ChunksData.Add(new Vector2i(2, 1), Resources.Load<TextAsset>("Tutorial/chunk21").bytes);
			ChunksData.Add(new Vector2i(2, 2), Resources.Load<TextAsset>("Tutorial/chunk22").bytes);
			ChunksData.Add(new Vector2i(2, 3), Resources.Load<TextAsset>("Tutorial/chunk23").bytes);
			ChunksData.Add(new Vector2i(2, -1), Resources.Load<TextAsset>("Tutorial/chunk2_1").bytes);
			ChunksData.Add(new Vector2i(2, -2), Resources.Load<TextAsset>("Tutorial/chunk2_2").bytes);
			ChunksData.Add(new Vector2i(2, -3), Resources.Load<TextAsset>("Tutorial/chunk2_3").bytes);
			ChunksData.Add(new Vector2i(3, 0), Resources.Load<TextAsset>("Tutorial/chunk30").bytes);
			ChunksData.Add(new Vector2i(3, 1), Resources.Load<TextAsset>("Tutorial/chunk31").bytes);
			ChunksData.Add(new Vector2i(3, 2), Resources.Load<TextAsset>("Tutorial/chunk32").bytes);
			ChunksData.Add(new Vector2i(3, 3), Resources.Load<TextAsset>("Tutorial/chunk33").bytes);
			ChunksData.Add(new Vector2i(3, -1), Resources.Load<TextAsset>("Tutorial/chunk3_1").bytes);
			ChunksData.Add(new Vector2i(3, -2), Resources.Load<TextAsset>("Tutorial/chunk3_2").bytes);
			ChunksData.Add(new Vector2i(3, -3), Resources.Load<TextAsset>("Tutorial/chunk3_3").bytes);

			ChunksData.Add(new Vector2i(-1, 2), Resources.Load<TextAsset>("Tutorial/chunk_12").bytes);
			ChunksData.Add(new Vector2i(-1, 3), Resources.Load<TextAsset>("Tutorial/chunk_13").bytes);
			ChunksData.Add(new Vector2i(-1, -2), Resources.Load<TextAsset>("Tutorial/chunk_1_2").bytes);
			ChunksData.Add(new Vector2i(-1, -3), Resources.Load<TextAsset>("Tutorial/chunk_1_3").bytes);
			ChunksData.Add(new Vector2i(-2, 0), Resources.Load<TextAsset>("Tutorial/chunk_20").bytes);
			ChunksData.Add(new Vector2i(-2, 1), Resources.Load<TextAsset>("Tutorial/chunk_21").bytes);
			ChunksData.Add(new Vector2i(-2, 2), Resources.Load<TextAsset>("Tutorial/chunk_22").bytes);
			ChunksData.Add(new Vector2i(-2, 3), Resources.Load<TextAsset>("Tutorial/chunk_23").bytes);
			ChunksData.Add(new Vector2i(-2, -1), Resources.Load<TextAsset>("Tutorial/chunk_2_1").bytes);
			ChunksData.Add(new Vector2i(-2, -2), Resources.Load<TextAsset>("Tutorial/chunk_2_2").bytes);
			ChunksData.Add(new Vector2i(-2, -3), Resources.Load<TextAsset>("Tutorial/chunk_2_3").bytes);
			ChunksData.Add(new Vector2i(-3, 0), Resources.Load<TextAsset>("Tutorial/chunk_30").bytes);
			ChunksData.Add(new Vector2i(-3, 1), Resources.Load<TextAsset>("Tutorial/chunk_31").bytes);
			ChunksData.Add(new Vector2i(-3, 2), Resources.Load<TextAsset>("Tutorial/chunk_32").bytes);
			ChunksData.Add(new Vector2i(-3, 3), Resources.Load<TextAsset>("Tutorial/chunk_33").bytes);
			ChunksData.Add(new Vector2i(-3, -1), Resources.Load<TextAsset>("Tutorial/chunk_3_1").bytes);
			ChunksData.Add(new Vector2i(-3, -2), Resources.Load<TextAsset>("Tutorial/chunk_3_2").bytes);
			ChunksData.Add(new Vector2i(-3, -3), Resources.Load<TextAsset>("Tutorial/chunk_3_3").bytes);
		}

		/// <summary>
		/// Queues a normal-priority task that first flags every chunk in the square as not ready.
		/// It then schedules each chunk separately: a delayed action queues a high-priority task
		/// that feeds a chunk data event to the event service. With radius 3 that is 7 × 7 = 49
		/// chunks. withDelay picks 20 instead of 1 as the launcher delay for each of them.
		/// </summary>
		protected virtual void LoadChunks(bool withDelay = false) {
			ThreadController.AddTask(() => {
				// The radius is read when the task runs, not when LoadChunks is called. OnJoinMap
				// and OnRespawn set it to 3 before calling.
				var radius = OptionsService.Options.ChunkletLookRadius;

				for (int z = -radius; z <= radius; z++) {
					for (int x = -radius; x <= radius; x++) {
						var chunkPosition = new Vector2i(x, z);
						// This pass covers the whole square before any chunk data is scheduled.
						Map.GetChunk(chunkPosition).IsReady = false;
					}
				}

				for (int x = -radius; x <= radius; x++) {
					for (int z = -radius; z <= radius; z++) {
						// The loop variables of a for statement are single variables shared by
						// every closure. Without these copies each delayed lambda would see the
						// values after the loops end, for example x = radius + 1 = 4.
						// chunkPosition is declared inside the body, so it is already separate per
						// iteration.
						int currX = x;
						int currZ = z;
						var chunk = DefaultChunk;
						var isSpawn = false;
						var chunkPosition = new Vector2i(x, z);
						if (ChunksData.ContainsKey(chunkPosition)) {
							isSpawn = true;
							chunk = ChunksData[chunkPosition];
						}
						var spawn = isSpawn;

						DelayedStartLauncher.PerformAction(() => {
							ThreadController.AddTask(() => {
								// is_rentable is the inverse of spawn. With radius 3, for example,
								// (0, 0) goes out as the default chunk, rentable and not spawn,
								// while (2, 0) goes out as its own asset, spawn and not rentable.
								var protoEvent = new pChunkDataEvent() {
									changes_ttl = 0,
									chunk_position = new pChunkPosition() {
										x = currX,
										z = currZ
									},
									is_spawn = spawn,
									packed_tdls = chunk,
									is_rentable = !spawn
								};
								ProcessEventService.ProcessChunkDataEvent(chunkPosition, protoEvent);
							},
								Priority.High,
								TaskType.ChunkData
							);
						}, withDelay ? 20 : 1);
					}
				}
			},
				Priority.Normal,
				TaskType.ChunkData
			);
		}

		/// <summary>
		/// Echoes the typed message straight back as a chat event. The sender is an otherwise empty
		/// player whose language is the client's locale prefix.
		/// </summary>
		protected virtual void OnChat(ProtoAction protoAction) {
			var chatAction = protoAction.Msg.chat_action;
			ProcessEventService.ProcessProtoChatEvent(new pPlayer() {
				user = new pUser() {
					language = Planet.Tools.Tools.LocalePrefix
				}
			}, chatAction.message);
		}

		/// <summary>
		/// Forgets the open entity and sends no event, so later inventory moves have no entity to
		/// act on until another open.
		/// </summary>
		protected virtual void OnCloseBlockEntity(ProtoAction protoAction) {
			ActiveTileEntity = null;
		}

		/// <summary>
		/// Saves the current radius, forces 3 on both the options and the map controller, and
		/// reports a fresh player at chunk (0, 0), y 51. That player has 20 health, 20 food and an
		/// empty inventory. A room with chunk height 256 follows, and then the chunks, sent without
		/// the longer delay.
		/// </summary>
		protected virtual void OnJoinMap(ProtoAction protoAction) {
			InitialLoadRadius = OptionsService.Options.ChunkletLookRadius;
			OptionsService.SetChunkletLookRadius(3);
			MapController.SetLookRadius(3);

			var spawnPosition = new pMapPosition() {
				chunk_position = new pChunkPosition() {
					x = 0,
					z = 0
				},
				x = 0,
				y = 51,
				z = 0
			};
			ProcessEventService.ProcessJoinMapSucceeded(new pPlayer() {
				hand_slot = 0,
				health = 20,
				food_points = 20,
				inventory = new pInventory() {
				},
				position = spawnPosition,
				max_jump_height = 1,
				user = new pUser() {
				}
			});
			ProcessEventService.ProcessRoomUpdatedEvent(new pRoom() {
				chunk_height = 256,
				is_rentable = false
			}, null);
			LoadChunks();
		}

		protected virtual void OnPing() {
			ProcessEventService.ProcessPingEvent(new pPingEvent());
		}

		/// <summary>
		/// A move whose chunk is a spawn chunk fails and is rolled back to PrevPos; any other move
		/// becomes the new PrevPos. Fall damage is worked out in both cases, whether the move was
		/// accepted or not. The int cast truncates: a fall of 7.8 with a safe height of 3 gives
		/// (int)4.8 = 4, so health 20 drops to 16. A result of 0 or less ends the method with no
		/// event.
		/// </summary>
		protected virtual void OnPlayerMove(ProtoAction protoAction) {
			var playerMoveAction = protoAction.Msg.player_move_action;
			var position2I = new Vector2i(playerMoveAction.player_position.chunk_position.x,
				playerMoveAction.player_position.chunk_position.z);
			if (Map.GetChunk(position2I).IsSpawnChunk) {
				ProcessEventService.ProcessPlayerMoveFailedEvent(
					new PlayerMoveFailedEvent(new pMessage() {
						player_move_failed_event = new pPlayerMoveFailedEvent() {
							error_code = ActionError.CANNOT_MOVE_THERE,
							rollback_position = PrevPos
						},
						type = pMessage.Type.PLAYER_MOVE_FAILED_EVENT
					}));
			} else {
				PrevPos = playerMoveAction.player_position;
			}
			if (playerMoveAction.fall_heightSpecified) {
				int damage = (int) (playerMoveAction.fall_height - _toolsService.SetupProtocolSettings.SafeHeightToFall);
				if (damage <= 0) {
					return;
				}
				PlayerController.Health -= damage;

				// The death flag is computed from health after the subtraction. The following
				// player update carries only the new health.
				ProcessEventService.ProcessEntityDamagedEvent(PlayerController.Id, 0, PlayerController.Health <= 0, pDamageType.FALL);
				ProcessEventService.ProcessMyPlayerUpdatedEvent(new pPlayer {health = PlayerController.Health});
			}
		}

		/// <summary>
		/// Puts the player back at the spawn position with 20 health, an empty inventory and hotbar
		/// slots 0 to 9. Unlike a join, it sets only the options radius to 3, not the map
		/// controller's, and does not save InitialLoadRadius. Subscribers to Respawn are notified
		/// after the player update and before slot 0 is selected. The chunks are then resent with
		/// the longer per-chunk delay.
		/// </summary>
		protected virtual void OnRespawn(ProtoAction protoAction) {
			PlayerController.RestoreCameraPosition();
			OptionsService.SetChunkletLookRadius(3);
			var spawnPosition = new pMapPosition() {
				chunk_position = new pChunkPosition() {
					x = 0,
					z = 0
				},
				x = 0,
				y = 51,
				z = 0,
				pitch = 0,
				yaw = 0
			};
			ProcessEventService.ProcessMyPlayerUpdatedEvent(new pPlayer() {
				hand_slot = 0,
				health = 20,
				in_battle_till_tick = 0,
				inventory = new pInventory(),
				hotbar = {0, 1, 2, 3, 4, 5, 6, 7, 8, 9},
				position = spawnPosition
			});
			OnRespawn();
			PlayerController.SelectInventoryItem(0, false, false);
			LoadChunks(true);
		}

		/// <summary>
		/// Setup, subscribe and unsubscribe actions produce no event here, because LoadChunks
		/// pushes chunks without being asked. They stay virtual so a subclass can add replies.
		/// </summary>
		protected virtual void OnSetupProtocol(ProtoAction protoAction) {
		}

		protected virtual void OnSubscribeChunks(ProtoAction protoAction) {
		}

		/// <summary>
		/// Reports lethal damage to the own player. PlayerController.Health is not changed here.
		/// </summary>
		protected virtual void OnSuicide(ProtoAction protoAction) {
			ProcessEventService.ProcessEntityDamagedEvent(PlayerController.Id, 0, true, pDamageType.SUICIDE);

		}

		protected virtual void OnUnsubscribeChunks(ProtoAction protoAction) {
		}

		/// <summary>
		/// Removes each recipe component through the tutorial inventory controller; the cast throws
		/// if the controller is another type. It then sends the whole main inventory, followed by
		/// the result slot. The result slot is FirstAvailableStackIndex for the result, and its new
		/// size is the existing size plus the result size: 3 in the slot plus a result of 4 sends
		/// 7. Crafting always succeeds, and the hand moves to that slot.
		/// </summary>
		void OnCraftItem(ProtoAction protoAction) {
			var craftItemAction = protoAction.Msg.craft_item_action;
			var recipeById = CraftRecipesService.GetRecipeById(craftItemAction.recipe_id);

			for (var i = 0; i < recipeById.Components.Length; i++) {
				((TutorialInventoryController) PlayerController.InventoryController).RemoveItemStackFromInventory(recipeById.Components[i].Clone(), true);
			}

			// Slot indices 0..n-1 paired in order with their stacks, as the event takes two
			// parallel lists.
			var s1 = new List<int>();
			var s2 = new List<pItemStack>();
			var inventory = PlayerController.InventoryController.Inventory.MainInventory;
			for (var i = 0; i < inventory.Length; i++) {
				s1.Add(i);
				s2.Add(EventServiceFactory.CreatePItemStack(inventory[i]));
			}
			ProcessEventService.ProcessInventoryUpdatedEvent(s1, s2);

			var slot = PlayerController.InventoryController.FirstAvailableStackIndex(recipeById.CraftingResult);
			ProcessEventService.ProcessInventoryUpdatedEvent(new List<int> {slot},
				new List<pItemStack> {
					EventServiceFactory.CreatePItemStack(recipeById.CraftingResult.Item.Id, recipeById.CraftingResult.ItemDamage,
						((InventorySurvival[slot] == null) ? 0 : InventorySurvival[slot].StackSize) + recipeById.CraftingResult.StackSize)
				});

			ProcessEventService.ProcessCraftingSucceededEvent();
			ProcessEventService.ProcessMyPlayerUpdatedEvent(new pPlayer {
				hand_slot = slot
			});

		}

		/// <summary>
		/// Spawns a new item entity half a block above the player, in the player's chunk, holding
		/// the requested count of the slot's item and damage. The slot is then resent with what is
		/// left. Dropping 3 from 10 leaves 7; dropping all 10 leaves 0.
		/// </summary>
		void OnDropItem(ProtoAction protoAction) {
			var dropItemAction = protoAction.Msg.drop_item_action;
			var mapEntityUpdatedEvent = new pMapEntityUpdatedEvent() {
				source_entity_id = Account.PlayerId,
				entity = new pMapEntity() {
					position = new pMapPosition() {
						chunk_position = new pChunkPosition() {
							x = PlayerController.Position3I.ToChunkPosition().X,
							z = PlayerController.Position3I.ToChunkPosition().Z,
						},
						x = (PlayerController.Position + new Vector3(0, 0.5f, 0)).ToLocalPosition().x,
						y = (PlayerController.Position + new Vector3(0, 0.5f, 0)).ToLocalPosition().y,
						z = (PlayerController.Position + new Vector3(0, 0.5f, 0)).ToLocalPosition().z
					},
					item_entity = new pItemEntity() {
						item_stack =
							EventServiceFactory.CreatePItemStack(InventorySurvival[dropItemAction.slot].Item.Id,
								InventorySurvival[dropItemAction.slot].ItemDamage,
								dropItemAction.count)
					},
					entity_id = MapEntityId++
				}
			};
			ProcessEventService.ProcessMapEntityUpdatedEvent(new MapEntityUpdatedEvent(mapEntityUpdatedEvent));

			// The source slot is sent with what remains in it. When nothing remains it is sent as
			// empty, with item id, damage and size all 0.
			var v = InventorySurvival[dropItemAction.slot].StackSize - dropItemAction.count;
			ProcessEventService.ProcessInventoryUpdatedEvent(new List<int> {dropItemAction.slot},
				new List<pItemStack> {EventServiceFactory.CreatePItemStack(v > 0 ? InventorySurvival[dropItemAction.slot].Item.Id : 0, v > 0 ? InventorySurvival[dropItemAction.slot].ItemDamage : 0, v > 0 ? v : 0)});
		}

		/// <summary>
		/// A hand action without a slot leaves CurrentInventorySlot unchanged.
		/// </summary>
		void OnHand(ProtoAction protoAction) {
			var handAction = protoAction.Msg.hand_action;
			if (handAction.item_slotSpecified) {
				CurrentInventorySlot = handAction.item_slot;
			}
		}

		/// <summary>
		/// Restores the pre-tutorial look radius before announcing that the map was left.
		/// </summary>
		void OnLeaveMap(ProtoAction protoAction) {
			RestoreLookRadius();
			ProcessEventService.ProcessMapLeftEvent(true);
		}

		void OnLogin(ProtoAction protoAction) {
		}

		/// <summary>
		/// The branch depends on the open entity's type, and each move sends the source slot's
		/// remainder and the target slot's new size. Into a chest, the target ignores the action's
		/// target_slot: it is the first of 27 slots that is empty or holds the same item id and
		/// damage. If none matches, index stays 0. For example, with slot 0 holding stone and slot
		/// 1 empty, moving dirt targets 1. Into a furnace, target_slot is used. Moving out of
		/// either goes to the player's first available stack index.
		/// </summary>
		void OnMoveInventoryItem(ProtoAction protoAction) {
			var moveInventoryItem = protoAction.Msg.move_inventory_item_action;
			if (ActiveTileEntity.Type == TileEntityType.Chest) {
				var chestTileEntity = (IChestTileEntity) ActiveTileEntity;
				if (!moveInventoryItem.to_player_inventory) {
					var v = (InventorySurvival[moveInventoryItem.source_slot].StackSize - moveInventoryItem.count);

					ProcessEventService.ProcessInventoryUpdatedEvent(new List<int> {moveInventoryItem.source_slot},
						new List<pItemStack> {
							EventServiceFactory.CreatePItemStack(v > 0 ? moveInventoryItem.item_type : 0, v > 0 ? InventorySurvival[moveInventoryItem.source_slot].ItemDamage : 0, v > 0 ? v : 0)
						});

					int index = 0;
					for (int i = 0; i < 27; i++) {
						if (chestTileEntity[i] == null || (chestTileEntity[i].Item.Id == moveInventoryItem.item_type &&  chestTileEntity[i].ItemDamage == InventorySurvival[moveInventoryItem.source_slot].ItemDamage)) {
							index = i;
							break;
						}
					}

					ProcessEventService.ProcessInventoryUpdatedEvent(new List<int> {index},
						new List<pItemStack> {
							EventServiceFactory.CreatePItemStack(moveInventoryItem.item_type, InventorySurvival[moveInventoryItem.source_slot] == null? 0 : InventorySurvival[moveInventoryItem.source_slot].ItemDamage, (chestTileEntity[index] == null? 0 : chestTileEntity[index].StackSize) + moveInventoryItem.count)
						});
				} else {
					var itemStack = chestTileEntity[moveInventoryItem.source_slot];
					var firstIndex = PlayerController.InventoryController.FirstAvailableStackIndex(itemStack);
					byte firstStackSize = InventorySurvival[firstIndex] != null ? InventorySurvival[firstIndex].StackSize : (byte) 0;
					ProcessEventService.ProcessInventoryUpdatedEvent(new List<int> {firstIndex},
						new List<pItemStack> {
							EventServiceFactory.CreatePItemStack(moveInventoryItem.item_type, itemStack.ItemDamage, firstStackSize + moveInventoryItem.count)
						});
					var v = (chestTileEntity[moveInventoryItem.source_slot] != null ? chestTileEntity[moveInventoryItem.source_slot].StackSize - moveInventoryItem.count : 0);
					ProcessEventService.ProcessInventoryUpdatedEvent(new List<int> { moveInventoryItem.source_slot },
						new List<pItemStack> {
							EventServiceFactory.CreatePItemStack(v > 0 ? moveInventoryItem.item_type : 0, v > 0 ? itemStack.ItemDamage : 0, v > 0 ? v : 0)
						});
				}
			}

			// Not an else: after a chest move this test also runs, and it simply fails for a
			// chest.
			if (ActiveTileEntity.Type == TileEntityType.Furnace) {
				var furnaceTileEntity = (IFurnaceTileEntity) ActiveTileEntity;
				if (!moveInventoryItem.to_player_inventory) {
					var v = (InventorySurvival[moveInventoryItem.source_slot] != null ? InventorySurvival[moveInventoryItem.source_slot].StackSize - moveInventoryItem.count : 0);
					ProcessEventService.ProcessInventoryUpdatedEvent(new List<int> {moveInventoryItem.source_slot},
						new List<pItemStack> {
							EventServiceFactory.CreatePItemStack(v > 0 ? moveInventoryItem.item_type : 0, v > 0 ? InventorySurvival[moveInventoryItem.source_slot].ItemDamage : 0, v > 0 ? v : 0)
						});

					ProcessEventService.ProcessInventoryUpdatedEvent(new List<int> {moveInventoryItem.target_slot},
						new List<pItemStack> {
							EventServiceFactory.CreatePItemStack(moveInventoryItem.item_type,
								InventorySurvival[moveInventoryItem.source_slot] == null ? 0 : InventorySurvival[moveInventoryItem.source_slot].ItemDamage,
								((furnaceTileEntity[moveInventoryItem.target_slot] == null) ? 0 : furnaceTileEntity[moveInventoryItem.target_slot].StackSize) + moveInventoryItem.count)
						});
				} else {
					var itemStack = furnaceTileEntity[moveInventoryItem.source_slot];
					var firstIndex = PlayerController.InventoryController.FirstAvailableStackIndex(itemStack);
					byte firstStackSize = InventorySurvival[firstIndex] != null ? InventorySurvival[firstIndex].StackSize : (byte) 0;
					ProcessEventService.ProcessInventoryUpdatedEvent(new List<int> {firstIndex},
						new List<pItemStack> {
							EventServiceFactory.CreatePItemStack(moveInventoryItem.item_type, itemStack.ItemDamage, firstStackSize + moveInventoryItem.count)
						});
					var v = (furnaceTileEntity[moveInventoryItem.source_slot] != null ? furnaceTileEntity[moveInventoryItem.source_slot].StackSize - moveInventoryItem.count : 0);
					ProcessEventService.ProcessInventoryUpdatedEvent(new List<int> { moveInventoryItem.source_slot },
						new List<pItemStack> {
							EventServiceFactory.CreatePItemStack(v > 0 ? moveInventoryItem.item_type : 0, v > 0 ? itemStack.ItemDamage : 0, v > 0 ? v : 0)
						});
				}

				// Runs only when furnace slots 0 and 1 both hold items. Both timers are announced
				// as active from the current tick to tick + 200, and slot 1 loses one item at
				// once. After the delay, slot 0 is smelted: slot 2 gains one result and slot 0
				// loses one. For example, 5 in slot 0 and 2 in slot 2 become 4 and 3. The timers
				// are then sent inactive.
				if (furnaceTileEntity[0] != null && furnaceTileEntity[1] != null) {
					var itemStackList = new List<pItemStack>();
					for (int i = 0; i < 3; i++) {
						itemStackList.Add(EventServiceFactory.CreatePItemStack(furnaceTileEntity[i]));
					}

					var inventory = new pInventory();
					inventory.item_stacks.AddRange(itemStackList);
					ProcessEventService.ProcessBlockEntityUpdatedEvent(new pBlockEntity {
						block_index = ActiveTileEntity.BlockPosition.PackPos(),
						chunk_position = new pChunkPosition {
							x = ActiveTileEntity.ChunkPosition.X,
							z = ActiveTileEntity.ChunkPosition.Z
						},
						type = pBlockEntityType.FURNACE,
						furnace = new pFurnace() {
							fuel_burning_timer = new pTimer() {
								is_active = true,
								start_time = _toolsService.TimeController.Ticks,
								end_time = _toolsService.TimeController.Ticks + 200
							},
							item_burning_timer = new pTimer() {
								is_active = true,
								start_time = _toolsService.TimeController.Ticks,
								end_time = _toolsService.TimeController.Ticks + 200
							}
						},
						inventory = inventory
					});

					var itemStack = furnaceTileEntity[1];
					var v = (furnaceTileEntity[1] != null ? furnaceTileEntity[1].StackSize - 1 : 0);
					ProcessEventService.ProcessInventoryUpdatedEvent(new List<int> {1},
						new List<pItemStack> {
							EventServiceFactory.CreatePItemStack(v > 0 ? itemStack.Item.Id : 0, v > 0? itemStack.ItemDamage : 0, v > 0 ? v : 0)
						});

					// Captured so the delayed callback reports this furnace even if
					// ActiveTileEntity has been changed or cleared before it runs. The slot
					// contents are read when the callback runs, not now.
					var furnaceEntity = ActiveTileEntity;
					DelayedStartLauncher.PerformAction(() => {
						var result = FurnaceRecipesService.GetSmeltingResult(furnaceTileEntity[0]);
						ProcessEventService.ProcessInventoryUpdatedEvent(new List<int> {2},
							new List<pItemStack> {
								EventServiceFactory.CreatePItemStack(result.Item.Id, result.ItemDamage, (furnaceTileEntity[2]) == null ? 1 : (furnaceTileEntity[2].StackSize + 1))
							});
						var v2 = (furnaceTileEntity[0].StackSize - 1);
						ProcessEventService.ProcessInventoryUpdatedEvent(new List<int> {0},
							new List<pItemStack> {
							EventServiceFactory.CreatePItemStack(v2 > 0 ? furnaceTileEntity[0].Item.Id : 0, v2 > 0 ? furnaceTileEntity[0].ItemDamage : 0, v2 > 0 ? v2 : 0)
						});

						var itemStackList2 = new List<pItemStack>();
						for (int i = 0; i < 3; i++) {
							itemStackList2.Add(EventServiceFactory.CreatePItemStack(furnaceTileEntity[i]));
						}
				
						var inventory2 = new pInventory();
						inventory2.item_stacks.AddRange(itemStackList2);
						ProcessEventService.ProcessBlockEntityUpdatedEvent(new pBlockEntity {
							block_index = furnaceEntity.BlockPosition.PackPos(),
							chunk_position = new pChunkPosition {
								x = furnaceEntity.ChunkPosition.X,
								z = furnaceEntity.ChunkPosition.Z
							},
							type = pBlockEntityType.FURNACE,
							furnace = new pFurnace() {
								fuel_burning_timer = new pTimer() {
									is_active = false,
								},
								item_burning_timer = new pTimer() {
									is_active = false,
								}
							},
							inventory = inventory2
						});
					}, 10 * 1000, true);
				}
			}
		}

		/// <summary>
		/// Ignored if the chunk is not loaded. Block id 54 gets 27 empty stacks and a new chest
		/// entity; ids 61 and 62 get 3 empty stacks and a new furnace entity. The event type is
		/// CHEST for 54 and FURNACE otherwise. Each open builds a fresh empty entity, so contents
		/// from an earlier open are not kept here. The opened event is sent before the entity is
		/// updated and made active.
		/// </summary>
		void OnOpenBlockEntity(ProtoAction protoAction) {
			var openBlockEnttityAction = protoAction.Msg.open_block_entity_action;
			Vector2i chunkPos = new Vector2i(openBlockEnttityAction.chunk_position.x, openBlockEnttityAction.chunk_position.z);
			if (!Map.IsChunkPresent(chunkPos)) {
				return;
			}
			Vector3i blockPos = chunkPos.ToWorldPosition(TDLBlockParser.ExtractPosition(openBlockEnttityAction.block_index));
			BlockData blockData = Map.GetBlockData(blockPos);
			var list = new List<pItemStack>();
			ITileEntity tileEntity = null;
			if (blockData.Id == 54) {
				for (int i = 0; i < 27; i++) {
					list.Add(new pItemStack());
				}

				tileEntity = new ChestTileEntity(ItemStackFactory);
			}

			if (blockData.Id == 61 || blockData.Id == 62) {
				for (int i = 0; i < 3; i++) {
					list.Add(new pItemStack());
				}

				tileEntity = new FurnaceTileEntity(ItemStackFactory);
			}
			
			var inventory = new pInventory();
			inventory.item_stacks.AddRange(list);
			var tileEntityUpdatedEvent =
				new pBlockEntity {
					block_index = openBlockEnttityAction.block_index,
					type = blockData.Id == 54 ? pBlockEntityType.CHEST : pBlockEntityType.FURNACE,
					chunk_position = openBlockEnttityAction.chunk_position,
					inventory = inventory
				};
			ProcessEventService.ProcessBlockEntityOpenedEvent(tileEntityUpdatedEvent);
			tileEntity.Update(tileEntityUpdatedEvent);
			ActiveTileEntity = tileEntity;
		}

		/// <summary>
		/// Only an entity id found in the pool changes the inventory: its whole stack is added to
		/// the first available slot. For example, 2 already there plus 5 picked up sends 7. The
		/// picked-up event is sent in every case, even for an unknown id. The damage is narrowed to
		/// byte for the slot search.
		/// </summary>
		void OnPickItem(ProtoAction protoAction) {
			var pickItemAction = protoAction.Msg.pick_item_action;
			if (EntityPoolService.DroppableItems.ContainsKey(pickItemAction.entity_id)) {
				var droppableItemStackWrapper = EntityPoolService.DroppableItems[pickItemAction.entity_id].DroppableItem.ItemStack;
				var itemStack = ItemStackFactory.CreateItemStack(droppableItemStackWrapper.Item.Id, droppableItemStackWrapper.StackSize,
					(byte) droppableItemStackWrapper.ItemDamage);

				var firstIndex = PlayerController.InventoryController.FirstAvailableStackIndex(itemStack);

				ProcessEventService.ProcessInventoryUpdatedEvent(new List<int> {firstIndex},
					new List<pItemStack> {
						EventServiceFactory.CreatePItemStack(droppableItemStackWrapper.Item.Id, droppableItemStackWrapper.ItemDamage, (InventorySurvival[firstIndex] == null ? 0 : InventorySurvival[firstIndex].StackSize) + droppableItemStackWrapper.StackSize)
					});
			}
			ProcessEventService.ProcessItemPickedUpEvent(pickItemAction.entity_id, Account.PlayerId);
		}

		/// <summary>
		/// A block type of 0 is handled as taking a block away. The block currently at the position
		/// is turned into a one-item entity at the block's centre, and its chunklet is marked dirty
		/// after a delay. Any other type is a placement that costs one item from the hand slot: 5
		/// becomes 4 and 1 becomes empty. The slot's item id is sent as the placed block type.
		/// </summary>
		void OnPutBlock(ProtoAction protoAction) {
			var putBlockAction = protoAction.Msg.put_block_action;
			var blockTDL = putBlockAction.block_tdl;
			byte blockType = TDLBlockParser.ExtractType(blockTDL);
			if (blockType == 0) {
				var chunkPosition = new Vector2i(putBlockAction.chunk_position.x, putBlockAction.chunk_position.z);
				if (!Map.IsChunkPresent(chunkPosition)) {
					return;
				}
				var blockPos = chunkPosition.ToWorldPosition(TDLBlockParser.ExtractPosition(putBlockAction.block_index));
				// Scheduled rather than done now, with 200 and true as the launcher arguments. The
				// block data read just below is taken at action time.
				DelayedStartLauncher.PerformAction(() => {
					Map.GetChunkletData(blockPos.ToChunkletPosition()).SetPriorityDirty();
				}, 200, true);
				var blockData = Map.GetBlockData(blockPos);
				byte id = blockData.Id;
				var mapEntityUpdatedEvent = new pMapEntityUpdatedEvent {
					entity = new pMapEntity {
						position = new pMapPosition() {
							chunk_position = new pChunkPosition() {
								x = blockPos.ToChunkPosition().X,
								z = blockPos.ToChunkPosition().Z,
							},
							x = ((Vector3) blockPos + new Vector3(0.5f, 0.5f, 0.5f)).ToLocalPosition().x,
							y = ((Vector3) blockPos + new Vector3(0.5f, 0.5f, 0.5f)).ToLocalPosition().y,
							z = ((Vector3) blockPos + new Vector3(0.5f, 0.5f, 0.5f)).ToLocalPosition().z
						},
						item_entity = new pItemEntity() {
							item_stack = EventServiceFactory.CreatePItemStack(id, 0, 1)
						},
						type = pMapEntityType.ITEM_ENTITY,
						entity_id = MapEntityId++
					}
				};
				ProcessEventService.ProcessMapEntityUpdatedEvent(new MapEntityUpdatedEvent(mapEntityUpdatedEvent));
			} else {
				var v = (InventorySurvival[CurrentInventorySlot] != null ? InventorySurvival[CurrentInventorySlot].StackSize - 1 : 0);
				ProcessEventService.ProcessInventoryUpdatedEvent(new List<int> { CurrentInventorySlot},
					new List<pItemStack> {
						EventServiceFactory.CreatePItemStack(v > 0? blockType : 0, 0, v > 0 ? v : 0)
					});
			}
		}

		/// <summary>
		/// Private helper that raises Respawn. The null check matters because there may be no
		/// subscribers, and Release sets the event to null.
		/// </summary>
		private void OnRespawn() {
			if (Respawn != null) {
				Respawn();
			}
		}
	}
}
