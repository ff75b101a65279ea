/*
 * Maps each incoming pMessage to the ProtoEvent subclass that matches its type tag, so later
 * processing can call ProcessEvent without knowing the message kind. Create reads only
 * message.type to choose the class, and each wrapper's constructor then pulls its own payload
 * field out of the same message. Every call builds a new event object and the factory keeps no
 * state between calls. A type not listed in the switch raises ArgumentOutOfRangeException instead
 * of returning null.
 */
using System;
using Planet.Model.Network.Protobuf.Event;

namespace Planet.Model.Network.Protobuf
{
    /// <summary>
    /// Holds no fields, so one instance can be reused for any number of Create calls in any order.
    /// </summary>
    public class ProtoEventFactory : IProtoEventFactory
    {
        /// <summary>
        /// Expects a non-null message, because message.type is read before anything else. Only the
        /// type tag picks the class. Whether the matching payload field is filled is left to each
        /// wrapper's constructor, and the shown ones leave their field null when it is missing.
        /// </summary>
        public ProtoEvent Create(protocol.pMessage message)
        {
            // Declared without a value: every case assigns it and breaks, and the default throws,
            // so it is definitely assigned when the return is reached.
            ProtoEvent protoEvent;
            switch (message.type)
            {
                // Each case maps one pMessage.Type value to exactly one wrapper class, and the
                // compiler rejects duplicate labels. A type meant to be handled needs its own case
                // here, or Create throws for it.
                case protocol.pMessage.Type.PLAYER_MOVE_EVENT:
                    protoEvent = new PlayerMoveEvent(message);
                    break;
                case protocol.pMessage.Type.PUT_BLOCK_EVENT:
                    protoEvent = new PutBlockEvent(message);
                    break;
                // CHUNK_DATA_EVENT builds ChunkDataEvent, which overrides both priority (High) and
                // task type (ChunkData), unlike most of the other wrappers.
                case protocol.pMessage.Type.CHUNK_DATA_EVENT:
                    protoEvent = new ChunkDataEvent(message);
                    break;
                // Protocol setup results come as separate succeeded and failed types, so each
                // outcome gets its own wrapper and not one class with a status flag; login and
                // registration below follow the same pattern.
                case protocol.pMessage.Type.SETUP_PROTOCOL_SUCCEEDED_EVENT:
                    protoEvent = new SetupProtocolSucceeded(message);
                    break;
                case protocol.pMessage.Type.SETUP_PROTOCOL_FAILED_EVENT:
                    protoEvent = new SetupProtocolFailed(message);
                    break;
                // LoginSucceeded hands its whole payload to the service. LoginFailed, just after
                // it, passes itself, so the service reads the error through the event object.
                case protocol.pMessage.Type.LOGIN_SUCCEEDED_EVENT:
                    protoEvent = new LoginSucceeded(message);
                    break;
                case protocol.pMessage.Type.LOGIN_FAILED_EVENT:
                    protoEvent = new LoginFailed(message);
                    break;
                case protocol.pMessage.Type.ROOM_DATA_EVENT:
                    protoEvent = new RoomDataEvent(message);
                    break;
                case protocol.pMessage.Type.JOIN_MAP_FAILED_EVENT:
                    protoEvent = new JoinMapFailed(message);
                    break;
                // ActionFailedEvent casts the payload's action_type to pMessage.Type, so the
                // failed request is reported with the same enum this switch dispatches on.
                case protocol.pMessage.Type.ACTION_FAILED_EVENT:
                    protoEvent = new ActionFailedEvent(message);
                    break;
                // HandEvent maps the gesture to ActionType, and any gesture outside its six known
                // cases is passed on as Click.
                case protocol.pMessage.Type.HAND_EVENT:
                    protoEvent = new HandEvent(message);
                    break;
                case protocol.pMessage.Type.PLAYER_UPDATED_EVENT:
                    protoEvent = new PlayerUpdatedEvent(message);
                    break;
                case protocol.pMessage.Type.PLAYER_REMOVED_EVENT:
                    protoEvent = new PlayerRemovedEvent(message);
                    break;
                // PING_EVENT is dispatched like any other message type; it gets no special path in
                // this factory.
                case protocol.pMessage.Type.PING_EVENT:
                    protoEvent = new PingEvent(message);
                    break;
                case protocol.pMessage.Type.REGISTER_SUCCEEDED_EVENT:
                    protoEvent = new RegisterSucceeded(message);
                    break;
                case protocol.pMessage.Type.REGISTER_FAILED_EVENT:
                    protoEvent = new RegisterFailed(message);
                    break;
                case protocol.pMessage.Type.CHAT_EVENT:
                    protoEvent = new ProtoChatEvent(message);
                    break;
                case protocol.pMessage.Type.CHAT_FAILED_EVENT:
                    protoEvent = new ProtoChatFailedEvent(message);
                    break;
                case protocol.pMessage.Type.SUBSCRIBE_CHUNKS_FAILED_EVENT:
                    protoEvent = new SubscribeChunksFailedEvent(message);
                    break;
                case protocol.pMessage.Type.HAND_ACTION_FAILED_EVENT:
                    protoEvent = new HandActionFailedEvent(message);
                    break;
                case protocol.pMessage.Type.POSITION_CHANGED_EVENT:
                    protoEvent = new PositionChangedEvent(message);
                    break;
                case protocol.pMessage.Type.PUT_BLOCK_FAILED_EVENT:
                    protoEvent = new PutBlockFailedEvent(message);
                    break;
                case protocol.pMessage.Type.PLAYER_MOVE_FAILED_EVENT:
                    protoEvent = new PlayerMoveFailedEvent(message);
                    break;
                // Logout has two types, the local LOGOUT_SUCCEEDED_EVENT and a separate
                // REMOTE_LOGOUT_EVENT, each with its own wrapper.
                case protocol.pMessage.Type.LOGOUT_SUCCEEDED_EVENT:
                    protoEvent = new LogoutSucceeded(message);
                    break;
                case protocol.pMessage.Type.REMOTE_LOGOUT_EVENT:
                    protoEvent = new RemoteLogoutEvent(message);
                    break;
                case protocol.pMessage.Type.RESTORE_USER_SESSION_SUCCEEDED_EVENT:
                    protoEvent = new RestoreSessionSucceededEvent(message);
                    break;
                case protocol.pMessage.Type.RESTORE_USER_SESSION_FAILED_EVENT:
                    protoEvent = new RestoreSessionFailedEvent(message);
                    break;
                case protocol.pMessage.Type.USER_ACCOUNT_UPDATED_EVENT:
                    protoEvent = new UserAccountUpdatedEvent(message);
                    break;
                case protocol.pMessage.Type.MAP_LEFT_EVENT:
                    protoEvent = new MapLeftEvent(message);
                    break;
                case protocol.pMessage.Type.RENT_CHUNKS_SUCCEEDED_EVENT:
                    protoEvent = new RentChunksSucceededEvent(message);
                    break;
                case protocol.pMessage.Type.RENT_CHUNKS_FAILED_EVENT:
                    protoEvent = new RentChunksFailedEvent(message);
                    break;
                case protocol.pMessage.Type.NOTIFICATION_MESSAGE_EVENT:
                    protoEvent = new NotificationMessageEvent(message);
                    break;
                // In-app purchase results: the succeeded wrapper passes receipt and product id.
                // The failed one passes itself and reads its payload from the base Message when
                // formatted.
                case protocol.pMessage.Type.INAPP_SUCCEEDED_EVENT:
                    protoEvent = new InAppPurchaseSucceededEvent(message);
                    break;
                case protocol.pMessage.Type.INAPP_FAILED_EVENT:
                    protoEvent = new InAppPurchaseFailedEvent(message);
                    break;
                case protocol.pMessage.Type.USE_BLOCK_FAILED_EVENT:
                    protoEvent = new UseBlockFailedEvent(message);
                    break;
                case protocol.pMessage.Type.TELEPORT_SUCCEEDED_EVENT:
                    protoEvent = new TeleportSucceededEvent(message);
                    break;
                case protocol.pMessage.Type.TELEPORT_FAILED_EVENT:
                    protoEvent = new TeleportFailedEvent(message);
                    break;
                case protocol.pMessage.Type.INAPPS_UPDATED_EVENT:
                    protoEvent = new ProductsUpdatedEvent(message);
                    break;
                case protocol.pMessage.Type.UNSUBSCRIBE_CHUNKS_FAILED_EVENT:
                    protoEvent = new UnsubscribeChunksFailedEvent(message);
                    break;
                // BlockEntityOpenedEvent sends only the inner block_entity. InventoryUpdatedEvent,
                // two cases below, sends slot, item stack and the breaking_happened flag.
                case protocol.pMessage.Type.BLOCK_ENTITY_OPENED_EVENT:
                    protoEvent = new BlockEntityOpenedEvent(message);
                    break;
                case protocol.pMessage.Type.INVENTORY_UPDATED_EVENT:
                    protoEvent = new InventoryUpdatedEvent(message);
                    break;
                case protocol.pMessage.Type.OPEN_BLOCK_ENTITY_FAILED_EVENT:
                    protoEvent = new OpenBlockEntityFailedEvent(message);
                    break;
                // One message type covers two outcomes. MapEntityRemovedEvent calls the pickup
                // handler when consumer_id is non-zero and the plain removal handler when it is
                // zero.
                case protocol.pMessage.Type.MAP_ENTITY_REMOVED_EVENT:
                    protoEvent = new MapEntityRemovedEvent(message);
                    break;
                case protocol.pMessage.Type.MAP_ENTITY_UPDATED_EVENT:
                    protoEvent = new MapEntityUpdatedEvent(message);
                    break;
                case protocol.pMessage.Type.MY_PLAYER_UPDATED_EVENT:
                    protoEvent = new MyPlayerUpdatedEvent(message);
                    break;
                // EntityDamagedEvent passes target id, attacker id, the fatal flag and damage type
                // as separate arguments.
                case protocol.pMessage.Type.ENTITY_DAMAGED_EVENT:
                    protoEvent = new EntityDamagedEvent(message);
                    break;
                case protocol.pMessage.Type.BLOCK_ENTITY_UPDATED_EVENT:
                    protoEvent = new BlockEntityUpdatedEvent(message);
                    break;
                case protocol.pMessage.Type.PICK_ITEM_FAILED_EVENT:
                    protoEvent = new PickItemFailedEvent(message);
                    break;
                case protocol.pMessage.Type.MAP_REGIONS_EVENT:
                    protoEvent = new MapRegionsEvent(message);
                    break;
                // Crafting results: the succeeded wrapper reads no payload and calls a
                // parameterless handler, while the failed one passes itself.
                case protocol.pMessage.Type.CRAFTING_SUCCEEDED_EVENT:
                    protoEvent = new CraftingSucceededEvent(message);
                    break;
                case protocol.pMessage.Type.CRAFTING_FAILED_EVENT:
                    protoEvent = new CraftingFailedEvent(message);
                    break;
                case protocol.pMessage.Type.SET_CHUNK_TITLE_SUCCEEDED_EVENT:
                    protoEvent = new SetChunkTitleSucceededEvent(message);
                    break;
                case protocol.pMessage.Type.SET_CHUNK_TITLE_FAILED_EVENT:
                    protoEvent = new SetChunkTitleFailedEvent(message);
                    break;
                // BonusGrantedEvent hands the whole payload to the service.
                case protocol.pMessage.Type.BONUS_GRANTED_EVENT:
                    protoEvent = new BonusGrantedEvent(message);
                    break;
                case protocol.pMessage.Type.LEAVE_MAP_FAILED_EVENT:
                    protoEvent = new LeaveMapFailed(message);
                    break;
                case protocol.pMessage.Type.MOVE_INVENTORY_ITEM_FAILED_EVENT:
                    protoEvent = new MoveInventoryItemFailedEvent(message);
                    break;
                case protocol.pMessage.Type.REWARD_TASK_SUCCEEDED_EVENT:
                    protoEvent = new RewardActivitySucceededEvent(message);
                    break;
                // ExplosionEvent passes the whole payload; its text form shows power as -1 when
                // powerSpecified is false.
                case protocol.pMessage.Type.EXPLOSION_EVENT:
                    protoEvent = new ExplosionEvent(message);
                    break;
                case protocol.pMessage.Type.NICKNAME_CORRECTED_EVENT:
                    // NicknameCorrectedEvent is written with its full name because its namespace,
                    // Planet.Network.Protobuf.Event, is not brought in by this file's using
                    // directives.
                    protoEvent = new Planet.Network.Protobuf.Event.NicknameCorrectedEvent(message);
                    break;
                case protocol.pMessage.Type.PRIVATE_CHEST_UPDATED_EVENT:
                    protoEvent = new PrivateChestUpdatedEvent(message);
                    break;
                case protocol.pMessage.Type.SPLASH_EVENT:
                    protoEvent = new SplashEvent(message);
                    break;
                case protocol.pMessage.Type.FIND_USER_SUCCEEDED_EVENT:
                    // The friendship wrappers are named as Event.Friendship.X. Inside namespace
                    // Planet.Model.Network.Protobuf, that resolves to
                    // Planet.Model.Network.Protobuf.Event.Friendship, which the using directive
                    // for the Event namespace does not import on its own.
                    protoEvent = new Event.Friendship.FindUserSucceededEvent(message);
                    break;
                case protocol.pMessage.Type.FRIEND_CHAT_EVENT:
                    protoEvent = new Event.Friendship.FriendChatEvent(message);
                    break;
                case protocol.pMessage.Type.FRIEND_LIST_EVENT:
                    protoEvent = new Event.Friendship.FriendListEvent(message);
                    break;
                case protocol.pMessage.Type.FRIENDSHIP_CANCELLED_EVENT:
                    protoEvent = new Event.Friendship.FriendshipCancelledEvent(message);
                    break;
                case protocol.pMessage.Type.FRIENDSHIP_REQUEST_EVENT:
                    protoEvent = new Event.Friendship.FriendshipRequestEvent(message);
                    break;
                case protocol.pMessage.Type.FRIEND_UPDATED_EVENT:
                    protoEvent = new Event.Friendship.FriendUpdatedEvent(message);
                    break;
                case protocol.pMessage.Type.FRIENDSHIP_REPLY_EVENT:
                    protoEvent = new Event.Friendship.FriendshipReplyEvent(message);
                    break;
                // BulkBlockUpdatesEvent passes the chunk position and the is_stopped flag. Unlike
                // ChunkDataEvent, it inherits the base priority and task type.
                case protocol.pMessage.Type.BULK_BLOCK_UPDATES_EVENT:
                    protoEvent = new BulkBlockUpdatesEvent(message);
                    break;
                // ACTION_SUCCEEDED_EVENT sits far from ACTION_FAILED_EVENT. The order of cases has
                // no effect on which one matches.
                case protocol.pMessage.Type.ACTION_SUCCEEDED_EVENT:
                    protoEvent = new ActionSucceededEvent(message);
                    break;
                case protocol.pMessage.Type.RENTED_CHUNKS_EVENT:
                    protoEvent = new RentedChunksEvent(message);
                    break;
                case protocol.pMessage.Type.PLAYER_LIST_EVENT:
                    protoEvent = new PlayerListEvent(message);
                    break;
                case protocol.pMessage.Type.ROOM_LIST_EVENT:
                    protoEvent = new RoomListEvent(message);
                    break;
                // FoundRoomsEvent passes the rooms collection; its text form reports only the
                // count.
                case protocol.pMessage.Type.FOUND_ROOM_LIST_EVENT:
                    protoEvent = new FoundRoomsEvent(message);
                    break;
                case protocol.pMessage.Type.ROOM_CREATED_EVENT:
                    protoEvent = new RoomCreatedEvent(message);
                    break;
                case protocol.pMessage.Type.SHOP_DATA_EVENT:
                    protoEvent = new ShopDataEvent(message);
                    break;
                // Store purchases (PURCHASE_*) have their own wrappers, separate from the INAPP_*
                // types handled above.
                case protocol.pMessage.Type.PURCHASE_FAILED_EVENT:
                    protoEvent = new PurchaseFailedEvent(message);
                    break;
                case protocol.pMessage.Type.PURCHASE_SUCCEEDED_EVENT:
                    protoEvent = new PurchaseSucceededEvent(message);
                    break;
                case protocol.pMessage.Type.TASK_UPDATED_EVENT:
                    protoEvent = new TaskUpdatedEvent(message);
                    break;
                // Any type without a case throws ArgumentOutOfRangeException with text that
                // includes the type. ProtoEventParser catches this in its general handler, logs it
                // and returns null.
                default:
                    throw new ArgumentOutOfRangeException($"Event: {message.type} not supported");
            }
            // Reached only after a case has assigned a newly built wrapper, so the result is never
            // null.
            return protoEvent;
        }
    }
}
