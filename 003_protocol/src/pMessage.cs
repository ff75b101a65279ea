#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace protocol
{
    /// <summary>
    /// One message between client and server: its type, and the field of that type filled in.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"pMessage")]
    public class pMessage : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// What a message carries; the field of that name holds it.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"Type")]
        public enum Type
        {
            /// <summary>
            /// Its number is also the protocol version the client announces: ApplicationManager sends
            /// (int)SETUP_PROTOCOL_ACTION and ProcessActionService sends 82.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"SETUP_PROTOCOL_ACTION", Value = 82)]
            SETUP_PROTOCOL_ACTION = 82,
            /// <summary>
            /// Each ProtoEnum Value equals the C# value, so (int)type is the wire value; keep the
            /// two equal. Most members sit one below their payload's field number: LOGIN_ACTION 2
            /// uses login_action, field 3. SETUP_PROTOCOL_ACTION (82, field 2),
            /// FOUND_ROOM_LIST_EVENT (1, field 83) and LIST_PLAYERS_ACTION (153, field 138) do not
            /// follow that. Map a type to its field by name, not by adding one. The values run 1 to
            /// 153, each used once, and none is 0.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"LOGIN_ACTION", Value = 2)]
            LOGIN_ACTION = 2,
            [global::ProtoBuf.ProtoEnum(Name = @"REGISTER_ACTION", Value = 3)]
            REGISTER_ACTION = 3,
            [global::ProtoBuf.ProtoEnum(Name = @"RESTORE_USER_SESSION_ACTION", Value = 4)]
            RESTORE_USER_SESSION_ACTION = 4,
            [global::ProtoBuf.ProtoEnum(Name = @"LOGOUT_ACTION", Value = 5)]
            LOGOUT_ACTION = 5,
            [global::ProtoBuf.ProtoEnum(Name = @"DISCONNECT_ACTION", Value = 6)]
            DISCONNECT_ACTION = 6,
            [global::ProtoBuf.ProtoEnum(Name = @"PING_ACTION", Value = 7)]
            PING_ACTION = 7,
            [global::ProtoBuf.ProtoEnum(Name = @"ACTIVATE_PLAYER_ACTION", Value = 8)]
            ACTIVATE_PLAYER_ACTION = 8,
            [global::ProtoBuf.ProtoEnum(Name = @"DEACTIVATE_PLAYER_ACTION", Value = 9)]
            DEACTIVATE_PLAYER_ACTION = 9,
            [global::ProtoBuf.ProtoEnum(Name = @"UPDATE_USER_ACCOUNT_ACTION", Value = 10)]
            UPDATE_USER_ACCOUNT_ACTION = 10,
            [global::ProtoBuf.ProtoEnum(Name = @"CHANGE_PASSWORD_ACTION", Value = 11)]
            CHANGE_PASSWORD_ACTION = 11,
            [global::ProtoBuf.ProtoEnum(Name = @"RESET_PASSWORD_ACTION", Value = 12)]
            RESET_PASSWORD_ACTION = 12,
            [global::ProtoBuf.ProtoEnum(Name = @"JOIN_MAP_ACTION", Value = 13)]
            JOIN_MAP_ACTION = 13,
            [global::ProtoBuf.ProtoEnum(Name = @"LEAVE_MAP_ACTION", Value = 14)]
            LEAVE_MAP_ACTION = 14,
            [global::ProtoBuf.ProtoEnum(Name = @"PLAYER_MOVE_ACTION", Value = 15)]
            PLAYER_MOVE_ACTION = 15,
            [global::ProtoBuf.ProtoEnum(Name = @"TELEPORT_ACTION", Value = 16)]
            TELEPORT_ACTION = 16,
            [global::ProtoBuf.ProtoEnum(Name = @"SUBSCRIBE_CHUNKS_ACTION", Value = 17)]
            SUBSCRIBE_CHUNKS_ACTION = 17,
            [global::ProtoBuf.ProtoEnum(Name = @"UNSUBSCRIBE_CHUNKS_ACTION", Value = 18)]
            UNSUBSCRIBE_CHUNKS_ACTION = 18,
            [global::ProtoBuf.ProtoEnum(Name = @"PUT_BLOCK_ACTION", Value = 19)]
            PUT_BLOCK_ACTION = 19,
            [global::ProtoBuf.ProtoEnum(Name = @"USE_BLOCK_ACTION", Value = 20)]
            USE_BLOCK_ACTION = 20,
            [global::ProtoBuf.ProtoEnum(Name = @"HAND_ACTION", Value = 21)]
            HAND_ACTION = 21,
            [global::ProtoBuf.ProtoEnum(Name = @"HIT_ENTITY_ACTION", Value = 22)]
            HIT_ENTITY_ACTION = 22,
            [global::ProtoBuf.ProtoEnum(Name = @"SHOOT_ACTION", Value = 23)]
            SHOOT_ACTION = 23,
            [global::ProtoBuf.ProtoEnum(Name = @"APPLY_ITEM_TO_BLOCK_ACTION", Value = 24)]
            APPLY_ITEM_TO_BLOCK_ACTION = 24,
            [global::ProtoBuf.ProtoEnum(Name = @"APPLY_ITEM_TO_ENTITY_ACTION", Value = 25)]
            APPLY_ITEM_TO_ENTITY_ACTION = 25,
            [global::ProtoBuf.ProtoEnum(Name = @"ENTITY_COMMAND_ACTION", Value = 26)]
            ENTITY_COMMAND_ACTION = 26,
            [global::ProtoBuf.ProtoEnum(Name = @"CONSUME_HAND_ITEM_ACTION", Value = 27)]
            CONSUME_HAND_ITEM_ACTION = 27,
            [global::ProtoBuf.ProtoEnum(Name = @"CHANGE_ARMOR_ACTION", Value = 28)]
            CHANGE_ARMOR_ACTION = 28,
            [global::ProtoBuf.ProtoEnum(Name = @"UPDATE_HOTBAR_ACTION", Value = 29)]
            UPDATE_HOTBAR_ACTION = 29,
            [global::ProtoBuf.ProtoEnum(Name = @"OPEN_BLOCK_ENTITY_ACTION", Value = 30)]
            OPEN_BLOCK_ENTITY_ACTION = 30,
            [global::ProtoBuf.ProtoEnum(Name = @"CLOSE_BLOCK_ENTITY_ACTION", Value = 31)]
            CLOSE_BLOCK_ENTITY_ACTION = 31,
            [global::ProtoBuf.ProtoEnum(Name = @"MOVE_INVENTORY_ITEM_ACTION", Value = 32)]
            MOVE_INVENTORY_ITEM_ACTION = 32,
            [global::ProtoBuf.ProtoEnum(Name = @"MOVE_PRIVATE_CHEST_ITEM_ACTION", Value = 33)]
            MOVE_PRIVATE_CHEST_ITEM_ACTION = 33,
            [global::ProtoBuf.ProtoEnum(Name = @"PICK_ITEM_ACTION", Value = 34)]
            PICK_ITEM_ACTION = 34,
            [global::ProtoBuf.ProtoEnum(Name = @"DROP_ITEM_ACTION", Value = 35)]
            DROP_ITEM_ACTION = 35,
            [global::ProtoBuf.ProtoEnum(Name = @"CRAFT_ITEM_ACTION", Value = 36)]
            CRAFT_ITEM_ACTION = 36,
            [global::ProtoBuf.ProtoEnum(Name = @"RESPAWN_ACTION", Value = 37)]
            RESPAWN_ACTION = 37,
            [global::ProtoBuf.ProtoEnum(Name = @"SUICIDE_ACTION", Value = 38)]
            SUICIDE_ACTION = 38,
            [global::ProtoBuf.ProtoEnum(Name = @"CHAT_ACTION", Value = 39)]
            CHAT_ACTION = 39,
            [global::ProtoBuf.ProtoEnum(Name = @"CREATE_ROOM_ACTION", Value = 40)]
            CREATE_ROOM_ACTION = 40,
            [global::ProtoBuf.ProtoEnum(Name = @"EDIT_ROOM_ACTION", Value = 41)]
            EDIT_ROOM_ACTION = 41,
            [global::ProtoBuf.ProtoEnum(Name = @"DELETE_ROOM_ACTION", Value = 42)]
            DELETE_ROOM_ACTION = 42,
            [global::ProtoBuf.ProtoEnum(Name = @"RATE_ROOM_ACTION", Value = 43)]
            RATE_ROOM_ACTION = 43,
            [global::ProtoBuf.ProtoEnum(Name = @"LIST_ROOMS_ACTION", Value = 44)]
            LIST_ROOMS_ACTION = 44,
            [global::ProtoBuf.ProtoEnum(Name = @"FIND_ROOMS_ACTION", Value = 45)]
            FIND_ROOMS_ACTION = 45,
            [global::ProtoBuf.ProtoEnum(Name = @"GET_MAP_REGIONS_ACTION", Value = 46)]
            GET_MAP_REGIONS_ACTION = 46,
            [global::ProtoBuf.ProtoEnum(Name = @"RENT_CHUNKS_ACTION", Value = 47)]
            RENT_CHUNKS_ACTION = 47,
            [global::ProtoBuf.ProtoEnum(Name = @"SET_CHUNK_TITLE_ACTION", Value = 48)]
            SET_CHUNK_TITLE_ACTION = 48,
            [global::ProtoBuf.ProtoEnum(Name = @"CLEANUP_RENTED_CHUNKS_ACTION", Value = 49)]
            CLEANUP_RENTED_CHUNKS_ACTION = 49,
            [global::ProtoBuf.ProtoEnum(Name = @"GET_SHOP_DATA_ACTION", Value = 50)]
            GET_SHOP_DATA_ACTION = 50,
            [global::ProtoBuf.ProtoEnum(Name = @"PURCHASE_ACTION", Value = 51)]
            PURCHASE_ACTION = 51,
            [global::ProtoBuf.ProtoEnum(Name = @"GOOGLE_PLAY_INAPP_ACTION", Value = 52)]
            GOOGLE_PLAY_INAPP_ACTION = 52,
            [global::ProtoBuf.ProtoEnum(Name = @"APP_STORE_INAPP_ACTION", Value = 53)]
            APP_STORE_INAPP_ACTION = 53,
            [global::ProtoBuf.ProtoEnum(Name = @"AMAZON_INAPP_ACTION", Value = 54)]
            AMAZON_INAPP_ACTION = 54,
            [global::ProtoBuf.ProtoEnum(Name = @"REWARD_TASK_ACTION", Value = 55)]
            REWARD_TASK_ACTION = 55,
            [global::ProtoBuf.ProtoEnum(Name = @"FIND_USER_ACTION", Value = 56)]
            FIND_USER_ACTION = 56,
            [global::ProtoBuf.ProtoEnum(Name = @"FRIENDSHIP_REQUEST_ACTION", Value = 57)]
            FRIENDSHIP_REQUEST_ACTION = 57,
            [global::ProtoBuf.ProtoEnum(Name = @"FRIENDSHIP_REPLY_ACTION", Value = 58)]
            FRIENDSHIP_REPLY_ACTION = 58,
            [global::ProtoBuf.ProtoEnum(Name = @"CANCEL_FRIENDSHIP_ACTION", Value = 59)]
            CANCEL_FRIENDSHIP_ACTION = 59,
            [global::ProtoBuf.ProtoEnum(Name = @"CHANGE_FRIEND_PERMISSIONS_ACTION", Value = 60)]
            CHANGE_FRIEND_PERMISSIONS_ACTION = 60,
            /// <summary>
            /// FRIEND_CHAT_ACTION is the last action with a payload field, friend_chat_action at
            /// field 62.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"FRIEND_CHAT_ACTION", Value = 61)]
            FRIEND_CHAT_ACTION = 61,
            /// <summary>
            /// Events start here at 62, with payloads from field 63 on. Actions and events share
            /// this one enum and one message class, so a reader tells the direction only by the
            /// type.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"SETUP_PROTOCOL_SUCCEEDED_EVENT", Value = 62)]
            SETUP_PROTOCOL_SUCCEEDED_EVENT = 62,
            [global::ProtoBuf.ProtoEnum(Name = @"SETUP_PROTOCOL_FAILED_EVENT", Value = 63)]
            SETUP_PROTOCOL_FAILED_EVENT = 63,
            [global::ProtoBuf.ProtoEnum(Name = @"LOGIN_SUCCEEDED_EVENT", Value = 64)]
            LOGIN_SUCCEEDED_EVENT = 64,
            [global::ProtoBuf.ProtoEnum(Name = @"LOGIN_FAILED_EVENT", Value = 65)]
            LOGIN_FAILED_EVENT = 65,
            [global::ProtoBuf.ProtoEnum(Name = @"REGISTER_SUCCEEDED_EVENT", Value = 66)]
            REGISTER_SUCCEEDED_EVENT = 66,
            [global::ProtoBuf.ProtoEnum(Name = @"REGISTER_FAILED_EVENT", Value = 67)]
            REGISTER_FAILED_EVENT = 67,
            [global::ProtoBuf.ProtoEnum(Name = @"RESTORE_USER_SESSION_SUCCEEDED_EVENT", Value = 68)]
            RESTORE_USER_SESSION_SUCCEEDED_EVENT = 68,
            [global::ProtoBuf.ProtoEnum(Name = @"RESTORE_USER_SESSION_FAILED_EVENT", Value = 69)]
            RESTORE_USER_SESSION_FAILED_EVENT = 69,
            [global::ProtoBuf.ProtoEnum(Name = @"REMOTE_LOGOUT_EVENT", Value = 70)]
            REMOTE_LOGOUT_EVENT = 70,
            [global::ProtoBuf.ProtoEnum(Name = @"PING_EVENT", Value = 71)]
            PING_EVENT = 71,
            [global::ProtoBuf.ProtoEnum(Name = @"ACTION_SUCCEEDED_EVENT", Value = 72)]
            ACTION_SUCCEEDED_EVENT = 72,
            [global::ProtoBuf.ProtoEnum(Name = @"ACTION_FAILED_EVENT", Value = 73)]
            ACTION_FAILED_EVENT = 73,
            [global::ProtoBuf.ProtoEnum(Name = @"USER_ACCOUNT_UPDATED_EVENT", Value = 74)]
            USER_ACCOUNT_UPDATED_EVENT = 74,
            [global::ProtoBuf.ProtoEnum(Name = @"NICKNAME_CORRECTED_EVENT", Value = 75)]
            NICKNAME_CORRECTED_EVENT = 75,
            [global::ProtoBuf.ProtoEnum(Name = @"NOTIFICATION_MESSAGE_EVENT", Value = 76)]
            NOTIFICATION_MESSAGE_EVENT = 76,
            [global::ProtoBuf.ProtoEnum(Name = @"BONUS_GRANTED_EVENT", Value = 77)]
            BONUS_GRANTED_EVENT = 77,
            [global::ProtoBuf.ProtoEnum(Name = @"TASK_UPDATED_EVENT", Value = 78)]
            TASK_UPDATED_EVENT = 78,
            [global::ProtoBuf.ProtoEnum(Name = @"ROOM_DATA_EVENT", Value = 79)]
            ROOM_DATA_EVENT = 79,
            [global::ProtoBuf.ProtoEnum(Name = @"ROOM_CREATED_EVENT", Value = 80)]
            ROOM_CREATED_EVENT = 80,
            [global::ProtoBuf.ProtoEnum(Name = @"ROOM_LIST_EVENT", Value = 81)]
            ROOM_LIST_EVENT = 81,
            /// <summary>
            /// The value 1 sits out of order among values 81 to 83. Its payload,
            /// found_room_list_event, is still at field 83, next to room_list_event at 82. Changing
            /// this value or SETUP_PROTOCOL_ACTION's 82 changes what every peer reads.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"FOUND_ROOM_LIST_EVENT", Value = 1)]
            FOUND_ROOM_LIST_EVENT = 1,
            [global::ProtoBuf.ProtoEnum(Name = @"JOIN_MAP_FAILED_EVENT", Value = 83)]
            JOIN_MAP_FAILED_EVENT = 83,
            [global::ProtoBuf.ProtoEnum(Name = @"LEAVE_MAP_FAILED_EVENT", Value = 84)]
            LEAVE_MAP_FAILED_EVENT = 84,
            [global::ProtoBuf.ProtoEnum(Name = @"MAP_LEFT_EVENT", Value = 85)]
            MAP_LEFT_EVENT = 85,
            [global::ProtoBuf.ProtoEnum(Name = @"MAP_REGIONS_EVENT", Value = 86)]
            MAP_REGIONS_EVENT = 86,
            [global::ProtoBuf.ProtoEnum(Name = @"CHUNK_DATA_EVENT", Value = 87)]
            CHUNK_DATA_EVENT = 87,
            [global::ProtoBuf.ProtoEnum(Name = @"BULK_BLOCK_UPDATES_EVENT", Value = 88)]
            BULK_BLOCK_UPDATES_EVENT = 88,
            [global::ProtoBuf.ProtoEnum(Name = @"SUBSCRIBE_CHUNKS_FAILED_EVENT", Value = 89)]
            SUBSCRIBE_CHUNKS_FAILED_EVENT = 89,
            [global::ProtoBuf.ProtoEnum(Name = @"UNSUBSCRIBE_CHUNKS_FAILED_EVENT", Value = 90)]
            UNSUBSCRIBE_CHUNKS_FAILED_EVENT = 90,
            [global::ProtoBuf.ProtoEnum(Name = @"PUT_BLOCK_EVENT", Value = 91)]
            PUT_BLOCK_EVENT = 91,
            [global::ProtoBuf.ProtoEnum(Name = @"PUT_BLOCK_FAILED_EVENT", Value = 92)]
            PUT_BLOCK_FAILED_EVENT = 92,
            [global::ProtoBuf.ProtoEnum(Name = @"USE_BLOCK_FAILED_EVENT", Value = 93)]
            USE_BLOCK_FAILED_EVENT = 93,
            [global::ProtoBuf.ProtoEnum(Name = @"PLAYER_MOVE_EVENT", Value = 94)]
            PLAYER_MOVE_EVENT = 94,
            [global::ProtoBuf.ProtoEnum(Name = @"PLAYER_MOVE_FAILED_EVENT", Value = 95)]
            PLAYER_MOVE_FAILED_EVENT = 95,
            [global::ProtoBuf.ProtoEnum(Name = @"POSITION_CHANGED_EVENT", Value = 96)]
            POSITION_CHANGED_EVENT = 96,
            [global::ProtoBuf.ProtoEnum(Name = @"TELEPORT_SUCCEEDED_EVENT", Value = 97)]
            TELEPORT_SUCCEEDED_EVENT = 97,
            [global::ProtoBuf.ProtoEnum(Name = @"TELEPORT_FAILED_EVENT", Value = 98)]
            TELEPORT_FAILED_EVENT = 98,
            [global::ProtoBuf.ProtoEnum(Name = @"PLAYER_UPDATED_EVENT", Value = 99)]
            PLAYER_UPDATED_EVENT = 99,
            [global::ProtoBuf.ProtoEnum(Name = @"MY_PLAYER_UPDATED_EVENT", Value = 100)]
            MY_PLAYER_UPDATED_EVENT = 100,
            [global::ProtoBuf.ProtoEnum(Name = @"PLAYER_REMOVED_EVENT", Value = 101)]
            PLAYER_REMOVED_EVENT = 101,
            [global::ProtoBuf.ProtoEnum(Name = @"PLAYER_LIST_EVENT", Value = 102)]
            PLAYER_LIST_EVENT = 102,
            [global::ProtoBuf.ProtoEnum(Name = @"HAND_EVENT", Value = 103)]
            HAND_EVENT = 103,
            [global::ProtoBuf.ProtoEnum(Name = @"HAND_ACTION_FAILED_EVENT", Value = 104)]
            HAND_ACTION_FAILED_EVENT = 104,
            [global::ProtoBuf.ProtoEnum(Name = @"CHAT_EVENT", Value = 105)]
            CHAT_EVENT = 105,
            [global::ProtoBuf.ProtoEnum(Name = @"CHAT_FAILED_EVENT", Value = 106)]
            CHAT_FAILED_EVENT = 106,
            [global::ProtoBuf.ProtoEnum(Name = @"MAP_ENTITY_UPDATED_EVENT", Value = 107)]
            MAP_ENTITY_UPDATED_EVENT = 107,
            [global::ProtoBuf.ProtoEnum(Name = @"MAP_ENTITY_REMOVED_EVENT", Value = 108)]
            MAP_ENTITY_REMOVED_EVENT = 108,
            [global::ProtoBuf.ProtoEnum(Name = @"ENTITY_DAMAGED_EVENT", Value = 109)]
            ENTITY_DAMAGED_EVENT = 109,
            [global::ProtoBuf.ProtoEnum(Name = @"EXPLOSION_EVENT", Value = 110)]
            EXPLOSION_EVENT = 110,
            [global::ProtoBuf.ProtoEnum(Name = @"SPLASH_EVENT", Value = 111)]
            SPLASH_EVENT = 111,
            [global::ProtoBuf.ProtoEnum(Name = @"BLOCK_ENTITY_OPENED_EVENT", Value = 112)]
            BLOCK_ENTITY_OPENED_EVENT = 112,
            [global::ProtoBuf.ProtoEnum(Name = @"BLOCK_ENTITY_UPDATED_EVENT", Value = 113)]
            BLOCK_ENTITY_UPDATED_EVENT = 113,
            [global::ProtoBuf.ProtoEnum(Name = @"OPEN_BLOCK_ENTITY_FAILED_EVENT", Value = 114)]
            OPEN_BLOCK_ENTITY_FAILED_EVENT = 114,
            [global::ProtoBuf.ProtoEnum(Name = @"INVENTORY_UPDATED_EVENT", Value = 115)]
            INVENTORY_UPDATED_EVENT = 115,
            [global::ProtoBuf.ProtoEnum(Name = @"PRIVATE_CHEST_UPDATED_EVENT", Value = 116)]
            PRIVATE_CHEST_UPDATED_EVENT = 116,
            [global::ProtoBuf.ProtoEnum(Name = @"MOVE_INVENTORY_ITEM_FAILED_EVENT", Value = 117)]
            MOVE_INVENTORY_ITEM_FAILED_EVENT = 117,
            [global::ProtoBuf.ProtoEnum(Name = @"PICK_ITEM_FAILED_EVENT", Value = 118)]
            PICK_ITEM_FAILED_EVENT = 118,
            [global::ProtoBuf.ProtoEnum(Name = @"CRAFTING_FAILED_EVENT", Value = 119)]
            CRAFTING_FAILED_EVENT = 119,
            [global::ProtoBuf.ProtoEnum(Name = @"RENTED_CHUNKS_EVENT", Value = 120)]
            RENTED_CHUNKS_EVENT = 120,
            [global::ProtoBuf.ProtoEnum(Name = @"RENT_CHUNKS_FAILED_EVENT", Value = 121)]
            RENT_CHUNKS_FAILED_EVENT = 121,
            [global::ProtoBuf.ProtoEnum(Name = @"SET_CHUNK_TITLE_FAILED_EVENT", Value = 122)]
            SET_CHUNK_TITLE_FAILED_EVENT = 122,
            [global::ProtoBuf.ProtoEnum(Name = @"SHOP_DATA_EVENT", Value = 123)]
            SHOP_DATA_EVENT = 123,
            [global::ProtoBuf.ProtoEnum(Name = @"PURCHASE_SUCCEEDED_EVENT", Value = 124)]
            PURCHASE_SUCCEEDED_EVENT = 124,
            [global::ProtoBuf.ProtoEnum(Name = @"PURCHASE_FAILED_EVENT", Value = 125)]
            PURCHASE_FAILED_EVENT = 125,
            [global::ProtoBuf.ProtoEnum(Name = @"INAPP_SUCCEEDED_EVENT", Value = 126)]
            INAPP_SUCCEEDED_EVENT = 126,
            [global::ProtoBuf.ProtoEnum(Name = @"INAPP_FAILED_EVENT", Value = 127)]
            INAPP_FAILED_EVENT = 127,
            /// <summary>
            /// This is the first value that needs a two-byte varint. 127 encodes as one byte, and
            /// 128 as 0x80 0x01.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"INAPPS_UPDATED_EVENT", Value = 128)]
            INAPPS_UPDATED_EVENT = 128,
            [global::ProtoBuf.ProtoEnum(Name = @"REWARD_TASK_SUCCEEDED_EVENT", Value = 129)]
            REWARD_TASK_SUCCEEDED_EVENT = 129,
            [global::ProtoBuf.ProtoEnum(Name = @"FIND_USER_SUCCEEDED_EVENT", Value = 130)]
            FIND_USER_SUCCEEDED_EVENT = 130,
            [global::ProtoBuf.ProtoEnum(Name = @"FRIEND_LIST_EVENT", Value = 131)]
            FRIEND_LIST_EVENT = 131,
            [global::ProtoBuf.ProtoEnum(Name = @"FRIEND_UPDATED_EVENT", Value = 132)]
            FRIEND_UPDATED_EVENT = 132,
            [global::ProtoBuf.ProtoEnum(Name = @"FRIENDSHIP_REQUEST_EVENT", Value = 133)]
            FRIENDSHIP_REQUEST_EVENT = 133,
            [global::ProtoBuf.ProtoEnum(Name = @"FRIENDSHIP_REPLY_EVENT", Value = 134)]
            FRIENDSHIP_REPLY_EVENT = 134,
            [global::ProtoBuf.ProtoEnum(Name = @"FRIENDSHIP_CANCELLED_EVENT", Value = 135)]
            FRIENDSHIP_CANCELLED_EVENT = 135,
            [global::ProtoBuf.ProtoEnum(Name = @"FRIEND_CHAT_EVENT", Value = 136)]
            FRIEND_CHAT_EVENT = 136,
            /// <summary>
            /// Values 137 to 140 have no payload field in this class, so a message of these types
            /// carries its type alone. Field 138, which adding one would give
            /// CRAFTING_SUCCEEDED_EVENT, belongs to list_players_action.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"CRAFTING_SUCCEEDED_EVENT", Value = 137)]
            CRAFTING_SUCCEEDED_EVENT = 137,
            [global::ProtoBuf.ProtoEnum(Name = @"LOGOUT_SUCCEEDED_EVENT", Value = 138)]
            LOGOUT_SUCCEEDED_EVENT = 138,
            [global::ProtoBuf.ProtoEnum(Name = @"RENT_CHUNKS_SUCCEEDED_EVENT", Value = 139)]
            RENT_CHUNKS_SUCCEEDED_EVENT = 139,
            [global::ProtoBuf.ProtoEnum(Name = @"SET_CHUNK_TITLE_SUCCEEDED_EVENT", Value = 140)]
            SET_CHUNK_TITLE_SUCCEEDED_EVENT = 140,
            /// <summary>
            /// From here to GARAGE_REMOVE_PLAYER_ACTION (152) no member has a payload field here
            /// either. These names also drop the _ACTION or _EVENT suffix in places.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"HEALTH_KEY_DOWN_ACTION", Value = 141)]
            HEALTH_KEY_DOWN_ACTION = 141,
            [global::ProtoBuf.ProtoEnum(Name = @"BREAK_BLOCK", Value = 142)]
            BREAK_BLOCK = 142,
            [global::ProtoBuf.ProtoEnum(Name = @"PLAYER_ANIMATION", Value = 143)]
            PLAYER_ANIMATION = 143,
            [global::ProtoBuf.ProtoEnum(Name = @"SET_SPAWN", Value = 144)]
            SET_SPAWN = 144,
            [global::ProtoBuf.ProtoEnum(Name = @"START_DIGGING", Value = 145)]
            START_DIGGING = 145,
            [global::ProtoBuf.ProtoEnum(Name = @"STOP_DIGGING", Value = 146)]
            STOP_DIGGING = 146,
            [global::ProtoBuf.ProtoEnum(Name = @"REPORT_PLAYER", Value = 147)]
            REPORT_PLAYER = 147,
            [global::ProtoBuf.ProtoEnum(Name = @"GET_MAP_INFO", Value = 148)]
            GET_MAP_INFO = 148,
            [global::ProtoBuf.ProtoEnum(Name = @"PRIVATE_CHEST_CHANGE_PRIVACY_ACTION", Value = 149)]
            PRIVATE_CHEST_CHANGE_PRIVACY_ACTION = 149,
            [global::ProtoBuf.ProtoEnum(Name = @"GARAGE_ADD_PLAYER_ACTION", Value = 150)]
            GARAGE_ADD_PLAYER_ACTION = 150,
            [global::ProtoBuf.ProtoEnum(Name = @"GARAGE_LOCK_ACTION", Value = 151)]
            GARAGE_LOCK_ACTION = 151,
            [global::ProtoBuf.ProtoEnum(Name = @"GARAGE_REMOVE_PLAYER_ACTION", Value = 152)]
            GARAGE_REMOVE_PLAYER_ACTION = 152,
            /// <summary>
            /// The payload for this type is list_players_action at field 138, not 154.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"LIST_PLAYERS_ACTION", Value = 153)]
            LIST_PLAYERS_ACTION = 153
        }

        /// <summary>
        /// With no value set, a new pMessage holds 0, which no member names. Set type before
        /// sending.
        /// </summary>
        private pMessage.Type _type;
        /// <summary>
        /// Because it is required, type is written on every message, even when it holds 0. Its key
        /// byte is 1&lt;&lt;3|0 = 0x08, so PING_ACTION goes out as 08 07, and INAPPS_UPDATED_EVENT
        /// (128) as 08 80 01.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public pMessage.Type type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// All payload fields share one rule. They are optional, start null, and a null field is
        /// not written. On read, an absent field stays null. Nothing here ties a payload to type:
        /// every non-null field is written. A reused pMessage keeps sending the payloads set
        /// earlier until they are set back to null. A reader that trusts type and finds its field
        /// null got a message with no payload for it.
        /// </summary>
        private pSetupProtocolAction _setup_protocol_action = null;
        /// <summary>
        /// Field numbers are the wire keys. Changing or reusing one breaks reading between peers
        /// built from different copies of this class, while renaming the property or its Name
        /// leaves the bytes unchanged.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"setup_protocol_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pSetupProtocolAction setup_protocol_action
        {
            get { return _setup_protocol_action; }
            set { _setup_protocol_action = value; }
        }

        private pLoginAction _login_action = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"login_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pLoginAction login_action
        {
            get { return _login_action; }
            set { _login_action = value; }
        }

        private pRegisterAction _register_action = null;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"register_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pRegisterAction register_action
        {
            get { return _register_action; }
            set { _register_action = value; }
        }

        private pRestoreUserSessionAction _restore_user_session_action = null;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"restore_user_session_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pRestoreUserSessionAction restore_user_session_action
        {
            get { return _restore_user_session_action; }
            set { _restore_user_session_action = value; }
        }

        private pLogoutAction _logout_action = null;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"logout_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pLogoutAction logout_action
        {
            get { return _logout_action; }
            set { _logout_action = value; }
        }

        private pDisconnectAction _disconnect_action = null;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"disconnect_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pDisconnectAction disconnect_action
        {
            get { return _disconnect_action; }
            set { _disconnect_action = value; }
        }

        private pPingAction _ping_action = null;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"ping_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pPingAction ping_action
        {
            get { return _ping_action; }
            set { _ping_action = value; }
        }

        private pActivatePlayerAction _activatePlayerAction = null;
        /// <summary>
        /// Name uses a different style from its neighbours. Only the number 9 goes on the wire, so
        /// this matters to schema output, not to the encoding.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"activatePlayerAction", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pActivatePlayerAction activatePlayerAction
        {
            get { return _activatePlayerAction; }
            set { _activatePlayerAction = value; }
        }

        private pDeactivatePlayerAction _deactivatePlayerAction = null;
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"deactivatePlayerAction", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pDeactivatePlayerAction deactivatePlayerAction
        {
            get { return _deactivatePlayerAction; }
            set { _deactivatePlayerAction = value; }
        }

        private pUpdateUserAccountAction _update_user_account_action = null;
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"update_user_account_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pUpdateUserAccountAction update_user_account_action
        {
            get { return _update_user_account_action; }
            set { _update_user_account_action = value; }
        }

        private pChangePasswordAction _change_password_action = null;
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"change_password_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pChangePasswordAction change_password_action
        {
            get { return _change_password_action; }
            set { _change_password_action = value; }
        }

        private pResetPasswordAction _reset_password_action = null;
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"reset_password_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pResetPasswordAction reset_password_action
        {
            get { return _reset_password_action; }
            set { _reset_password_action = value; }
        }

        private pJoinMapAction _join_map_action = null;
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"join_map_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pJoinMapAction join_map_action
        {
            get { return _join_map_action; }
            set { _join_map_action = value; }
        }

        private pLeaveMapAction _leave_map_action = null;
        /// <summary>
        /// Field 15 is the last one whose key fits in one byte: 15&lt;&lt;3|2 = 122, below 128.
        /// </summary>
        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = @"leave_map_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pLeaveMapAction leave_map_action
        {
            get { return _leave_map_action; }
            set { _leave_map_action = value; }
        }

        private pPlayerMoveAction _player_move_action = null;
        /// <summary>
        /// From field 16 on, keys take two bytes: 16&lt;&lt;3|2 = 130, which encodes as 0x82 0x01.
        /// Every payload from here up costs one extra byte per message.
        /// </summary>
        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name = @"player_move_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pPlayerMoveAction player_move_action
        {
            get { return _player_move_action; }
            set { _player_move_action = value; }
        }

        private pTeleportAction _teleport_action = null;
        [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name = @"teleport_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pTeleportAction teleport_action
        {
            get { return _teleport_action; }
            set { _teleport_action = value; }
        }

        private pSubscribeChunksAction _subscribe_chunks_action = null;
        [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name = @"subscribe_chunks_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pSubscribeChunksAction subscribe_chunks_action
        {
            get { return _subscribe_chunks_action; }
            set { _subscribe_chunks_action = value; }
        }

        private pUnsubscribeChunksAction _unsubscribe_chunks_action = null;
        [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name = @"unsubscribe_chunks_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pUnsubscribeChunksAction unsubscribe_chunks_action
        {
            get { return _unsubscribe_chunks_action; }
            set { _unsubscribe_chunks_action = value; }
        }

        private pPutBlockAction _put_block_action = null;
        [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name = @"put_block_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pPutBlockAction put_block_action
        {
            get { return _put_block_action; }
            set { _put_block_action = value; }
        }

        private pUseBlockAction _use_block_action = null;
        [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name = @"use_block_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pUseBlockAction use_block_action
        {
            get { return _use_block_action; }
            set { _use_block_action = value; }
        }

        private pHandAction _hand_action = null;
        [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name = @"hand_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pHandAction hand_action
        {
            get { return _hand_action; }
            set { _hand_action = value; }
        }

        private pHitEntityAction _hit_entity_action = null;
        [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name = @"hit_entity_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pHitEntityAction hit_entity_action
        {
            get { return _hit_entity_action; }
            set { _hit_entity_action = value; }
        }

        private pShootAction _shoot_action = null;
        [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name = @"shoot_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pShootAction shoot_action
        {
            get { return _shoot_action; }
            set { _shoot_action = value; }
        }

        private pApplyItemToBlockAction _apply_item_to_block_action = null;
        [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name = @"apply_item_to_block_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pApplyItemToBlockAction apply_item_to_block_action
        {
            get { return _apply_item_to_block_action; }
            set { _apply_item_to_block_action = value; }
        }

        private pApplyItemToEntityAction _apply_item_to_entity_action = null;
        [global::ProtoBuf.ProtoMember(26, IsRequired = false, Name = @"apply_item_to_entity_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pApplyItemToEntityAction apply_item_to_entity_action
        {
            get { return _apply_item_to_entity_action; }
            set { _apply_item_to_entity_action = value; }
        }

        private pEntityCommandAction _entity_command_action = null;
        [global::ProtoBuf.ProtoMember(27, IsRequired = false, Name = @"entity_command_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pEntityCommandAction entity_command_action
        {
            get { return _entity_command_action; }
            set { _entity_command_action = value; }
        }

        private pConsumeHandItemAction _consume_hand_item_action = null;
        [global::ProtoBuf.ProtoMember(28, IsRequired = false, Name = @"consume_hand_item_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pConsumeHandItemAction consume_hand_item_action
        {
            get { return _consume_hand_item_action; }
            set { _consume_hand_item_action = value; }
        }

        private pChangeArmorAction _change_armor_action = null;
        [global::ProtoBuf.ProtoMember(29, IsRequired = false, Name = @"change_armor_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pChangeArmorAction change_armor_action
        {
            get { return _change_armor_action; }
            set { _change_armor_action = value; }
        }

        private pUpdateHotbarAction _update_hotbar_action = null;
        [global::ProtoBuf.ProtoMember(30, IsRequired = false, Name = @"update_hotbar_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pUpdateHotbarAction update_hotbar_action
        {
            get { return _update_hotbar_action; }
            set { _update_hotbar_action = value; }
        }

        private pOpenBlockEntityAction _open_block_entity_action = null;
        [global::ProtoBuf.ProtoMember(31, IsRequired = false, Name = @"open_block_entity_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pOpenBlockEntityAction open_block_entity_action
        {
            get { return _open_block_entity_action; }
            set { _open_block_entity_action = value; }
        }

        private pCloseBlockEntityAction _close_block_entity_action = null;
        [global::ProtoBuf.ProtoMember(32, IsRequired = false, Name = @"close_block_entity_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pCloseBlockEntityAction close_block_entity_action
        {
            get { return _close_block_entity_action; }
            set { _close_block_entity_action = value; }
        }

        private pMoveInventoryItemAction _move_inventory_item_action = null;
        [global::ProtoBuf.ProtoMember(33, IsRequired = false, Name = @"move_inventory_item_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pMoveInventoryItemAction move_inventory_item_action
        {
            get { return _move_inventory_item_action; }
            set { _move_inventory_item_action = value; }
        }

        private pMovePrivateChestItemAction _move_private_chest_item_action = null;
        [global::ProtoBuf.ProtoMember(34, IsRequired = false, Name = @"move_private_chest_item_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pMovePrivateChestItemAction move_private_chest_item_action
        {
            get { return _move_private_chest_item_action; }
            set { _move_private_chest_item_action = value; }
        }

        private pPickItemAction _pick_item_action = null;
        [global::ProtoBuf.ProtoMember(35, IsRequired = false, Name = @"pick_item_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pPickItemAction pick_item_action
        {
            get { return _pick_item_action; }
            set { _pick_item_action = value; }
        }

        private pDropItemAction _drop_item_action = null;
        [global::ProtoBuf.ProtoMember(36, IsRequired = false, Name = @"drop_item_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pDropItemAction drop_item_action
        {
            get { return _drop_item_action; }
            set { _drop_item_action = value; }
        }

        private pCraftItemAction _craft_item_action = null;
        [global::ProtoBuf.ProtoMember(37, IsRequired = false, Name = @"craft_item_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pCraftItemAction craft_item_action
        {
            get { return _craft_item_action; }
            set { _craft_item_action = value; }
        }

        private pRespawnAction _respawn_action = null;
        [global::ProtoBuf.ProtoMember(38, IsRequired = false, Name = @"respawn_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pRespawnAction respawn_action
        {
            get { return _respawn_action; }
            set { _respawn_action = value; }
        }

        private pSuicideAction _suicide_action = null;
        [global::ProtoBuf.ProtoMember(39, IsRequired = false, Name = @"suicide_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pSuicideAction suicide_action
        {
            get { return _suicide_action; }
            set { _suicide_action = value; }
        }

        private pChatAction _chat_action = null;
        [global::ProtoBuf.ProtoMember(40, IsRequired = false, Name = @"chat_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pChatAction chat_action
        {
            get { return _chat_action; }
            set { _chat_action = value; }
        }

        private pCreateRoomAction _create_room_action = null;
        [global::ProtoBuf.ProtoMember(41, IsRequired = false, Name = @"create_room_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pCreateRoomAction create_room_action
        {
            get { return _create_room_action; }
            set { _create_room_action = value; }
        }

        private pEditRoomAction _edit_room_action = null;
        [global::ProtoBuf.ProtoMember(42, IsRequired = false, Name = @"edit_room_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pEditRoomAction edit_room_action
        {
            get { return _edit_room_action; }
            set { _edit_room_action = value; }
        }

        private pDeleteRoomAction _delete_room_action = null;
        [global::ProtoBuf.ProtoMember(43, IsRequired = false, Name = @"delete_room_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pDeleteRoomAction delete_room_action
        {
            get { return _delete_room_action; }
            set { _delete_room_action = value; }
        }

        private pRateRoomAction _rate_room_action = null;
        [global::ProtoBuf.ProtoMember(44, IsRequired = false, Name = @"rate_room_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pRateRoomAction rate_room_action
        {
            get { return _rate_room_action; }
            set { _rate_room_action = value; }
        }

        private pListRoomsAction _list_rooms_action = null;
        [global::ProtoBuf.ProtoMember(45, IsRequired = false, Name = @"list_rooms_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pListRoomsAction list_rooms_action
        {
            get { return _list_rooms_action; }
            set { _list_rooms_action = value; }
        }

        private pFindRoomsAction _find_rooms_action = null;
        [global::ProtoBuf.ProtoMember(46, IsRequired = false, Name = @"find_rooms_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pFindRoomsAction find_rooms_action
        {
            get { return _find_rooms_action; }
            set { _find_rooms_action = value; }
        }

        private pGetMapRegionsAction _get_map_regions_action = null;
        [global::ProtoBuf.ProtoMember(47, IsRequired = false, Name = @"get_map_regions_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pGetMapRegionsAction get_map_regions_action
        {
            get { return _get_map_regions_action; }
            set { _get_map_regions_action = value; }
        }

        private pRentChunksAction _rent_chunks_action = null;
        [global::ProtoBuf.ProtoMember(48, IsRequired = false, Name = @"rent_chunks_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pRentChunksAction rent_chunks_action
        {
            get { return _rent_chunks_action; }
            set { _rent_chunks_action = value; }
        }

        private pSetChunkTitleAction _set_chunk_title_action = null;
        [global::ProtoBuf.ProtoMember(49, IsRequired = false, Name = @"set_chunk_title_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pSetChunkTitleAction set_chunk_title_action
        {
            get { return _set_chunk_title_action; }
            set { _set_chunk_title_action = value; }
        }

        private pCleanupRentedChunksAction _cleanup_rented_chunks_action = null;
        [global::ProtoBuf.ProtoMember(50, IsRequired = false, Name = @"cleanup_rented_chunks_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pCleanupRentedChunksAction cleanup_rented_chunks_action
        {
            get { return _cleanup_rented_chunks_action; }
            set { _cleanup_rented_chunks_action = value; }
        }

        private pGetShopDataAction _get_shop_data_action = null;
        [global::ProtoBuf.ProtoMember(51, IsRequired = false, Name = @"get_shop_data_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pGetShopDataAction get_shop_data_action
        {
            get { return _get_shop_data_action; }
            set { _get_shop_data_action = value; }
        }

        private pPurchaseAction _purchase_action = null;
        [global::ProtoBuf.ProtoMember(52, IsRequired = false, Name = @"purchase_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pPurchaseAction purchase_action
        {
            get { return _purchase_action; }
            set { _purchase_action = value; }
        }

        private pGooglePlayInappAction _google_play_inapp_action = null;
        [global::ProtoBuf.ProtoMember(53, IsRequired = false, Name = @"google_play_inapp_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pGooglePlayInappAction google_play_inapp_action
        {
            get { return _google_play_inapp_action; }
            set { _google_play_inapp_action = value; }
        }

        private pAppStoreInappAction _app_store_inapp_action = null;
        [global::ProtoBuf.ProtoMember(54, IsRequired = false, Name = @"app_store_inapp_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pAppStoreInappAction app_store_inapp_action
        {
            get { return _app_store_inapp_action; }
            set { _app_store_inapp_action = value; }
        }

        private pAmazonInappAction _amazon_inapp_action = null;
        [global::ProtoBuf.ProtoMember(55, IsRequired = false, Name = @"amazon_inapp_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pAmazonInappAction amazon_inapp_action
        {
            get { return _amazon_inapp_action; }
            set { _amazon_inapp_action = value; }
        }

        private pRewardTaskAction _reward_task_action = null;
        [global::ProtoBuf.ProtoMember(56, IsRequired = false, Name = @"reward_task_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pRewardTaskAction reward_task_action
        {
            get { return _reward_task_action; }
            set { _reward_task_action = value; }
        }

        private pFindUserAction _find_user_action = null;
        [global::ProtoBuf.ProtoMember(57, IsRequired = false, Name = @"find_user_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pFindUserAction find_user_action
        {
            get { return _find_user_action; }
            set { _find_user_action = value; }
        }

        private pFriendshipRequestAction _friendship_request_action = null;
        [global::ProtoBuf.ProtoMember(58, IsRequired = false, Name = @"friendship_request_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pFriendshipRequestAction friendship_request_action
        {
            get { return _friendship_request_action; }
            set { _friendship_request_action = value; }
        }

        private pFriendshipReplyAction _friendship_reply_action = null;
        [global::ProtoBuf.ProtoMember(59, IsRequired = false, Name = @"friendship_reply_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pFriendshipReplyAction friendship_reply_action
        {
            get { return _friendship_reply_action; }
            set { _friendship_reply_action = value; }
        }

        private pCancelFriendshipAction _cancel_friendship_action = null;
        [global::ProtoBuf.ProtoMember(60, IsRequired = false, Name = @"cancel_friendship_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pCancelFriendshipAction cancel_friendship_action
        {
            get { return _cancel_friendship_action; }
            set { _cancel_friendship_action = value; }
        }

        private pChangeFriendPermissionsAction _change_friend_permissions_action = null;
        [global::ProtoBuf.ProtoMember(61, IsRequired = false, Name = @"change_friend_permissions_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pChangeFriendPermissionsAction change_friend_permissions_action
        {
            get { return _change_friend_permissions_action; }
            set { _change_friend_permissions_action = value; }
        }

        private pFriendChatAction _friend_chat_action = null;
        /// <summary>
        /// This is the last action payload. It pairs with FRIEND_CHAT_ACTION (61).
        /// </summary>
        [global::ProtoBuf.ProtoMember(62, IsRequired = false, Name = @"friend_chat_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pFriendChatAction friend_chat_action
        {
            get { return _friend_chat_action; }
            set { _friend_chat_action = value; }
        }

        private pSetupProtocolSucceededEvent _setup_protocol_succeeded_event = null;
        /// <summary>
        /// This is the first event payload, at field 63. It pairs with
        /// SETUP_PROTOCOL_SUCCEEDED_EVENT (62).
        /// </summary>
        [global::ProtoBuf.ProtoMember(63, IsRequired = false, Name = @"setup_protocol_succeeded_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pSetupProtocolSucceededEvent setup_protocol_succeeded_event
        {
            get { return _setup_protocol_succeeded_event; }
            set { _setup_protocol_succeeded_event = value; }
        }

        private pSetupProtocolFailedEvent _setup_protocol_failed_event = null;
        [global::ProtoBuf.ProtoMember(64, IsRequired = false, Name = @"setup_protocol_failed_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pSetupProtocolFailedEvent setup_protocol_failed_event
        {
            get { return _setup_protocol_failed_event; }
            set { _setup_protocol_failed_event = value; }
        }

        private pLoginSucceededEvent _login_succeeded_event = null;
        [global::ProtoBuf.ProtoMember(65, IsRequired = false, Name = @"login_succeeded_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pLoginSucceededEvent login_succeeded_event
        {
            get { return _login_succeeded_event; }
            set { _login_succeeded_event = value; }
        }

        private pLoginFailedEvent _login_failed_event = null;
        [global::ProtoBuf.ProtoMember(66, IsRequired = false, Name = @"login_failed_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pLoginFailedEvent login_failed_event
        {
            get { return _login_failed_event; }
            set { _login_failed_event = value; }
        }

        private pRegisterSucceededEvent _register_succeeded_event = null;
        [global::ProtoBuf.ProtoMember(67, IsRequired = false, Name = @"register_succeeded_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pRegisterSucceededEvent register_succeeded_event
        {
            get { return _register_succeeded_event; }
            set { _register_succeeded_event = value; }
        }

        private pRegisterFailedEvent _register_failed_event = null;
        [global::ProtoBuf.ProtoMember(68, IsRequired = false, Name = @"register_failed_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pRegisterFailedEvent register_failed_event
        {
            get { return _register_failed_event; }
            set { _register_failed_event = value; }
        }

        private pRestoreUserSessionSucceededEvent _restore_user_session_succeeded_event = null;
        [global::ProtoBuf.ProtoMember(69, IsRequired = false, Name = @"restore_user_session_succeeded_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pRestoreUserSessionSucceededEvent restore_user_session_succeeded_event
        {
            get { return _restore_user_session_succeeded_event; }
            set { _restore_user_session_succeeded_event = value; }
        }

        private pRestoreUserSessionFailedEvent _restore_user_session_failed_event = null;
        [global::ProtoBuf.ProtoMember(70, IsRequired = false, Name = @"restore_user_session_failed_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pRestoreUserSessionFailedEvent restore_user_session_failed_event
        {
            get { return _restore_user_session_failed_event; }
            set { _restore_user_session_failed_event = value; }
        }

        private pRemoteLogoutEvent _remote_logout_event = null;
        [global::ProtoBuf.ProtoMember(71, IsRequired = false, Name = @"remote_logout_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pRemoteLogoutEvent remote_logout_event
        {
            get { return _remote_logout_event; }
            set { _remote_logout_event = value; }
        }

        private pPingEvent _ping_event = null;
        [global::ProtoBuf.ProtoMember(72, IsRequired = false, Name = @"ping_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pPingEvent ping_event
        {
            get { return _ping_event; }
            set { _ping_event = value; }
        }

        private pActionSucceededEvent _action_succeeded_event = null;
        [global::ProtoBuf.ProtoMember(73, IsRequired = false, Name = @"action_succeeded_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pActionSucceededEvent action_succeeded_event
        {
            get { return _action_succeeded_event; }
            set { _action_succeeded_event = value; }
        }

        private pActionFailedEvent _action_failed_event = null;
        [global::ProtoBuf.ProtoMember(74, IsRequired = false, Name = @"action_failed_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pActionFailedEvent action_failed_event
        {
            get { return _action_failed_event; }
            set { _action_failed_event = value; }
        }

        private pUserAccountUpdatedEvent _user_account_updated_event = null;
        [global::ProtoBuf.ProtoMember(75, IsRequired = false, Name = @"user_account_updated_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pUserAccountUpdatedEvent user_account_updated_event
        {
            get { return _user_account_updated_event; }
            set { _user_account_updated_event = value; }
        }

        private pNicknameCorrectedEvent _nickname_corrected_event = null;
        [global::ProtoBuf.ProtoMember(76, IsRequired = false, Name = @"nickname_corrected_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pNicknameCorrectedEvent nickname_corrected_event
        {
            get { return _nickname_corrected_event; }
            set { _nickname_corrected_event = value; }
        }

        private pNotificationMessageEvent _notification_message_event = null;
        [global::ProtoBuf.ProtoMember(77, IsRequired = false, Name = @"notification_message_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pNotificationMessageEvent notification_message_event
        {
            get { return _notification_message_event; }
            set { _notification_message_event = value; }
        }

        private pBonusGrantedEvent _bonus_granted_event = null;
        [global::ProtoBuf.ProtoMember(78, IsRequired = false, Name = @"bonus_granted_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pBonusGrantedEvent bonus_granted_event
        {
            get { return _bonus_granted_event; }
            set { _bonus_granted_event = value; }
        }

        private pTaskUpdatedEvent _task_updated_event = null;
        [global::ProtoBuf.ProtoMember(79, IsRequired = false, Name = @"task_updated_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pTaskUpdatedEvent task_updated_event
        {
            get { return _task_updated_event; }
            set { _task_updated_event = value; }
        }

        private pRoomDataEvent _room_data_event = null;
        [global::ProtoBuf.ProtoMember(80, IsRequired = false, Name = @"room_data_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pRoomDataEvent room_data_event
        {
            get { return _room_data_event; }
            set { _room_data_event = value; }
        }

        private pRoomCreatedEvent _room_created_event = null;
        [global::ProtoBuf.ProtoMember(81, IsRequired = false, Name = @"room_created_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pRoomCreatedEvent room_created_event
        {
            get { return _room_created_event; }
            set { _room_created_event = value; }
        }

        private pRoomListEvent _room_list_event = null;
        /// <summary>
        /// Field 82 pairs with ROOM_LIST_EVENT (81), not with SETUP_PROTOCOL_ACTION, whose value is
        /// 82.
        /// </summary>
        [global::ProtoBuf.ProtoMember(82, IsRequired = false, Name = @"room_list_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pRoomListEvent room_list_event
        {
            get { return _room_list_event; }
            set { _room_list_event = value; }
        }

        private pFoundRoomListEvent _found_room_list_event = null;
        /// <summary>
        /// Field 83 pairs with FOUND_ROOM_LIST_EVENT, whose value is 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(83, IsRequired = false, Name = @"found_room_list_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pFoundRoomListEvent found_room_list_event
        {
            get { return _found_room_list_event; }
            set { _found_room_list_event = value; }
        }

        private pJoinMapFailedEvent _join_map_failed_event = null;
        /// <summary>
        /// The one-below pattern resumes here: JOIN_MAP_FAILED_EVENT 83 uses field 84.
        /// </summary>
        [global::ProtoBuf.ProtoMember(84, IsRequired = false, Name = @"join_map_failed_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pJoinMapFailedEvent join_map_failed_event
        {
            get { return _join_map_failed_event; }
            set { _join_map_failed_event = value; }
        }

        private pLeaveMapFailedEvent _leave_map_failed_event = null;
        [global::ProtoBuf.ProtoMember(85, IsRequired = false, Name = @"leave_map_failed_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pLeaveMapFailedEvent leave_map_failed_event
        {
            get { return _leave_map_failed_event; }
            set { _leave_map_failed_event = value; }
        }

        private pMapLeftEvent _map_left_event = null;
        [global::ProtoBuf.ProtoMember(86, IsRequired = false, Name = @"map_left_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pMapLeftEvent map_left_event
        {
            get { return _map_left_event; }
            set { _map_left_event = value; }
        }

        private pMapRegionsEvent _map_regions_event = null;
        /// <summary>
        /// This carries pMapRegionsEvent for MAP_REGIONS_EVENT (86). Its regions list may be empty.
        /// </summary>
        [global::ProtoBuf.ProtoMember(87, IsRequired = false, Name = @"map_regions_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pMapRegionsEvent map_regions_event
        {
            get { return _map_regions_event; }
            set { _map_regions_event = value; }
        }

        private pChunkDataEvent _chunk_data_event = null;
        [global::ProtoBuf.ProtoMember(88, IsRequired = false, Name = @"chunk_data_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pChunkDataEvent chunk_data_event
        {
            get { return _chunk_data_event; }
            set { _chunk_data_event = value; }
        }

        private pBulkBlockUpdatesEvent _bulk_block_updates_event = null;
        [global::ProtoBuf.ProtoMember(89, IsRequired = false, Name = @"bulk_block_updates_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pBulkBlockUpdatesEvent bulk_block_updates_event
        {
            get { return _bulk_block_updates_event; }
            set { _bulk_block_updates_event = value; }
        }

        private pSubscribeChunksFailedEvent _subscribe_chunks_failed_event = null;
        [global::ProtoBuf.ProtoMember(90, IsRequired = false, Name = @"subscribe_chunks_failed_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pSubscribeChunksFailedEvent subscribe_chunks_failed_event
        {
            get { return _subscribe_chunks_failed_event; }
            set { _subscribe_chunks_failed_event = value; }
        }

        private pUnsubscribeChunksFailedEvent _unsubscribe_chunks_failed_event = null;
        [global::ProtoBuf.ProtoMember(91, IsRequired = false, Name = @"unsubscribe_chunks_failed_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pUnsubscribeChunksFailedEvent unsubscribe_chunks_failed_event
        {
            get { return _unsubscribe_chunks_failed_event; }
            set { _unsubscribe_chunks_failed_event = value; }
        }

        private pPutBlockEvent _put_block_event = null;
        [global::ProtoBuf.ProtoMember(92, IsRequired = false, Name = @"put_block_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pPutBlockEvent put_block_event
        {
            get { return _put_block_event; }
            set { _put_block_event = value; }
        }

        private pPutBlockFailedEvent _put_block_failed_event = null;
        [global::ProtoBuf.ProtoMember(93, IsRequired = false, Name = @"put_block_failed_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pPutBlockFailedEvent put_block_failed_event
        {
            get { return _put_block_failed_event; }
            set { _put_block_failed_event = value; }
        }

        private pUseBlockFailedEvent _use_block_failed_event = null;
        [global::ProtoBuf.ProtoMember(94, IsRequired = false, Name = @"use_block_failed_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pUseBlockFailedEvent use_block_failed_event
        {
            get { return _use_block_failed_event; }
            set { _use_block_failed_event = value; }
        }

        private pPlayerMoveEvent _player_move_event = null;
        [global::ProtoBuf.ProtoMember(95, IsRequired = false, Name = @"player_move_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pPlayerMoveEvent player_move_event
        {
            get { return _player_move_event; }
            set { _player_move_event = value; }
        }

        private pPlayerMoveFailedEvent _player_move_failed_event = null;
        [global::ProtoBuf.ProtoMember(96, IsRequired = false, Name = @"player_move_failed_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pPlayerMoveFailedEvent player_move_failed_event
        {
            get { return _player_move_failed_event; }
            set { _player_move_failed_event = value; }
        }

        private pPositionChangedEvent _position_changed_event = null;
        [global::ProtoBuf.ProtoMember(97, IsRequired = false, Name = @"position_changed_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pPositionChangedEvent position_changed_event
        {
            get { return _position_changed_event; }
            set { _position_changed_event = value; }
        }

        private pTeleportSucceededEvent _teleport_succeeded_event = null;
        [global::ProtoBuf.ProtoMember(98, IsRequired = false, Name = @"teleport_succeeded_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pTeleportSucceededEvent teleport_succeeded_event
        {
            get { return _teleport_succeeded_event; }
            set { _teleport_succeeded_event = value; }
        }

        private pTeleportFailedEvent _teleport_failed_event = null;
        [global::ProtoBuf.ProtoMember(99, IsRequired = false, Name = @"teleport_failed_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pTeleportFailedEvent teleport_failed_event
        {
            get { return _teleport_failed_event; }
            set { _teleport_failed_event = value; }
        }

        private pPlayerUpdatedEvent _player_updated_event = null;
        [global::ProtoBuf.ProtoMember(100, IsRequired = false, Name = @"player_updated_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pPlayerUpdatedEvent player_updated_event
        {
            get { return _player_updated_event; }
            set { _player_updated_event = value; }
        }

        private pMyPlayerUpdatedEvent _my_player_updated_event = null;
        [global::ProtoBuf.ProtoMember(101, IsRequired = false, Name = @"my_player_updated_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pMyPlayerUpdatedEvent my_player_updated_event
        {
            get { return _my_player_updated_event; }
            set { _my_player_updated_event = value; }
        }

        private pPlayerRemovedEvent _player_removed_event = null;
        [global::ProtoBuf.ProtoMember(102, IsRequired = false, Name = @"player_removed_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pPlayerRemovedEvent player_removed_event
        {
            get { return _player_removed_event; }
            set { _player_removed_event = value; }
        }

        private pPlayerListEvent _player_list_event = null;
        [global::ProtoBuf.ProtoMember(103, IsRequired = false, Name = @"player_list_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pPlayerListEvent player_list_event
        {
            get { return _player_list_event; }
            set { _player_list_event = value; }
        }

        private pHandEvent _hand_event = null;
        [global::ProtoBuf.ProtoMember(104, IsRequired = false, Name = @"hand_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pHandEvent hand_event
        {
            get { return _hand_event; }
            set { _hand_event = value; }
        }

        private pHandActionFailedEvent _hand_action_failed_event = null;
        [global::ProtoBuf.ProtoMember(105, IsRequired = false, Name = @"hand_action_failed_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pHandActionFailedEvent hand_action_failed_event
        {
            get { return _hand_action_failed_event; }
            set { _hand_action_failed_event = value; }
        }

        private pChatEvent _chat_event = null;
        [global::ProtoBuf.ProtoMember(106, IsRequired = false, Name = @"chat_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pChatEvent chat_event
        {
            get { return _chat_event; }
            set { _chat_event = value; }
        }

        private pChatFailedEvent _chat_failed_event = null;
        [global::ProtoBuf.ProtoMember(107, IsRequired = false, Name = @"chat_failed_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pChatFailedEvent chat_failed_event
        {
            get { return _chat_failed_event; }
            set { _chat_failed_event = value; }
        }

        private pMapEntityUpdatedEvent _map_entity_updated_event = null;
        [global::ProtoBuf.ProtoMember(108, IsRequired = false, Name = @"map_entity_updated_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pMapEntityUpdatedEvent map_entity_updated_event
        {
            get { return _map_entity_updated_event; }
            set { _map_entity_updated_event = value; }
        }

        private pMapEntityRemovedEvent _map_entity_removed_event = null;
        [global::ProtoBuf.ProtoMember(109, IsRequired = false, Name = @"map_entity_removed_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pMapEntityRemovedEvent map_entity_removed_event
        {
            get { return _map_entity_removed_event; }
            set { _map_entity_removed_event = value; }
        }

        private pEntityDamagedEvent _entity_damaged_event = null;
        [global::ProtoBuf.ProtoMember(110, IsRequired = false, Name = @"entity_damaged_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pEntityDamagedEvent entity_damaged_event
        {
            get { return _entity_damaged_event; }
            set { _entity_damaged_event = value; }
        }

        private pExplosionEvent _explosion_event = null;
        [global::ProtoBuf.ProtoMember(111, IsRequired = false, Name = @"explosion_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pExplosionEvent explosion_event
        {
            get { return _explosion_event; }
            set { _explosion_event = value; }
        }

        private pSplashEvent _splash_event = null;
        [global::ProtoBuf.ProtoMember(112, IsRequired = false, Name = @"splash_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pSplashEvent splash_event
        {
            get { return _splash_event; }
            set { _splash_event = value; }
        }

        private pBlockEntityOpenedEvent _block_entity_opened_event = null;
        [global::ProtoBuf.ProtoMember(113, IsRequired = false, Name = @"block_entity_opened_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pBlockEntityOpenedEvent block_entity_opened_event
        {
            get { return _block_entity_opened_event; }
            set { _block_entity_opened_event = value; }
        }

        private pBlockEntityUpdatedEvent _block_entity_updated_event = null;
        [global::ProtoBuf.ProtoMember(114, IsRequired = false, Name = @"block_entity_updated_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pBlockEntityUpdatedEvent block_entity_updated_event
        {
            get { return _block_entity_updated_event; }
            set { _block_entity_updated_event = value; }
        }

        private pOpenBlockEntityFailedEvent _open_block_entity_failed_event = null;
        [global::ProtoBuf.ProtoMember(115, IsRequired = false, Name = @"open_block_entity_failed_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pOpenBlockEntityFailedEvent open_block_entity_failed_event
        {
            get { return _open_block_entity_failed_event; }
            set { _open_block_entity_failed_event = value; }
        }

        private pInventoryUpdatedEvent _inventory_updated_event = null;
        [global::ProtoBuf.ProtoMember(116, IsRequired = false, Name = @"inventory_updated_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pInventoryUpdatedEvent inventory_updated_event
        {
            get { return _inventory_updated_event; }
            set { _inventory_updated_event = value; }
        }

        private pPrivateChestUpdatedEvent _private_chest_updated_event = null;
        [global::ProtoBuf.ProtoMember(117, IsRequired = false, Name = @"private_chest_updated_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pPrivateChestUpdatedEvent private_chest_updated_event
        {
            get { return _private_chest_updated_event; }
            set { _private_chest_updated_event = value; }
        }

        private pMoveInventoryItemFailedEvent _move_inventory_item_failed_event = null;
        [global::ProtoBuf.ProtoMember(118, IsRequired = false, Name = @"move_inventory_item_failed_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pMoveInventoryItemFailedEvent move_inventory_item_failed_event
        {
            get { return _move_inventory_item_failed_event; }
            set { _move_inventory_item_failed_event = value; }
        }

        private pPickItemFailedEvent _pick_item_failed_event = null;
        [global::ProtoBuf.ProtoMember(119, IsRequired = false, Name = @"pick_item_failed_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pPickItemFailedEvent pick_item_failed_event
        {
            get { return _pick_item_failed_event; }
            set { _pick_item_failed_event = value; }
        }

        private pCraftingFailedEvent _crafting_failed_event = null;
        [global::ProtoBuf.ProtoMember(120, IsRequired = false, Name = @"crafting_failed_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pCraftingFailedEvent crafting_failed_event
        {
            get { return _crafting_failed_event; }
            set { _crafting_failed_event = value; }
        }

        private pRentedChunksEvent _rented_chunks_event = null;
        [global::ProtoBuf.ProtoMember(121, IsRequired = false, Name = @"rented_chunks_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pRentedChunksEvent rented_chunks_event
        {
            get { return _rented_chunks_event; }
            set { _rented_chunks_event = value; }
        }

        private pRentChunksFailedEvent _rent_chunks_failed_event = null;
        [global::ProtoBuf.ProtoMember(122, IsRequired = false, Name = @"rent_chunks_failed_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pRentChunksFailedEvent rent_chunks_failed_event
        {
            get { return _rent_chunks_failed_event; }
            set { _rent_chunks_failed_event = value; }
        }

        private pSetChunkTitleFailedEvent _set_chunk_title_failed_event = null;
        [global::ProtoBuf.ProtoMember(123, IsRequired = false, Name = @"set_chunk_title_failed_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pSetChunkTitleFailedEvent set_chunk_title_failed_event
        {
            get { return _set_chunk_title_failed_event; }
            set { _set_chunk_title_failed_event = value; }
        }

        private pShopDataEvent _shop_data_event = null;
        [global::ProtoBuf.ProtoMember(124, IsRequired = false, Name = @"shop_data_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pShopDataEvent shop_data_event
        {
            get { return _shop_data_event; }
            set { _shop_data_event = value; }
        }

        private pPurchaseSucceededEvent _purchase_succeeded_event = null;
        [global::ProtoBuf.ProtoMember(125, IsRequired = false, Name = @"purchase_succeeded_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pPurchaseSucceededEvent purchase_succeeded_event
        {
            get { return _purchase_succeeded_event; }
            set { _purchase_succeeded_event = value; }
        }

        private pPurchaseFailedEvent _purchase_failed_event = null;
        [global::ProtoBuf.ProtoMember(126, IsRequired = false, Name = @"purchase_failed_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pPurchaseFailedEvent purchase_failed_event
        {
            get { return _purchase_failed_event; }
            set { _purchase_failed_event = value; }
        }

        private pInappSucceededEvent _inapp_succeeded_event = null;
        [global::ProtoBuf.ProtoMember(127, IsRequired = false, Name = @"inapp_succeeded_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pInappSucceededEvent inapp_succeeded_event
        {
            get { return _inapp_succeeded_event; }
            set { _inapp_succeeded_event = value; }
        }

        private pInappFailedEvent _inapp_failed_event = null;
        [global::ProtoBuf.ProtoMember(128, IsRequired = false, Name = @"inapp_failed_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pInappFailedEvent inapp_failed_event
        {
            get { return _inapp_failed_event; }
            set { _inapp_failed_event = value; }
        }

        private pInappsUpdatedEvent _inapps_updated_event = null;
        [global::ProtoBuf.ProtoMember(129, IsRequired = false, Name = @"inapps_updated_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pInappsUpdatedEvent inapps_updated_event
        {
            get { return _inapps_updated_event; }
            set { _inapps_updated_event = value; }
        }

        private pRewardTaskSucceededEvent _reward_task_succeeded_event = null;
        [global::ProtoBuf.ProtoMember(130, IsRequired = false, Name = @"reward_task_succeeded_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pRewardTaskSucceededEvent reward_task_succeeded_event
        {
            get { return _reward_task_succeeded_event; }
            set { _reward_task_succeeded_event = value; }
        }

        private pFindUserSucceededEvent _find_user_succeeded_event = null;
        [global::ProtoBuf.ProtoMember(131, IsRequired = false, Name = @"find_user_succeeded_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pFindUserSucceededEvent find_user_succeeded_event
        {
            get { return _find_user_succeeded_event; }
            set { _find_user_succeeded_event = value; }
        }

        private pFriendListEvent _friend_list_event = null;
        [global::ProtoBuf.ProtoMember(132, IsRequired = false, Name = @"friend_list_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pFriendListEvent friend_list_event
        {
            get { return _friend_list_event; }
            set { _friend_list_event = value; }
        }

        private pFriendUpdatedEvent _friend_updated_event = null;
        [global::ProtoBuf.ProtoMember(133, IsRequired = false, Name = @"friend_updated_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pFriendUpdatedEvent friend_updated_event
        {
            get { return _friend_updated_event; }
            set { _friend_updated_event = value; }
        }

        private pFriendshipRequestEvent _friendship_request_event = null;
        [global::ProtoBuf.ProtoMember(134, IsRequired = false, Name = @"friendship_request_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pFriendshipRequestEvent friendship_request_event
        {
            get { return _friendship_request_event; }
            set { _friendship_request_event = value; }
        }

        private pFriendshipReplyEvent _friendship_reply_event = null;
        [global::ProtoBuf.ProtoMember(135, IsRequired = false, Name = @"friendship_reply_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pFriendshipReplyEvent friendship_reply_event
        {
            get { return _friendship_reply_event; }
            set { _friendship_reply_event = value; }
        }

        private pFriendshipCancelledEvent _friendship_cancelled_event = null;
        [global::ProtoBuf.ProtoMember(136, IsRequired = false, Name = @"friendship_cancelled_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pFriendshipCancelledEvent friendship_cancelled_event
        {
            get { return _friendship_cancelled_event; }
            set { _friendship_cancelled_event = value; }
        }

        private pFriendChatEvent _friend_chat_event = null;
        [global::ProtoBuf.ProtoMember(137, IsRequired = false, Name = @"friend_chat_event", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pFriendChatEvent friend_chat_event
        {
            get { return _friend_chat_event; }
            set { _friend_chat_event = value; }
        }

        private pListPlayersAction _list_players_action = null;
        /// <summary>
        /// Field 138 pairs with LIST_PLAYERS_ACTION (153). Its key is 138&lt;&lt;3|2 = 1106, which
        /// encodes as two bytes, 0xD2 0x08.
        /// </summary>
        [global::ProtoBuf.ProtoMember(138, IsRequired = false, Name = @"list_players_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public pListPlayersAction list_players_action
        {
            get { return _list_players_action; }
            set { _list_players_action = value; }
        }

        /// <summary>
        /// protobuf-net keeps fields this class has no member for in this object and writes them
        /// back on the next serialize. A message from a peer with more fields therefore passes
        /// through unchanged. With createIfMissing false, the call returns null when nothing was
        /// kept.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
