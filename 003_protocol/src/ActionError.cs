using ProtoBuf;
namespace protocol
{
  /// <summary>
  /// Error codes the server returns in failed events; the client switches on them by name.
  /// </summary>
  [ProtoContract(Name = @"ActionError")]
  public enum ActionError
  {
    /// <summary>
    /// Value is the number on the wire and must match the server. Entries are sorted by name with
    /// consecutive numbers, so slotting a new one in by name and shifting the numbers after it
    /// would change what every later code means.
    /// </summary>
    [ProtoEnum(Name = @"AccountBanned", Value = 1)]
    AccountBanned = 1,
    [ProtoEnum(Name = @"ActionRestrictedByCoolDown", Value = 2)]
    ActionRestrictedByCoolDown = 2,
    [ProtoEnum(Name = @"AttackIsNotAllowed", Value = 3)]
    AttackIsNotAllowed = 3,
    /// <summary>
    /// Names keep the mixed casing as they stand; the Name string of each entry repeats the member
    /// name exactly.
    /// </summary>
    [ProtoEnum(Name = @"BLOCKED_NICKNAME", Value = 4)]
    BLOCKED_NICKNAME = 4,
    [ProtoEnum(Name = @"BLOCK_LOCKED", Value = 5)]
    BLOCK_LOCKED = 5,
    [ProtoEnum(Name = @"BasementNotSpecified", Value = 6)]
    BasementNotSpecified = 6,
    [ProtoEnum(Name = @"BlockCountLimitReached", Value = 7)]
    BlockCountLimitReached = 7,
    [ProtoEnum(Name = @"BlockReplacement", Value = 8)]
    BlockReplacement = 8,
    [ProtoEnum(Name = @"CANNOT_MOVE_THERE", Value = 9)]
    CANNOT_MOVE_THERE = 9,
    /// <summary>
    /// The double underscore is part of the name and must stay as it is in Name.
    /// </summary>
    [ProtoEnum(Name = @"CRAFT_ITEM_ACTION_ERROR__INVENTORY_IS_FULL", Value = 10)]
    CRAFT_ITEM_ACTION_ERROR__INVENTORY_IS_FULL = 10,
    [ProtoEnum(Name = @"CRAFT_ITEM_ACTION_ERROR__ITEM_NOT_FOUND", Value = 11)]
    CRAFT_ITEM_ACTION_ERROR__ITEM_NOT_FOUND = 11,
    [ProtoEnum(Name = @"CURRENTLY_ACTIVE_OR_NPC_SPAWNED", Value = 12)]
    CURRENTLY_ACTIVE_OR_NPC_SPAWNED = 12,
    [ProtoEnum(Name = @"ChatMessageFailed", Value = 13)]
    ChatMessageFailed = 13,
    [ProtoEnum(Name = @"ChunkAlreadyRented", Value = 14)]
    ChunkAlreadyRented = 14,
    [ProtoEnum(Name = @"ChunkEditForbidden", Value = 15)]
    ChunkEditForbidden = 15,
    [ProtoEnum(Name = @"ChunkLost", Value = 16)]
    ChunkLost = 16,
    [ProtoEnum(Name = @"ChunkTitleTooLong", Value = 17)]
    ChunkTitleTooLong = 17,
    [ProtoEnum(Name = @"ConditionNotMet", Value = 18)]
    ConditionNotMet = 18,
    [ProtoEnum(Name = @"EMAIL_ADDRESS_ALREADY_TAKEN", Value = 19)]
    EMAIL_ADDRESS_ALREADY_TAKEN = 19,
    [ProtoEnum(Name = @"EMAIL_CHANGE_PENDING", Value = 20)]
    EMAIL_CHANGE_PENDING = 20,
    [ProtoEnum(Name = @"EMAIL_DOESNOT_EXIST", Value = 21)]
    EMAIL_DOESNOT_EXIST = 21,
    [ProtoEnum(Name = @"EMAIL_NOT_CONFIRMED", Value = 22)]
    EMAIL_NOT_CONFIRMED = 22,
    [ProtoEnum(Name = @"FORBIDDEN_PATROL_AREA_FOR_GOLEM", Value = 23)]
    FORBIDDEN_PATROL_AREA_FOR_GOLEM = 23,
    [ProtoEnum(Name = @"ForbiddenRentChunkZone", Value = 24)]
    ForbiddenRentChunkZone = 24,
    /// <summary>
    /// Bonus chunks also appear as a rent status in the chunk window.
    /// </summary>
    [ProtoEnum(Name = @"HiTouchBonusChunkExpirationLimitReached", Value = 25)]
    HiTouchBonusChunkExpirationLimitReached = 25,
    /// <summary>
    /// A catch-all from the server. It says nothing about which step failed.
    /// </summary>
    [ProtoEnum(Name = @"INTERNAL_ERROR", Value = 26)]
    INTERNAL_ERROR = 26,
    [ProtoEnum(Name = @"INVALID_CLIENT_VERSION", Value = 27)]
    INVALID_CLIENT_VERSION = 27,
    [ProtoEnum(Name = @"INVALID_OR_EXPIRED_SESSION", Value = 28)]
    INVALID_OR_EXPIRED_SESSION = 28,
    [ProtoEnum(Name = @"INVALID_USERNAME", Value = 29)]
    INVALID_USERNAME = 29,
    [ProtoEnum(Name = @"INVALID_VERSION", Value = 30)]
    INVALID_VERSION = 30,
    [ProtoEnum(Name = @"INVENTORY_CONSTRAINT_VIOLATION", Value = 31)]
    INVENTORY_CONSTRAINT_VIOLATION = 31,
    [ProtoEnum(Name = @"INVENTORY_FULL_FOR_RESULT_CRAFT", Value = 32)]
    INVENTORY_FULL_FOR_RESULT_CRAFT = 32,
    [ProtoEnum(Name = @"ITEM_ALREADY_OWNED", Value = 33)]
    ITEM_ALREADY_OWNED = 33,
    [ProtoEnum(Name = @"ITEM_STACK_MISMATCH", Value = 34)]
    ITEM_STACK_MISMATCH = 34,
    [ProtoEnum(Name = @"IllegalBasement", Value = 35)]
    IllegalBasement = 35,
    [ProtoEnum(Name = @"IllegalBlockPosition", Value = 36)]
    IllegalBlockPosition = 36,
    [ProtoEnum(Name = @"ImmutableBlock", Value = 37)]
    ImmutableBlock = 37,
    [ProtoEnum(Name = @"InappropriateMessage", Value = 38)]
    InappropriateMessage = 38,
    [ProtoEnum(Name = @"InsufficientAccessLevel", Value = 39)]
    InsufficientAccessLevel = 39,
    [ProtoEnum(Name = @"InvalidBlockData", Value = 40)]
    InvalidBlockData = 40,
    [ProtoEnum(Name = @"InvalidBlockIndex", Value = 41)]
    InvalidBlockIndex = 41,
    [ProtoEnum(Name = @"InvalidBlockPosition", Value = 42)]
    InvalidBlockPosition = 42,
    [ProtoEnum(Name = @"InvalidBlockType", Value = 43)]
    InvalidBlockType = 43,
    [ProtoEnum(Name = @"InvalidInput", Value = 44)]
    InvalidInput = 44,
    [ProtoEnum(Name = @"InvalidSessionKey", Value = 45)]
    InvalidSessionKey = 45,
    [ProtoEnum(Name = @"InvalidTarget", Value = 46)]
    InvalidTarget = 46,
    [ProtoEnum(Name = @"InventoryIsFull", Value = 47)]
    InventoryIsFull = 47,
    [ProtoEnum(Name = @"MapCountReachedCurrentLimit", Value = 48)]
    MapCountReachedCurrentLimit = 48,
    /// <summary>
    /// Kept apart from NotEnoughCoins (55); these are two separate codes with separate numbers.
    /// </summary>
    [ProtoEnum(Name = @"NOT_ENOUGH_CURRENCY", Value = 49)]
    NOT_ENOUGH_CURRENCY = 49,
    [ProtoEnum(Name = @"NO_ACTIVE_EMAIL_CHANGE", Value = 50)]
    NO_ACTIVE_EMAIL_CHANGE = 50,
    [ProtoEnum(Name = @"NoAccess", Value = 51)]
    NoAccess = 51,
    [ProtoEnum(Name = @"NoShopItemsLeft", Value = 52)]
    NoShopItemsLeft = 52,
    [ProtoEnum(Name = @"NoSnowballPrivilege", Value = 53)]
    NoSnowballPrivilege = 53,
    [ProtoEnum(Name = @"NonsubscribedChunk", Value = 54)]
    NonsubscribedChunk = 54,
    [ProtoEnum(Name = @"NotEnoughCoins", Value = 55)]
    NotEnoughCoins = 55,
    [ProtoEnum(Name = @"NotEnoughIngredients", Value = 56)]
    NotEnoughIngredients = 56,
    [ProtoEnum(Name = @"NotEnoughItems", Value = 57)]
    NotEnoughItems = 57,
    [ProtoEnum(Name = @"NotEnoughSpace", Value = 58)]
    NotEnoughSpace = 58,
    [ProtoEnum(Name = @"NotRentableChunk", Value = 59)]
    NotRentableChunk = 59,
    [ProtoEnum(Name = @"OPEN_BLOCK_ENTITY_ACTION_GENERAL_ERROR_TILE_ENTITY_NOT_FOUND", Value = 60)]
    OPEN_BLOCK_ENTITY_ACTION_GENERAL_ERROR_TILE_ENTITY_NOT_FOUND = 60,
    [ProtoEnum(Name = @"PutBlockDistanceExceeded", Value = 61)]
    PutBlockDistanceExceeded = 61,
    [ProtoEnum(Name = @"PutBlockRentedChunkRestriction", Value = 62)]
    PutBlockRentedChunkRestriction = 62,
    [ProtoEnum(Name = @"PutBlockSpawnZoneRestriction", Value = 63)]
    PutBlockSpawnZoneRestriction = 63,
    [ProtoEnum(Name = @"PvENotAllowedInBattlegroundMode", Value = 64)]
    PvENotAllowedInBattlegroundMode = 64,
    [ProtoEnum(Name = @"PvENotAllowedInCreativeMode", Value = 65)]
    PvENotAllowedInCreativeMode = 65,
    [ProtoEnum(Name = @"RentPrivateRestriction", Value = 66)]
    RentPrivateRestriction = 66,
    [ProtoEnum(Name = @"RewardedActivityAlreadyAccepted", Value = 67)]
    RewardedActivityAlreadyAccepted = 67,
    [ProtoEnum(Name = @"RoomIsFull", Value = 68)]
    RoomIsFull = 68,
    [ProtoEnum(Name = @"SessionExpired", Value = 69)]
    SessionExpired = 69,
    [ProtoEnum(Name = @"SessionSecretIsEmpty", Value = 70)]
    SessionSecretIsEmpty = 70,
    [ProtoEnum(Name = @"ShopIsNotCheckedOut", Value = 71)]
    ShopIsNotCheckedOut = 71,
    [ProtoEnum(Name = @"SpawnZoneRentRestriction", Value = 72)]
    SpawnZoneRentRestriction = 72,
    [ProtoEnum(Name = @"SpecialOfferLimitReached", Value = 73)]
    SpecialOfferLimitReached = 73,
    /// <summary>
    /// Subscription-related codes (54, 74) are separate from access codes (39, 51).
    /// </summary>
    [ProtoEnum(Name = @"SubscriptionInsufficient", Value = 74)]
    SubscriptionInsufficient = 74,
    [ProtoEnum(Name = @"TeleportPositionForbidden", Value = 75)]
    TeleportPositionForbidden = 75,
    [ProtoEnum(Name = @"TeleportTriesExceeded", Value = 76)]
    TeleportTriesExceeded = 76,
    [ProtoEnum(Name = @"TeleportationFailed", Value = 77)]
    TeleportationFailed = 77,
    [ProtoEnum(Name = @"TooFarAway", Value = 78)]
    TooFarAway = 78,
    [ProtoEnum(Name = @"TooManyCars", Value = 79)]
    TooManyCars = 79,
    [ProtoEnum(Name = @"TooManyTemporarilyBannedUntil", Value = 80)]
    TooManyTemporarilyBannedUntil = 80,
    [ProtoEnum(Name = @"UNKNOWN_USER", Value = 81)]
    UNKNOWN_USER = 81,
    [ProtoEnum(Name = @"USERNAME_ALREADY_EXISTS", Value = 82)]
    USERNAME_ALREADY_EXISTS = 82,
    [ProtoEnum(Name = @"USER_ALREADY_LOGGED_IN", Value = 83)]
    USER_ALREADY_LOGGED_IN = 83,
    [ProtoEnum(Name = @"USER_PERMANENTLY_BANNED", Value = 84)]
    USER_PERMANENTLY_BANNED = 84,
    [ProtoEnum(Name = @"UserInTransition", Value = 85)]
    UserInTransition = 85,
    [ProtoEnum(Name = @"UserNotLoggedIn", Value = 86)]
    UserNotLoggedIn = 86,
    [ProtoEnum(Name = @"WaitForLockedChunkAfterDig", Value = 87)]
    WaitForLockedChunkAfterDig = 87,
    [ProtoEnum(Name = @"WrongParam", Value = 88)]
    WrongParam = 88,
    /// <summary>
    /// The highest value is 89; a new code needs a number not used above.
    /// </summary>
    [ProtoEnum(Name = @"WrongStack", Value = 89)]
    WrongStack = 89
  }
}
