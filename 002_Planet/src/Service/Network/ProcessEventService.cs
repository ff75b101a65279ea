/*
 * Turns decoded server messages into C# events for the rest of the client: each Process method
 * receives already-parsed protocol data, adjusts it and raises the matching event. Positions are
 * rewritten in place before dispatch. Chunk coordinates go through the offset service reached via
 * the injected tools service, and pitch and yaw are multiplied by a fixed factor, so subscribers
 * see converted values. Most failure paths go through ProcessActionFailedEvent first. It logs,
 * raises the generic ActionFailed and may send a problem report, and it returns true for three
 * errors, which then suppress the caller's specific failure event. ProcessRoomUpdatedEvent is the
 * only place that calls Initialize on that offset service, passing the player's chunk position.
 */
using System;
using System.Collections.Generic;
using protocol;
using Planet.Service.Tools;
using Planet.Enums;
using Planet.Tools;
using Planet.Tools.Map;
using Planet.Model.Common;
using Planet.Model.Network.Protobuf.Event;
using Planet.Model.Map.Block;

namespace Planet.Service.Network
{
    /// <summary>
    /// Its only state is the tools service, the single notification handler and the backing
    /// delegates of the field-like events. Each Process method acts synchronously on the caller's
    /// thread and returns once all handlers have run.
    /// </summary>
    public sealed class ProcessEventService : IProcessEventService
    {
        /// <summary>
        /// Supplies CoordinatesOffsetService for every chunk-position conversion in this class. It
        /// is never null-checked, so the constructor must receive a non-null instance or the first
        /// conversion throws.
        /// </summary>
        private readonly IToolsService _toolsService;
        /// <summary>
        /// Backing delegate for NotificationMessage. Its add accessor clears it before adding, so
        /// it holds only the delegate most recently added.
        /// </summary>
        private Action<string> _notificationMessage;

        /// <summary>
        /// Only stores the dependency. Events start empty, so Process calls made before anyone
        /// subscribes do nothing except the conversions that run regardless of subscribers.
        /// </summary>
        public ProcessEventService(IToolsService toolsService)
        {
            _toolsService = toolsService;
        }

        #region Events from Server

        /// <summary>
        /// Action failed event
        /// </summary>
        public event Action<ActionError, pMessage.Type> ActionFailed;

        /// <summary>
        /// Action succeeded event
        /// </summary>
        public event Action<pMessage.Type> ActionSucceeded;

        /// <summary>
        /// Calls when player opens Block Entity. View BlockEntity:Type for all Block Entity.
        /// </summary>
        public event Action<pBlockEntity> BlockEntityOpened;

        /// <summary>
        /// Calls when player open block entity and when open block is updated
        /// </summary>
        public event Action<pBlockEntity> BlockEntityUpdated;

        /// <summary>
        /// Raised by ProcessBonusGrantedEvent with the payload exactly as received; nothing in it
        /// is offset or scaled.
        /// </summary>
        public event Action<pBonusGrantedEvent> BonusGrantedEvent;

        /// <summary>
        /// Called when bulk block updates of a chunk start or stop.
        /// </summary>
        public event Action<pChunkPosition, bool> BulkBlockUpdates;

        /// <summary>
        /// Event notifying about incorrect chat message(not relay to Nearby chat)
        /// </summary>
        public event Action<ActionError> ChatFailedEventReceived;

        /// <summary>
        /// Called every time when someone is chatting nearby the player
        /// </summary>
        public event Action<pPlayer, string> ChatMessageReceived;

        /// <summary>
        /// Called every time when the player moves to another chunk.
        /// </summary>
        public event Action<Vector2i, pChunkDataEvent> ChunkDataEvent;

        /// <summary>
        /// Event notifying about failed crafting
        /// </summary>
        public event Action<ActionError> CraftingFailed;

        /// <summary>
        /// Event notifying about successful crafting
        /// </summary>
        public event Action CraftingSucceeded;

        /// <summary>
        /// Called as soon as an enemy plays a sound animation.
        /// </summary>
        public event Action<long, ActionType> EnemyActioned;

        /// <summary>
        /// Event notifying about enemy position updates.
        /// </summary>
        public event Action<PlayerMoveEvent> EnemyMoved;

        /// <summary>
        /// Called as soon as an enemy logs out.
        /// </summary>
        public event Action<long> EnemyRemoved;

        /// <summary>
        /// Called as soon as a new enemy appears.
        /// </summary>
        public event Action<pPlayer> EnemyUpdated;

        /// <summary>
        /// Called when entity (enemy/player/custom entity) gets damaged
        /// </summary>
        public event Action<long, long, bool, pDamageType> EntityDamaged;

        /// <summary>
        /// Raised by ProcessExplosionEvent after the explosion position's chunk coordinates are
        /// offset. That conversion happens only when a subscriber exists.
        /// </summary>
        public event Action<pExplosionEvent> Explosion;

        /// <summary>
        /// Event notifying about succeeded finding user
        /// </summary>
        public event Action<List<pUser>> FindUserSucceeded;

        /// <summary>
        /// Event notifying about changes in the fixed part of day
        /// </summary>
        public event Action<pPartOfDay?> FixedPartOfDateUpdated;

        /// <summary>
        /// Event notifying about new received room list
        /// </summary>
        public event Action<List<pRoom>> FoundRooms;

        /// <summary>
        /// Called when a new chat message is received
        /// </summary>
        public event Action<long, string, bool> FriendChat;

        /// <summary>
        /// Called when the friend list has been received
        /// </summary>
        public event Action<List<pFriend>> FriendList;

        /// <summary>
        /// Called when a friend of you cancelled a friendship with you
        /// </summary>
        public event Action<pUser> FriendshipCancelled;

        /// <summary>
        /// Called when the reply into account of your sent request about friendship was accepted/discarded by the addressee
        /// </summary>
        public event Action<pUser, bool, FriendPermissions> FriendshipReply;

        /// <summary>
        /// Called when a request about friendship was came to your account
        /// </summary>
        public event Action<pUser, FriendPermissions> FriendshipRequest;

        /// <summary>
        /// Called when a friend has updated the status of the friendship
        /// </summary>
        public event Action<pFriend, bool> FriendUpdated;

        /// <summary>
        /// Event notifying about failed inapp purchase
        /// </summary>
        public event Action<ActionError, string, bool> InAppPurchaseFailed;

        /// <summary>
        /// Event notifying about succeeded inapp purchase
        /// </summary>
        public event Action<string, List<int>> InAppPurchaseSucceeded;

        /// <summary>
        /// Called when your client is ready to sync its inventory.
        /// </summary>
        public event Action<List<int>, List<pItemStack>, bool> InventoryUpdated;

        /// <summary>
        /// Event notifying that player has picked up item
        /// </summary>
        public event Action<long, long> ItemPickedUp;

        /// <summary>
        /// Event notifying that player cannot pick up item
        /// </summary>
        public event Action<ActionError, long> ItemPickUpFailed;

        /// <summary>
        /// Raised by ProcessJoinMapFailed only when ProcessActionFailedEvent returns false, that
        /// is, when the error is not SessionSecretIsEmpty, NoShopItemsLeft or AccountBanned.
        /// </summary>
        public event Action<ActionError> JoinMapFailed;

        /// <summary>
        /// Called when your client join new map and server send you info by player account
        /// </summary>
        public event Action<pPlayer> JoinMapSucceeded;

        /// <summary>
        /// Raised by ProcessLeaveMapFailed under the same rule as JoinMapFailed, but that path also
        /// asks for a problem report.
        /// </summary>
        public event Action<ActionError> LeaveMapFailed;

        /// <summary>
        /// Raised by ProcessLoginFailed only when ProcessActionFailedEvent does not claim the
        /// error; the login path requests no report.
        /// </summary>
        public event Action<ActionError> LoginFailed;

        /// <summary>
        /// The long argument is the session_secret field of the login event, passed on unchanged
        /// together with the user account.
        /// </summary>
        public event Action<pUserAccount, long> LoginSucceeded;

        /// <summary>
        /// Has no arguments; ProcessLogoutSucceeded raises it with no other work.
        /// </summary>
        public event Action LogoutSucceeded;

        /// <summary>
        /// Called, when entity is removed
        /// </summary>
        public event Action<long> MapEntityRemoved;

        /// <summary>
        /// Called, when entity is updated
        /// </summary>
        public event Action<MapEntityUpdatedEvent> MapEntityUpdated;

        /// <summary>
        /// Called when your client left the map.
        /// </summary>
        public event Action<bool> MapLeft;

        /// <summary>
        /// Called when a new map regions arrives from the server.
        /// </summary>
        public event Action<List<pMapRegion>> MapRegionsReceived;

        /// <summary>
        /// Called when your client rejoin to the map and server send you info by player account.
        /// </summary>
        public event Action<pPlayer, List<Vector2i>> MapRejoined;

        /// <summary>
        /// Event notifying about modified block
        /// </summary>
        public event Action<BlockInfo, long> ModifiedBlock;

        /// <summary>
        /// Event notifying about move of inventory item has failed
        /// </summary>
        public event Action<ActionError> MoveInventoryItemFailed;

        /// <summary>
        /// Called when info about your own player's account is updated.
        /// </summary>
        public event Action<pPlayer> MyPlayerUpdated;

        /// <summary>
        /// Event notifying that the nickname has been corrected
        /// </summary>
        public event Action<string, string> NicknameCorrected;

        /// <summary>
        /// Calls when got notification message
        /// </summary>
        public event Action<string> NotificationMessage
        {
            // Replaces rather than appends: clearing first means only the most recently added
            // handler is invoked. Example: subscribe A, then B, and a later message reaches only
            // B.
            add
            {
                _notificationMessage = null;
                _notificationMessage += value;
            }
            remove
            {
                // Removing a handler that a later add has already displaced leaves the current one
                // untouched, since removing a delegate that isn't in the list changes nothing.
                _notificationMessage -= value;
            }
        }

        /// <summary>
        /// Raised by ProcessOpenBlockEntityFailedEvent only for errors that
        /// ProcessActionFailedEvent does not claim.
        /// </summary>
        public event Action<ActionError> OpenBlockEntityFailed;

        /// <summary>
        /// Receives the ping payload unchanged from ProcessPingEvent.
        /// </summary>
        public event Action<pPingEvent> PingReceived;

        /// <summary>
        /// Called when a new player comes to the map or when another player changes its location.
        /// </summary>
        public event Action<List<pPlayer>> PlayerListEvent;

        /// <summary>
        /// Called, when the server does not allow players' movement along the coordinates
        /// </summary>
        public event Action<pMapPosition> PlayerMoveFailedReceived;

        /// <summary>
        /// Called when the player's position changed.
        /// </summary>
        public event Action<pMapPosition> PositionChangedEventReceived;

        /// <summary>
        /// Event notifying about private chest's inventory was updated
        /// </summary>
        public event Action<int, pItemStack> PrivateChestUpdated;

        /// <summary>
        /// Event notifying about products list was updated
        /// </summary>
        public event Action<List<pInapp>> ProductsUpdated;

        /// <summary>
        /// Event notifying about failed purchase
        /// </summary>
        public event Action<ActionError, int, long, int> PurchaseFailed;

        /// <summary>
        /// Event notifying about succeeded purchase
        /// </summary>
        public event Action<int, long> PurchaseSucceeded;

        /// <summary>
        /// Event notifying about network error of Put Block
        /// </summary>
        public event Action<ActionError> PutBlockFailedEvent;

        /// <summary>
        /// Raised by ProcessRegisterFailed with the error code, unless ProcessActionFailedEvent
        /// returns true for it.
        /// </summary>
        public event Action<ActionError> RegisterFailed;

        /// <summary>
        /// Carries the credentials passed to ProcessRegisterSucceeded, unchanged.
        /// </summary>
        public event Action<pLoginCredentials> RegisterSucceeded;

        /// <summary>
        /// Carries the logout reason from ProcessRemoteLogoutEvent unchanged; nothing else happens
        /// on this path.
        /// </summary>
        public event Action<pRemoteLogoutReason> RemoteLogout;

        /// <summary>
        /// Called when your rent chunks failed.
        /// </summary>
        public event Action<ActionError> RentChunksFailed;

        /// <summary>
        /// Called when your rent chunks succeed.
        /// </summary>
        public event Action RentChunksSucceeded;

        /// <summary>
        /// Called when a your rent chunks has been changed
        /// </summary>
        public event Action<List<pRentedChunk>> RentedChunksUpdated;

        /// <summary>
        /// Raised even for SessionSecretIsEmpty, which ProcessRestoreSessionFailedEvent keeps out
        /// of the generic failure handling.
        /// </summary>
        public event Action<ActionError> RestoreSessionFailed;

        /// <summary>
        /// Event notifying about restore user session has succeeded
        /// </summary>
        public event Action<pUserAccount, bool, long> RestoreSessionSucceeded;

        /// <summary>
        /// Event notifying about success from reward activity.
        /// </summary>
        public event Action<long> RewardActivitySucceeded;

        /// <summary>
        /// Event called when you have created room
        /// </summary>
        public event Action<pRoom> RoomCreated;

        /// <summary>
        /// Event called when you get rooms list
        /// </summary>
        public event Action<pRoomListType, List<pRoom>> RoomList;

        /// <summary>
        /// Event called when you have updated room
        /// </summary>
        public event Action<pRoom> RoomUpdated;

        /// <summary>
        /// Called when your set chunk title failed.
        /// </summary>
        public event Action<ActionError> SetChunkTitleFailed;

        /// <summary>
        /// Called when your set chunk title succeed.
        /// </summary>
        public event Action SetChunkTitleSucceeded;

        /// <summary>
        /// Called when something went wrong during processing setup protocol events
        /// </summary>
        public event Action<ActionError, string> SetupProtocolFailed;

        /// <summary>
        /// Called when setup protocol has finished
        /// </summary>
        public event Action<pProtocolSettings> SetupProtocolSucceeded;

        /// <summary>
        /// Called for client to open shop.
        /// </summary>
        public event Action<pShopDataEvent> ShopDataEvent;

        /// <summary>
        /// The payload's chunk position is offset before any subscriber check, so the passed object
        /// changes even with no listener.
        /// </summary>
        public event Action<pSplashEvent> Splash;

        /// <summary>
        /// Called when subscribing to chunks failed.
        /// </summary>
        public event Action<ActionError, List<Vector2i>> SubscribeChunksFailed;

        /// <summary>
        /// Event called when a task has been updated.
        /// </summary>
        public event Action<pTask> TaskUpdatedEvent;

        /// <summary>
        /// Raised by ProcessTeleportFailedEvent only when ProcessActionFailedEvent returns false.
        /// </summary>
        public event Action<ActionError> TeleportFailed;

        /// <summary>
        /// Called when your client teleport to another player and server send you info by player account
        /// </summary>
        public event Action<pMapPosition> TeleportSucceeded;

        /// <summary>
        /// Raised by ProcessUseBlockFailedEvent only when ProcessActionFailedEvent returns false.
        /// Note that TooManyCars on USE_BLOCK_ACTION only affects reports, not this event.
        /// </summary>
        public event Action<ActionError> UseBlockFailed;

        /// <summary>
        /// Event called when your account info has been updated.
        /// </summary>
        public event Action<pUserAccount> UserAccountUpdated;

        /// <summary>
        /// Event called when weather was updated
        /// </summary>
        public event Action<pWeatherState> WeatherUpdated;
        #endregion

        #region Implementation of IProcessEventService

        /// <summary>
        /// Shared first step of most failure handlers. It logs the error, raises ActionFailed and
        /// optionally sends a problem report, and it returns true for errors that should stop the
        /// caller from raising its specific failure event. Example: CRAFT_ITEM_ACTION with
        /// NotEnoughItems and sendProblemReport true is logged and raised, the report is skipped by
        /// SkipActionProblemReport, the switch does not match, and the false result lets
        /// CraftingFailed fire.
        /// </summary>
        public bool ProcessActionFailedEvent(pMessage.Type actionType, ActionError error, bool sendProblemReport = false)
        {
            SLogger.LogError($"ActionFailedEvent: [error: {error}, actionType: {actionType}]");

            // ActionFailed fires for every error before any filtering, including the errors that
            // make this method return true.
            ActionFailed?.Invoke(error, actionType);

            // With sendProblemReport false, only the three errors in the switch below lead to a
            // report.
            if (sendProblemReport)
            {
                // Filters out expected action/error pairs before a report is sent.
                // AttackIsNotAllowed is filtered for any action.
                if (!SkipActionProblemReport(actionType, error))
                    ProblemReportSender.SendReportAProblem($"{actionType}: [error: {error}]");
            }

            // These three errors are always reported and always claimed. The inner check avoids a
            // second report when the block above already sent one. Because SkipActionProblemReport
            // matches none of them, exactly one report goes out for these errors whatever
            // sendProblemReport is.
            switch (error)
            {
                case ActionError.SessionSecretIsEmpty:
                case ActionError.NoShopItemsLeft:
                case ActionError.AccountBanned:
                    if (!sendProblemReport)
                        ProblemReportSender.SendReportAProblem($"{actionType}: [error: {error}]");

                    // True tells callers to return early, so their specific failure event is not
                    // raised. ProcessPurchaseFailedEvent and ProcessRestoreSessionFailedEvent step
                    // around this for NoShopItemsLeft and SessionSecretIsEmpty respectively.
                    return true;
            }

            // False for every other error, leaving the caller free to raise its own event.
            return false;
        }

        /// <summary>
        /// Only forwards through OnActionSucceeded; no coordinates are involved.
        /// </summary>
        public void ProcessActionSucceededEvent(pMessage.Type actionType)
        {
            OnActionSucceeded(actionType);
        }

        /// <summary>
        /// The entity's chunk position is converted only when someone listens; with no subscriber
        /// the passed object is left untouched.
        /// </summary>
        public void ProcessBlockEntityOpenedEvent(pBlockEntity blockEntity)
        {
            if (BlockEntityOpened != null)
            {
                // Writes the converted position back into the proto object, so the caller's
                // instance carries the offset coordinates afterwards.
                blockEntity.chunk_position = _toolsService.CoordinatesOffsetService.ApplyOffset(blockEntity.chunk_position);
                BlockEntityOpened(blockEntity);
            }
        }

        /// <summary>
        /// Same in-place chunk conversion as ProcessBlockEntityOpenedEvent, guarded by the same
        /// subscriber check, but raises BlockEntityUpdated.
        /// </summary>
        public void ProcessBlockEntityUpdatedEvent(pBlockEntity blockEntity)
        {
            if (BlockEntityUpdated != null)
            {
                blockEntity.chunk_position = _toolsService.CoordinatesOffsetService.ApplyOffset(blockEntity.chunk_position);
                BlockEntityUpdated(blockEntity);
            }
        }

        /// <summary>
        /// Raises the event with the payload unchanged. It checks the event field directly instead
        /// of copying it to a local first.
        /// </summary>
        public void ProcessBonusGrantedEvent(pBonusGrantedEvent bonusGrantedEvent)
        {
            if (BonusGrantedEvent != null)
            {
                BonusGrantedEvent.Invoke(bonusGrantedEvent);
            }
        }

        /// <summary>
        /// Copying the delegate to a local means an unsubscribe between the null check and the call
        /// cannot leave a null to invoke.
        /// </summary>
        public void ProcessBulkBlockUpdatesEvent(pChunkPosition chunkPosition, bool isStopped)
        {
            var handler = BulkBlockUpdates;

            if (handler != null)
            {
                // Only the chunk coordinates are converted; isStopped passes through as given.
                handler(_toolsService.CoordinatesOffsetService.ApplyOffset(chunkPosition), isStopped);
            }
        }

        /// <summary>
        /// The open block entities are converted unconditionally, before the subscriber check, so
        /// the proto event is modified even when no one listens. The chunk position itself is
        /// converted only for a subscriber, through the x/z overload that returns a Vector2i.
        /// </summary>
        public void ProcessChunkDataEvent(Vector2i chunkPosition, pChunkDataEvent protoEvent)
        {
            // An empty open_block_entities list skips the loop. Each entry's chunk_position is
            // replaced in place with its offset value.
            for (var i = 0; i < protoEvent.open_block_entities.Count; i++)
            {
                protoEvent.open_block_entities[i].chunk_position = _toolsService.CoordinatesOffsetService.ApplyOffset(protoEvent.open_block_entities[i].chunk_position);
            }

            var handler = ChunkDataEvent;

            if (handler != null)
            {
                var convertedChunkPosition = _toolsService.CoordinatesOffsetService.ApplyOffset(chunkPosition.X, chunkPosition.Z);
                handler(convertedChunkPosition, protoEvent);
            }
        }

        /// <summary>
        /// Asks for a problem report. SkipActionProblemReport drops that report for NotEnoughItems
        /// and NotEnoughIngredients on CRAFT_ITEM_ACTION, but CraftingFailed still fires for them
        /// because they return false.
        /// </summary>
        public void ProcessCraftingFailedEvent(CraftingFailedEvent protoEvent)
        {
            if (ProcessActionFailedEvent(protoEvent.Message.type, protoEvent.Message.crafting_failed_event.error_code, true))
                return;
            if (CraftingFailed != null)
            {
                CraftingFailed(protoEvent.Message.crafting_failed_event.error_code);
            }
        }

        /// <summary>
        /// No payload; raises CraftingSucceeded only if someone is subscribed.
        /// </summary>
        public void ProcessCraftingSucceededEvent()
        {
            if (CraftingSucceeded != null)
            {
                CraftingSucceeded.Invoke();
            }
        }

        /// <summary>
        /// The position is converted even with no subscriber, but only when one is present; a
        /// player without a position is forwarded as is.
        /// </summary>
        public void ProcessEnemyUpdatedEvent(pPlayer player)
        {
            if (player.position != null)
            {
                player.position = ConvertRotationAndApplyOffset(player.position);
            }

            if (EnemyUpdated != null)
            {
                EnemyUpdated(player);
            }
        }

        public void ProcessEntityDamagedEvent(long entityId, long attackerId, bool isFatal, pDamageType damageType)
        {
            if (EntityDamaged != null)
            {
                EntityDamaged(entityId, attackerId, isFatal, damageType);
            }
        }

        /// <summary>
        /// Converts only when there is a subscriber, unlike ProcessSplashEvent, which converts
        /// first.
        /// </summary>
        public void ProcessExplosionEvent(pExplosionEvent protoEvent)
        {
            var handler = Explosion;

            if (handler != null)
            {
                protoEvent.position.chunk_position = _toolsService.CoordinatesOffsetService.ApplyOffset(protoEvent.position.chunk_position);
                handler(protoEvent);
            }
        }

        /// <summary>
        /// Forwards the found users through OnFindUserSucceeded without looking at them.
        /// </summary>
        public void ProcessFindUserSucceededEvent(List<pUser> result)
        {
            OnFindUserSucceeded(result);
        }

        /// <summary>
        /// A null fixedPartOfDay is forwarded as null; the value is not interpreted here.
        /// </summary>
        public void ProcessFixedPartOfDay(pPartOfDay? fixedPartOfDay)
        {
            var handler = FixedPartOfDateUpdated;

            if (handler != null)
            {
                handler(fixedPartOfDay);
            }
        }

        /// <summary>
        /// Forwards the room list unchanged, using the same local-copy pattern as the other handler
        /// snapshots.
        /// </summary>
        public void ProcessFoundRoomsEvent(List<pRoom> rooms)
        {
            var handler = FoundRooms;

            if (handler != null)
            {
                handler(rooms);
            }
        }

        /// <summary>
        /// Passes sender id, text and the invite flag straight through OnFriendChat.
        /// </summary>
        public void ProcessFriendChatEvent(long sourceUserId, string message, bool inviteToPlay)
        {
            OnFriendChat(sourceUserId, message, inviteToPlay);
        }

        public void ProcessFriendListEvent(List<pFriend> list)
        {
            OnFriendList(list);
        }

        public void ProcessFriendshipCancelledEvent(pUser source)
        {
            OnFriendshipCancelled(source);
        }

        /// <summary>
        /// Casting an int to FriendPermissions does not validate it, so bits outside the enum's
        /// named values reach subscribers unchanged.
        /// </summary>
        public void ProcessFriendshipReplyEvent(pUser source, bool isAccepted, int approvedPermissions)
        {
            OnFriendshipReply(source, isAccepted, (FriendPermissions)approvedPermissions);
        }

        /// <summary>
        /// Same unchecked int-to-FriendPermissions cast as the reply path; only the permission type
        /// changes before forwarding.
        /// </summary>
        public void ProcessFriendshipRequestEvent(pUser source, int requestedPermissions)
        {
            OnFriendshipRequest(source, (FriendPermissions)requestedPermissions);
        }

        public void ProcessFriendUpdatedEvent(pFriend source, bool showAlert)
        {
            OnFriendUpdated(source, showAlert);
        }

        /// <summary>
        /// Calls the generic handler without a report and ignores its return value, then reports
        /// every error except AttackIsNotAllowed itself. SkipActionProblemReport is not consulted
        /// on this path, so HAND_ACTION pairs listed there, such as WrongStack, are still reported
        /// here. No specific failure event exists for hand actions.
        /// </summary>
        public void ProcessHandActionFailedEvent(HandActionFailedEvent protoEvent)
        {
            ActionError error = protoEvent.Message.hand_action_failed_event.error_code;

            ProcessActionFailedEvent(protoEvent.Message.type, error);

            if (error == ActionError.AttackIsNotAllowed)
                return;

            ProblemReportSender.SendReportAProblem($"{protoEvent.Message.type}: [error: {error}]");
        }

        /// <summary>
        /// Raises EnemyActioned with the player id and action type as received; no position data is
        /// involved.
        /// </summary>
        public void ProcessHandEvent(long playerId, ActionType actionType)
        {
            if (EnemyActioned != null)
            {
                EnemyActioned(playerId, actionType);
            }
        }

        /// <summary>
        /// InAppPurchaseFailed gets the error, the receipt and should_retry from the same failure
        /// event. It is skipped when ProcessActionFailedEvent claims the error, and no report is
        /// requested on this path.
        /// </summary>
        public void ProcessInAppPurchaseFailedEvent(InAppPurchaseFailedEvent protoEvent)
        {
            var inapFailedEvent = protoEvent.Message.inapp_failed_event;
            if (ProcessActionFailedEvent(protoEvent.Message.type, inapFailedEvent.error_code))
                return;
            OnInAppPurchaseFailed(inapFailedEvent.error_code, inapFailedEvent.receipt, inapFailedEvent.should_retry);
        }

        /// <summary>
        /// Forwards the receipt and product id list through OnInAppPurchaseSucceeded unchanged.
        /// </summary>
        public void ProcessInAppPurchaseSucceededEvent(string receipt, List<int> productId)
        {
            OnInAppPurchaseSucceeded(receipt, productId);
        }

        /// <summary>
        /// The array overload copies both arrays into new lists before delegating, so later changes
        /// to the arrays don't reach subscribers. A null array makes the List constructor throw
        /// ArgumentNullException.
        /// </summary>
        public void ProcessInventoryUpdatedEvent(int[] slot, pItemStack[] itemStack, bool haveBrokenItem = false) => ProcessInventoryUpdatedEvent(new List<int>(slot), new List<pItemStack>(itemStack), haveBrokenItem);

        /// <summary>
        /// Slots and stacks travel as two parallel lists; nothing here checks that their lengths
        /// match.
        /// </summary>
        public void ProcessInventoryUpdatedEvent(List<int> slot, List<pItemStack> itemStack, bool haveBrokenItem = false)
        {
            if (InventoryUpdated != null)
            {
                InventoryUpdated(slot, itemStack, haveBrokenItem);
            }
        }

        /// <summary>
        /// Local copy of the delegate guards against an unsubscribe between the check and the call.
        /// </summary>
        public void ProcessItemPickedUpEvent(long entityId, long playerId)
        {
            var itemPickedUpEvent = ItemPickedUp;
            if (itemPickedUpEvent != null)
            {
                itemPickedUpEvent(entityId, playerId);
            }
        }

        /// <summary>
        /// Passes the entity_id of the item that could not be picked up alongside the error, unless
        /// the generic handler claims the error.
        /// </summary>
        public void ProcessItemPickUpFailedEvent(PickItemFailedEvent protoEvent)
        {
            if (ProcessActionFailedEvent(protoEvent.Message.type, protoEvent.Message.pick_item_failed_event.error_code))
                return;

            var itemPickUpFailedEvent = ItemPickUpFailed;
            if (itemPickUpFailedEvent != null)
            {
                itemPickUpFailedEvent(protoEvent.Message.pick_item_failed_event.error_code, protoEvent.Message.pick_item_failed_event.entity_id);
            }
        }

        /// <summary>
        /// Standard failure flow: the generic handler first, then JoinMapFailed only for unclaimed
        /// errors.
        /// </summary>
        public void ProcessJoinMapFailed(JoinMapFailed protoEvent)
        {
            if (ProcessActionFailedEvent(protoEvent.Message.type, protoEvent.Message.join_map_failed_event.error_code))
                return;

            if (JoinMapFailed != null)
            {
                JoinMapFailed(protoEvent.Message.join_map_failed_event.error_code);
            }
        }

        /// <summary>
        /// Requires player.position to be set whenever a subscriber exists, since it is converted
        /// without a null check. With no subscriber nothing is converted.
        /// </summary>
        public void ProcessJoinMapSucceeded(pPlayer player)
        {
            if (JoinMapSucceeded != null)
            {
                player.position = ConvertRotationAndApplyOffset(player.position);
                JoinMapSucceeded(player);
            }
        }

        /// <summary>
        /// Unlike most failure paths, this one requests a problem report, subject to
        /// SkipActionProblemReport.
        /// </summary>
        public void ProcessLeaveMapFailed(LeaveMapFailed protoEvent)
        {
            if (ProcessActionFailedEvent(protoEvent.Message.type, protoEvent.Message.leave_map_failed_event.error_code, true))
                return;

            if (LeaveMapFailed != null)
            {
                LeaveMapFailed(protoEvent.Message.leave_map_failed_event.error_code);
            }
        }

        /// <summary>
        /// The generic handler runs first; LoginFailed fires only when it returns false.
        /// </summary>
        public void ProcessLoginFailed(LoginFailed protoEvent)
        {
            if (ProcessActionFailedEvent(protoEvent.Message.type, protoEvent.Message.login_failed_event.error_code))
                return;

            if (LoginFailed != null)
            {
                LoginFailed(protoEvent.Message.login_failed_event.error_code);
            }
        }

        /// <summary>
        /// Unpacks the login event into account and session secret; the proto object itself is not
        /// passed on.
        /// </summary>
        public void ProcessLoginSucceeded(pLoginSucceededEvent protoEvent)
        {
            if (LoginSucceeded != null)
            {
                LoginSucceeded(protoEvent.user_account, protoEvent.session_secret);
            }
        }

        public void ProcessLogoutSucceeded()
        {
            if (LogoutSucceeded != null)
            {
                LogoutSucceeded();
            }
        }

        /// <summary>
        /// Forwards the removed entity id unchanged.
        /// </summary>
        public void ProcessMapEntityRemovedEvent(long id)
        {
            var removeEvent = MapEntityRemoved;
            if (removeEvent != null)
            {
                removeEvent(id);
            }
        }

        /// <summary>
        /// Returns before any conversion when nobody listens. The converted position is written
        /// into both the proto entity and the wrapper's Move, so the two agree.
        /// </summary>
        public void ProcessMapEntityUpdatedEvent(MapEntityUpdatedEvent mapEntityUpdatedEvent)
        {
            var updatedEvent = MapEntityUpdated;

            if (updatedEvent == null)
                return;

            var position = ConvertRotationAndApplyOffset(mapEntityUpdatedEvent.ProtoEvent.entity.position);
            mapEntityUpdatedEvent.ProtoEvent.entity.position = position;
            // Builds a new MapPosition from the converted proto position, so Move holds offset
            // chunks and scaled rotation rather than the raw values.
            mapEntityUpdatedEvent.Move.MapPosition = new MapPosition(position);

            // A projectile's initial position gets the same chunk offset and rotation scaling as
            // the entity's current position.
            if (mapEntityUpdatedEvent.ProtoEvent.entity.projectile_entity != null)
            {
                mapEntityUpdatedEvent.ProtoEvent.entity.projectile_entity.initial_position = ConvertRotationAndApplyOffset(mapEntityUpdatedEvent.ProtoEvent.entity.projectile_entity.initial_position);
            }

            updatedEvent(mapEntityUpdatedEvent);
        }

        /// <summary>
        /// Forwards the room-accessibility flag unchanged.
        /// </summary>
        public void ProcessMapLeftEvent(bool isRoomAccessible)
        {
            if (MapLeft != null)
            {
                MapLeft.Invoke(isRoomAccessible);
            }
        }

        /// <summary>
        /// Forwards the regions unchanged; region data is not offset here.
        /// </summary>
        public void ProcessMapRegionsEvent(List<pMapRegion> regions)
        {
            var handler = MapRegionsReceived;

            if (handler != null)
            {
                handler(regions);
            }
        }

        /// <summary>
        /// Each subscribed chunk is converted with the x/z overload into a new Vector2i list, so
        /// the input list is left as it was. The player's own position is converted in place. Both
        /// conversions happen only for a subscriber.
        /// </summary>
        public void ProcessMapRejoinedEvent(pPlayer player, List<pChunkPosition> subscribedChunks)
        {
            if (MapRejoined != null)
            {
                var subscribedChunksList = new List<Vector2i>();

                for (var i = 0; i < subscribedChunks.Count; i++)
                {
                    subscribedChunksList.Add(_toolsService
                            .CoordinatesOffsetService
                            .ApplyOffset(subscribedChunks[i].x, subscribedChunks[i].z));
                }

                player.position = ConvertRotationAndApplyOffset(player.position);
                MapRejoined(player, subscribedChunksList);
            }
        }

        /// <summary>
        /// Standard failure flow without a report; MoveInventoryItemFailed fires only for unclaimed
        /// errors.
        /// </summary>
        public void ProcessMoveInventoryItemFailedEvent(MoveInventoryItemFailedEvent protoEvent)
        {
            if (ProcessActionFailedEvent(protoEvent.Message.type, protoEvent.Message.move_inventory_item_failed_event.error_code))
                return;

            if (MoveInventoryItemFailed != null)
            {
                MoveInventoryItemFailed(protoEvent.Message.move_inventory_item_failed_event.error_code);
            }
        }

        /// <summary>
        /// Returns before touching the player when nobody listens; otherwise it converts the
        /// position only if one is present.
        /// </summary>
        public void ProcessMyPlayerUpdatedEvent(pPlayer playerInfo)
        {
            if (MyPlayerUpdated == null)
                return;

            if (playerInfo.position != null)
            {
                playerInfo.position = ConvertRotationAndApplyOffset(playerInfo.position);
            }

            MyPlayerUpdated(playerInfo);
        }

        /// <summary>
        /// Passes old and new nickname straight to subscribers.
        /// </summary>
        public void ProcessNicknameCorrectedEvent(string oldValue, string newValue)
        {
            if (NicknameCorrected != null)
            {
                NicknameCorrected(oldValue, newValue);
            }
        }

        /// <summary>
        /// Invokes the single handler kept by the NotificationMessage accessor, reading the backing
        /// field because the event has custom accessors.
        /// </summary>
        public void ProcessNotificationMessageEvent(string message)
        {
            if (_notificationMessage != null)
            {
                _notificationMessage(message);
            }
        }

        /// <summary>
        /// Standard failure flow without a report. TooFarAway on OPEN_BLOCK_ENTITY_ACTION still
        /// reaches OpenBlockEntityFailed, since SkipActionProblemReport only affects reports.
        /// </summary>
        public void ProcessOpenBlockEntityFailedEvent(OpenBlockEntityFailedEvent protoEvent)
        {
            if (ProcessActionFailedEvent(protoEvent.Message.type, protoEvent.Message.open_block_entity_failed_event.error_code))
                return;

            if (OpenBlockEntityFailed != null)
            {
                OpenBlockEntityFailed(protoEvent.Message.open_block_entity_failed_event.error_code);
            }
        }

        /// <summary>
        /// Forwards the ping payload unchanged via a local copy of the handler.
        /// </summary>
        public void ProcessPingEvent(pPingEvent eventTime)
        {
            var handler = PingReceived;

            if (handler != null)
            {
                handler(eventTime);
            }
        }

        /// <summary>
        /// Every player's position is converted before the subscriber check, so the list is
        /// modified even when no one listens. Each player must carry a non-null position, because
        /// there is no guard.
        /// </summary>
        public void ProcessPlayerListEvent(List<pPlayer> players)
        {
            foreach (var player in players)
            {
                player.position = ConvertRotationAndApplyOffset(player.position);
            }

            if (PlayerListEvent != null)
            {
                PlayerListEvent(players);
            }
        }

        /// <summary>
        /// Returns before any conversion when nobody listens, then writes the converted position
        /// into both the proto event and the wrapper's Move.
        /// </summary>
        public void ProcessPlayerMoveEvent(PlayerMoveEvent playerMoveEvent)
        {
            var moveEvent = EnemyMoved;

            if (moveEvent == null)
                return;

            var position = ConvertRotationAndApplyOffset(playerMoveEvent.ProtoEvent.player_position);
            playerMoveEvent.ProtoEvent.player_position = position;
            playerMoveEvent.Move.MapPosition = new MapPosition(position);

            moveEvent(playerMoveEvent);
        }

        /// <summary>
        /// Only the rollback position's chunk is offset. Its pitch and yaw are left as sent, unlike
        /// in ConvertRotationAndApplyOffset.
        /// </summary>
        public void ProcessPlayerMoveFailedEvent(PlayerMoveFailedEvent protoEvent)
        {
            if (ProcessActionFailedEvent(protoEvent.Message.type, protoEvent.Message.player_move_failed_event.error_code))
                return;

            if (PlayerMoveFailedReceived != null)
            {
                protoEvent.Message.player_move_failed_event.rollback_position.chunk_position = _toolsService.CoordinatesOffsetService.ApplyOffset(protoEvent.Message.player_move_failed_event.rollback_position.chunk_position);
                PlayerMoveFailedReceived(protoEvent.Message.player_move_failed_event.rollback_position);
            }
        }

        /// <summary>
        /// Forwards the removed player's id as EnemyRemoved.
        /// </summary>
        public void ProcessPlayerRemovedEvent(long playerId)
        {
            if (EnemyRemoved != null)
            {
                EnemyRemoved(playerId);
            }
        }

        /// <summary>
        /// Scales rotation but does not offset the chunk position. Example: yaw 128 becomes
        /// (int)(128 × 1.4055399) = (int)179.909 = 179.
        /// </summary>
        public void ProcessPositionChangedEvent(pMapPosition playerPosition)
        {
            if (PositionChangedEventReceived == null)
                return;

            playerPosition.pitch = (int)(playerPosition.pitch * 1.4055399f);
            playerPosition.yaw = (int)(playerPosition.yaw * 1.4055399f);

            PositionChangedEventReceived(playerPosition);
        }

        /// <summary>
        /// Forwards slot index and stack unchanged.
        /// </summary>
        public void ProcessPrivateChestUpdatedEvent(int slot, pItemStack itemStack)
        {
            if (PrivateChestUpdated != null)
            {
                PrivateChestUpdated(slot, itemStack);
            }
        }

        /// <summary>
        /// Forwards the product list unchanged.
        /// </summary>
        public void ProcessProductsUpdatedEvent(List<pInapp> products)
        {
            if (ProductsUpdated != null)
            {
                ProductsUpdated(products);
            }
        }

        /// <summary>
        /// Offsets the neighbour's chunk position before the subscriber check and without a null
        /// check, so the player must carry a position. Rotation is not scaled on this path.
        /// </summary>
        public void ProcessProtoChatEvent(pPlayer neighborPlayerInfo, string message)
        {
            neighborPlayerInfo.position.chunk_position = _toolsService.CoordinatesOffsetService.ApplyOffset(neighborPlayerInfo.position.chunk_position);

            if (ChatMessageReceived != null)
            {
                ChatMessageReceived(neighborPlayerInfo, message);
            }
        }

        /// <summary>
        /// Standard failure flow without a report; ChatFailedEventReceived fires only for unclaimed
        /// errors.
        /// </summary>
        public void ProcessProtoChatFailedEvent(ProtoChatFailedEvent protoEvent)
        {
            if (ProcessActionFailedEvent(protoEvent.Message.type, protoEvent.Message.chat_failed_event.error_code))
                return;

            if (ChatFailedEventReceived != null)
            {
                ChatFailedEventReceived(protoEvent.Message.chat_failed_event.error_code);
            }
        }

        /// <summary>
        /// NoShopItemsLeft short-circuits past ProcessActionFailedEvent. For that error nothing is
        /// logged, ActionFailed is not raised, no report is sent, and PurchaseFailed always fires.
        /// Without the guard that error would return true there and PurchaseFailed would be
        /// skipped.
        /// </summary>
        public void ProcessPurchaseFailedEvent(PurchaseFailedEvent protoEvent)
        {
            var purchaseFailedEvent = protoEvent.Message.purchase_failed_event;
            if (purchaseFailedEvent.error_code != ActionError.NoShopItemsLeft && ProcessActionFailedEvent(protoEvent.Message.type, purchaseFailedEvent.error_code))
                return;
            OnPurchaseFailedEvent(purchaseFailedEvent);
        }

        /// <summary>
        /// Forwards shop id and purchase id through OnPurchaseSucceededEvent.
        /// </summary>
        public void ProcessPurchaseSucceededEvent(int shopId, long purchaseId)
        {
            OnPurchaseSucceededEvent(shopId, purchaseId);
        }

        /// <summary>
        /// Converts the chunk pair with the x/z overload and writes X and Z back into chunkX and
        /// chunkZ; only those two fields are rewritten here, and only when there is a subscriber.
        /// </summary>
        public void ProcessPutBlockEvent(BlockInfo blockInfo, long playerId)
        {
            if (ModifiedBlock != null)
            {
                var chunkCoordinates = _toolsService.CoordinatesOffsetService.ApplyOffset(blockInfo.chunkX, blockInfo.chunkZ);
                blockInfo.chunkX = chunkCoordinates.X;
                blockInfo.chunkZ = chunkCoordinates.Z;
                ModifiedBlock(blockInfo, playerId);
            }
        }

        /// <summary>
        /// Standard failure flow without a report. NoAccess and ChunkEditForbidden on
        /// PUT_BLOCK_ACTION still reach PutBlockFailedEvent.
        /// </summary>
        public void ProcessPutBlockFailedEvent(PutBlockFailedEvent protoEvent)
        {
            if (ProcessActionFailedEvent(protoEvent.Message.type, protoEvent.Message.put_block_failed_event.error_code))
                return;

            var putBlockFailedEvent = PutBlockFailedEvent;
            if (putBlockFailedEvent != null)
            {
                putBlockFailedEvent(protoEvent.Message.put_block_failed_event.error_code);
            }
        }

        /// <summary>
        /// Reads the nested failure event once and uses its error code for both the generic check
        /// and RegisterFailed.
        /// </summary>
        public void ProcessRegisterFailed(RegisterFailed protoEvent)
        {
            var registerFailedEvent = protoEvent.Message.register_failed_event;

            if (ProcessActionFailedEvent(protoEvent.Message.type, registerFailedEvent.error_code))
                return;

            if (RegisterFailed != null)
            {
                RegisterFailed(registerFailedEvent.error_code);
            }
        }

        public void ProcessRegisterSucceeded(pLoginCredentials loginCredentials)
        {
            if (RegisterSucceeded != null)
            {
                RegisterSucceeded(loginCredentials);
            }
        }

        public void ProcessRemoteLogoutEvent(pRemoteLogoutReason reason)
        {
            if (RemoteLogout != null)
            {
                RemoteLogout(reason);
            }
        }

        /// <summary>
        /// Standard failure flow. ChunkAlreadyRented and NotEnoughCoins on RENT_CHUNKS_ACTION still
        /// reach RentChunksFailed.
        /// </summary>
        public void ProcessRentChunksFailedEvent(RentChunksFailedEvent protoEvent)
        {
            if (ProcessActionFailedEvent(protoEvent.Message.type, protoEvent.Message.rent_chunks_failed_event.error_code))
                return;

            if (RentChunksFailed != null)
            {
                RentChunksFailed(protoEvent.Message.rent_chunks_failed_event.error_code);
            }
        }

        /// <summary>
        /// No payload; raises RentChunksSucceeded if subscribed.
        /// </summary>
        public void ProcessRentChunksSucceededEvent()
        {
            if (RentChunksSucceeded != null)
            {
                RentChunksSucceeded();
            }
        }

        /// <summary>
        /// Forwards the rented chunks unchanged; their coordinates are not offset here.
        /// </summary>
        public void ProcessRentedChunksEvent(List<pRentedChunk> rentedChunks)
        {
            OnRentedChunksUpdated(rentedChunks);
        }

        /// <summary>
        /// SessionSecretIsEmpty bypasses ProcessActionFailedEvent, as NoShopItemsLeft does in
        /// ProcessPurchaseFailedEvent, so RestoreSessionFailed still fires for it. For every other
        /// error, a true return suppresses the event.
        /// </summary>
        public void ProcessRestoreSessionFailedEvent(RestoreSessionFailedEvent protoEvent)
        {
            var errorCode = protoEvent.Message.restore_user_session_failed_event.error_code;

            if (errorCode != ActionError.SessionSecretIsEmpty
                && ProcessActionFailedEvent(protoEvent.Message.type, errorCode))
                return;

            if (RestoreSessionFailed != null)
            {
                RestoreSessionFailed(errorCode);
            }
        }

        /// <summary>
        /// Logs the restored user's id on the network component, then forwards account, map flag
        /// and session secret.
        /// </summary>
        public void ProcessRestoreSessionSucceededEvent(pUserAccount userAccountInfo, bool isOnMap, long sessionSecret)
        {
            SLogger.Log(SLogger.LogComponents.Network, () => "Connection restored user_id: " + userAccountInfo.user.id);
            if (RestoreSessionSucceeded != null)
            {
                RestoreSessionSucceeded(userAccountInfo, isOnMap, sessionSecret);
            }
        }

        /// <summary>
        /// Forwards the coin amount through OnRewardActivitySucceeded.
        /// </summary>
        public void ProcessRewardActivitySucceededEvent(long rewardCoins)
        {
            OnRewardActivitySucceeded(rewardCoins);
        }

        /// <summary>
        /// Forwards the created room unchanged via a local copy of the handler.
        /// </summary>
        public void ProcessRoomCreatedEvent(pRoom room)
        {
            var roomCreatedEvent = RoomCreated;
            if (roomCreatedEvent != null)
            {
                roomCreatedEvent(room);
            }
        }

        /// <summary>
        /// Forwards list type and rooms together so subscribers can tell lists apart.
        /// </summary>
        public void ProcessRoomListEvent(pRoomListType roomListType, List<pRoom> rooms)
        {
            var roomListEvent = RoomList;

            if (roomListEvent != null)
            {
                roomListEvent(roomListType, rooms);
            }
        }

        /// <summary>
        /// A non-null player re-initializes the shared offset service from the player's chunk
        /// position before RoomUpdated is raised. This is the only Initialize call in this class. A
        /// null player leaves the offset service as it was, and the player must carry a position
        /// when present.
        /// </summary>
        public void ProcessRoomUpdatedEvent(pRoom room, pPlayer player)
        {
            if (player != null)
            {
                _toolsService.CoordinatesOffsetService.Initialize(player.position.chunk_position);
            }

            var roomEvent = RoomUpdated;
            if (roomEvent != null)
            {
                roomEvent(room);
            }
        }

        /// <summary>
        /// Standard failure flow. WrongParam on SET_CHUNK_TITLE_ACTION still reaches
        /// SetChunkTitleFailed.
        /// </summary>
        public void ProcessSetChunkTitleFailedEvent(SetChunkTitleFailedEvent protoEvent)
        {
            if (ProcessActionFailedEvent(protoEvent.Message.type, protoEvent.Message.set_chunk_title_failed_event.error_code))
                return;

            if (SetChunkTitleFailed != null)
            {
                SetChunkTitleFailed(protoEvent.Message.set_chunk_title_failed_event.error_code);
            }
        }

        /// <summary>
        /// No payload; raises SetChunkTitleSucceeded if subscribed.
        /// </summary>
        public void ProcessSetChunkTitleSucceededEvent()
        {
            if (SetChunkTitleSucceeded != null)
            {
                SetChunkTitleSucceeded();
            }
        }

        /// <summary>
        /// Does not go through ProcessActionFailedEvent, so nothing is logged, ActionFailed is not
        /// raised and no report is sent.
        /// </summary>
        public void ProcessSetupProtocolFailed(ActionError error, string marketUrl)
        {
            if (SetupProtocolFailed != null)
            {
                SetupProtocolFailed(error, marketUrl);
            }
        }

        /// <summary>
        /// Forwards the protocol settings unchanged.
        /// </summary>
        public void ProcessSetupProtocolSucceededEvent(pProtocolSettings protocolSettings)
        {
            if (SetupProtocolSucceeded != null)
            {
                SetupProtocolSucceeded(protocolSettings);
            }
        }

        /// <summary>
        /// Forwards the shop data unchanged.
        /// </summary>
        public void ProcessShopDataEvent(pShopDataEvent @event)
        {
            if (ShopDataEvent != null)
            {
                ShopDataEvent(@event);
            }
        }

        /// <summary>
        /// Converts before the subscriber check, so the proto event is modified even with no
        /// listener.
        /// </summary>
        public void ProcessSplashEvent(pSplashEvent protoEvent)
        {
            protoEvent.position.chunk_position = _toolsService.CoordinatesOffsetService.ApplyOffset(protoEvent.position.chunk_position);

            var handler = Splash;

            if (handler != null)
            {
                handler(protoEvent);
            }
        }

        /// <summary>
        /// Subscribers get the specific event first. The generic path then runs with a report
        /// requested and its return value ignored, so SubscribeChunksFailed fires even for the
        /// errors other failure paths suppress.
        /// </summary>
        public void ProcessSubscribeChunksFailedEvent(SubscribeChunksFailedEvent protoEvent)
        {
            var subscribe_chunks_failed_event = protoEvent.Message.subscribe_chunks_failed_event;

            if (SubscribeChunksFailed != null)
            {
                var failedToSubscribeChunks = new List<Vector2i>();
                foreach (var chunk in subscribe_chunks_failed_event.subscribed_chunks)
                {
                    // Each failed chunk is converted with the x/z overload into a new Vector2i;
                    // the proto list itself is not modified.
                    failedToSubscribeChunks.Add(_toolsService.CoordinatesOffsetService.ApplyOffset(chunk.x, chunk.z));
                }

                SubscribeChunksFailed(subscribe_chunks_failed_event.error_code, failedToSubscribeChunks);
            }

            ProcessActionFailedEvent(protoEvent.Message.type, subscribe_chunks_failed_event.error_code, true);
        }

        /// <summary>
        /// Forwards the task unchanged.
        /// </summary>
        public void ProcessTaskUpdatedEvent(pTask task)
        {
            if (TaskUpdatedEvent != null)
            {
                TaskUpdatedEvent(task);
            }
        }

        /// <summary>
        /// Standard failure flow without a report, using a local copy of the handler.
        /// </summary>
        public void ProcessTeleportFailedEvent(TeleportFailedEvent protoEvent)
        {
            if (ProcessActionFailedEvent(protoEvent.Message.type, protoEvent.Message.teleport_failed_event.error_code))
                return;

            var teleportFailed = TeleportFailed;
            if (teleportFailed != null)
            {
                teleportFailed(protoEvent.Message.teleport_failed_event.error_code);
            }
        }

        /// <summary>
        /// Like ProcessPositionChangedEvent: rotation is scaled and the chunk position is left as
        /// sent. It returns early when nobody listens.
        /// </summary>
        public void ProcessTeleportSucceededEvent(pMapPosition playerPosition)
        {
            if (TeleportSucceeded == null)
                return;

            playerPosition.pitch = (int)(playerPosition.pitch * 1.4055399f);
            playerPosition.yaw = (int)(playerPosition.yaw * 1.4055399f);

            TeleportSucceeded(playerPosition);
        }

        /// <summary>
        /// Has no specific event. It only logs, raises ActionFailed and requests a report, which
        /// SkipActionProblemReport may drop.
        /// </summary>
        public void ProcessUnsubscribeChunksFailedEvent(UnsubscribeChunksFailedEvent protoEvent)
        {
            var unsubscribe_chunks_failed_event = protoEvent.Message.unsubscribe_chunks_failed_event;

            ProcessActionFailedEvent(protoEvent.Message.type, unsubscribe_chunks_failed_event.error_code, true);
        }

        /// <summary>
        /// Standard failure flow without a report; UseBlockFailed fires only for unclaimed errors.
        /// </summary>
        public void ProcessUseBlockFailedEvent(UseBlockFailedEvent protoEvent)
        {
            if (ProcessActionFailedEvent(protoEvent.Message.type, protoEvent.Message.use_block_failed_event.error_code))
                return;

            if (UseBlockFailed != null)
            {
                UseBlockFailed(protoEvent.Message.use_block_failed_event.error_code);
            }
        }

        /// <summary>
        /// Forwards the account info unchanged.
        /// </summary>
        public void ProcessUserAccountUpdatedEvent(pUserAccount userAccountInfo)
        {
            if (UserAccountUpdated != null)
            {
                UserAccountUpdated(userAccountInfo);
            }
        }

        /// <summary>
        /// Forwards the weather state unchanged via a local copy of the handler.
        /// </summary>
        public void ProcessWeatherUpdatedEvent(pWeatherState weatherState)
        {
            var handler = WeatherUpdated;

            if (handler != null)
            {
                handler(weatherState);
            }
        }
        #endregion

        #region Service

        /// <summary>
        /// Offsets the chunk position, then multiplies pitch and yaw by 1.4055399f, and the int
        /// cast truncates toward zero. Example: pitch -64 gives -89.954 and becomes -89, while 0
        /// stays 0. The change is made on the passed position, so one that goes through here twice
        /// is scaled twice. Callers store the result back into the field they read it from.
        /// </summary>
        private pMapPosition ConvertRotationAndApplyOffset(pMapPosition mapPosition)
        {
            mapPosition.chunk_position = _toolsService.CoordinatesOffsetService.ApplyOffset(mapPosition.chunk_position);
            // The product is truncated, never rounded: 2 becomes (int)2.811 = 2 and 64 becomes
            // (int)89.954 = 89.
            mapPosition.pitch = (int)(mapPosition.pitch * 1.4055399f);
            mapPosition.yaw = (int)(mapPosition.yaw * 1.4055399f);

            return mapPosition;
        }

        /// <summary>
        /// Copies the delegate to a local before checking and invoking, the same pattern most On
        /// helpers below follow; each raises exactly one event.
        /// </summary>
        private void OnActionSucceeded(pMessage.Type actionType)
        {
            var handler = ActionSucceeded;

            if (handler != null)
            {
                handler(actionType);
            }
        }

        /// <summary>
        /// Raises FindUserSucceeded with the result list unchanged.
        /// </summary>
        private void OnFindUserSucceeded(List<pUser> result)
        {
            var handler = FindUserSucceeded;

            if (handler != null)
            {
                handler(result);
            }
        }

        private void OnFriendChat(long sourceUserId, string message, bool inviteToPlay)
        {
            var handler = FriendChat;

            if (handler != null)
            {
                handler(sourceUserId, message, inviteToPlay);
            }
        }

        private void OnFriendList(List<pFriend> list)
        {
            var handler = FriendList;

            if (handler != null)
            {
                handler(list);
            }
        }

        private void OnFriendshipCancelled(pUser source)
        {
            var handler = FriendshipCancelled;

            if (handler != null)
            {
                handler(source);
            }
        }

        /// <summary>
        /// The permissions arrive already cast by ProcessFriendshipReplyEvent.
        /// </summary>
        private void OnFriendshipReply(pUser source, bool isAccepted, FriendPermissions approvedPermissions)
        {
            var handler = FriendshipReply;

            if (handler != null)
            {
                handler(source, isAccepted, approvedPermissions);
            }
        }

        private void OnFriendshipRequest(pUser info, FriendPermissions requestedPermissions)
        {
            var handler = FriendshipRequest;

            if (handler != null)
            {
                handler(info, requestedPermissions);
            }
        }

        private void OnFriendUpdated(pFriend source, bool showAlert)
        {
            var handler = FriendUpdated;

            if (handler != null)
            {
                handler(source, showAlert);
            }
        }

        /// <summary>
        /// Passes the three fields of the in-app failure as separate arguments.
        /// </summary>
        private void OnInAppPurchaseFailed(ActionError actionError, string receipt, bool shouldRetry)
        {
            var handler = InAppPurchaseFailed;

            if (handler != null)
            {
                handler(actionError, receipt, shouldRetry);
            }
        }

        private void OnInAppPurchaseSucceeded(string receipt, List<int> productId)
        {
            var handler = InAppPurchaseSucceeded;

            if (handler != null)
            {
                handler(receipt, productId);
            }
        }

        /// <summary>
        /// Unpacks the proto failure event into four arguments: error, shop id, shop item id and
        /// available inventory space.
        /// </summary>
        private void OnPurchaseFailedEvent(pPurchaseFailedEvent pEvent)
        {
            var handler = PurchaseFailed;

            if (handler != null)
            {
                handler(pEvent.error_code, pEvent.shop_id, pEvent.shop_item_id, pEvent.available_inventory_space);
            }
        }

        private void OnPurchaseSucceededEvent(int shopId, long purchaseId)
        {
            var handler = PurchaseSucceeded;

            if (handler != null)
            {
                handler(shopId, purchaseId);
            }
        }

        private void OnRentedChunksUpdated(List<pRentedChunk> rentedChunks)
        {
            var handler = RentedChunksUpdated;

            if (handler != null)
            {
                handler(rentedChunks);
            }
        }

        /// <summary>
        /// Checks the event field directly rather than copying it to a local, unlike the other On
        /// helpers.
        /// </summary>
        private void OnRewardActivitySucceeded(long rewardCoins)
        {
            if (RewardActivitySucceeded != null)
            {
                RewardActivitySucceeded(rewardCoins);
            }
        }

        /// <summary>
        /// Returns true for a fixed set of action/error pairs, plus AttackIsNotAllowed for any
        /// action. ProcessActionFailedEvent consults it only when a caller asks for a report.
        /// Example: PUT_BLOCK_ACTION with NoAccess returns true, while PUT_BLOCK_ACTION with
        /// NotEnoughItems matches nothing and returns false. None of the pairs involves
        /// SessionSecretIsEmpty, NoShopItemsLeft or AccountBanned.
        /// </summary>
        private static bool SkipActionProblemReport(pMessage.Type actionType, ActionError error)
        {
            // NotEnoughItems is also skipped for MOVE_PRIVATE_CHEST_ITEM_ACTION on the next check,
            // and crafting additionally skips NotEnoughIngredients further down.
            if (actionType == pMessage.Type.CRAFT_ITEM_ACTION && error == ActionError.NotEnoughItems)
                return true;

            if (actionType == pMessage.Type.MOVE_PRIVATE_CHEST_ITEM_ACTION && error == ActionError.NotEnoughItems)
                return true;

            if (actionType == pMessage.Type.PRIVATE_CHEST_CHANGE_PRIVACY_ACTION && error == ActionError.NoAccess)
                return true;

            if (actionType == pMessage.Type.GARAGE_ADD_PLAYER_ACTION && error == ActionError.NoAccess)
                return true;

            if (actionType == pMessage.Type.PUT_BLOCK_ACTION && error == ActionError.NoAccess)
                return true;

            if (actionType == pMessage.Type.GARAGE_LOCK_ACTION && error == ActionError.NoAccess)
                return true;

            if (actionType == pMessage.Type.GARAGE_REMOVE_PLAYER_ACTION && error == ActionError.NoAccess)
                return true;

            if (actionType == pMessage.Type.CRAFT_ITEM_ACTION && error == ActionError.NotEnoughIngredients)
                return true;

            if (actionType == pMessage.Type.OPEN_BLOCK_ENTITY_ACTION && error == ActionError.TooFarAway)
                return true;

            if (actionType == pMessage.Type.USE_BLOCK_ACTION && error == ActionError.TooManyCars)
                return true;

            if (actionType == pMessage.Type.SHOOT_ACTION && error == ActionError.NoSnowballPrivilege)
                return true;

            if (actionType == pMessage.Type.PURCHASE_ACTION && error == ActionError.WrongStack)
                return true;

            // HAND_ACTION pairs only matter when ProcessActionFailedEvent is asked for a report;
            // ProcessHandActionFailedEvent never asks, and it sends its own report instead.
            if (actionType == pMessage.Type.HAND_ACTION && error == ActionError.WrongStack)
                return true;

            if (actionType == pMessage.Type.HAND_ACTION && error == ActionError.NoSnowballPrivilege)
                return true;

            if (actionType == pMessage.Type.HAND_ACTION && error == ActionError.ConditionNotMet)
                return true;

            if (actionType == pMessage.Type.APPLY_ITEM_TO_BLOCK_ACTION && error == ActionError.ConditionNotMet)
                return true;

            if (actionType == pMessage.Type.APPLY_ITEM_TO_BLOCK_ACTION && error == ActionError.NoSnowballPrivilege)
                return true;

            if (actionType == pMessage.Type.APPLY_ITEM_TO_BLOCK_ACTION && error == ActionError.WrongStack)
                return true;

            if (actionType == pMessage.Type.SET_CHUNK_TITLE_ACTION && error == ActionError.WrongParam)
                return true;

            if (actionType == pMessage.Type.RENT_CHUNKS_ACTION && error == ActionError.ChunkAlreadyRented)
                return true;

            if (actionType == pMessage.Type.RENT_CHUNKS_ACTION && error == ActionError.NotEnoughCoins)
                return true;

            if (actionType == pMessage.Type.HIT_ENTITY_ACTION && error == ActionError.InvalidTarget)
                return true;

            // ChunkEditForbidden is skipped for four actions: moving inventory items, putting
            // blocks, picking items and dropping items.
            if (actionType == pMessage.Type.MOVE_INVENTORY_ITEM_ACTION && error == ActionError.ChunkEditForbidden)
                return true;

            if (actionType == pMessage.Type.PUT_BLOCK_ACTION && error == ActionError.ChunkEditForbidden)
                return true;

            if (actionType == pMessage.Type.PICK_ITEM_ACTION && error == ActionError.ChunkEditForbidden)
                return true;

            if (actionType == pMessage.Type.DROP_ITEM_ACTION && error == ActionError.ChunkEditForbidden)
                return true;

            // Matched whatever the action type, so this error is never reported through
            // ProcessActionFailedEvent.
            if (error == ActionError.AttackIsNotAllowed)
                return true;

            // Any pair not listed above, including unknown action types, falls through to false
            // and is reported.
            return false;
        }

        #endregion
    }
}
