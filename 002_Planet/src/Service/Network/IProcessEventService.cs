/*
 * Connects incoming protocol data to the rest of the client. Each Process method receives data
 * decoded from a server message, and each event lets subscribers react to it. Most methods have a
 * same-named event, but their signatures often differ. Failure methods usually take a dedicated
 * failure type, while the matching events carry an ActionError. Chunk positions and friend
 * permissions arrive as protocol types or ints but leave as Vector2i or FriendPermissions. Any
 * implementation that raises an event from its method must therefore convert the arguments first.
 */
using Planet.Model.Map.Block;
using Planet.Model.Network.Protobuf.Event;
using Planet.Tools.Map;
using protocol;
using System.Collections.Generic;
using Vector2i = Planet.Tools.Map.Vector2i;

using ActionType = Planet.Enums.ActionType;
using FriendPermissions = Planet.Enums.FriendPermissions;

namespace Planet.Service.Network {
	/// <summary>
	/// ActionType, FriendPermissions and Vector2i in these signatures resolve through the file's
	/// using aliases to the Planet.Enums and Planet.Tools.Map types, because alias directives win
	/// over the imported protocol namespace for simple names.
	/// </summary>
	public interface IProcessEventService {
		/// <summary>
		/// Raises an event when there is an error during a normal actions like login, join map, get map regions etc.
		/// </summary>
		event System.Action<ActionError, pMessage.Type> ActionFailed;
		/// <summary>
		/// Success counterpart of ActionFailed; it carries only the message type, as
		/// ProcessActionSucceededEvent receives.
		/// </summary>
		event System.Action<pMessage.Type> ActionSucceeded;
		/// <summary>
		/// Opened and updated block entities are reported on separate events with the same
		/// pBlockEntity payload.
		/// </summary>
		event System.Action<pBlockEntity> BlockEntityOpened;
		event System.Action<pBlockEntity> BlockEntityUpdated;
		event System.Action<pBonusGrantedEvent> BonusGrantedEvent;
		/// <summary>
		/// The bool is the isStopped argument of ProcessBulkBlockUpdatesEvent for the given chunk
		/// position.
		/// </summary>
		event System.Action<pChunkPosition, bool> BulkBlockUpdates;

		/// <summary>
		/// Raises an event when chat message sending failed.
		/// </summary>
		event System.Action<ActionError> ChatFailedEventReceived;
		/// <summary>
		/// Sender and text, the same pair ProcessProtoChatEvent takes.
		/// </summary>
		event System.Action<pPlayer, string> ChatMessageReceived;

		/// <summary>
		/// Raised when chunk data event is received.
		/// </summary>
		event System.Action<Vector2i, pChunkDataEvent> ChunkDataEvent;

		/// <summary>
		/// Carries an ActionError while ProcessCraftingFailedEvent receives a CraftingFailedEvent;
		/// CraftingSucceeded below has no payload.
		/// </summary>
		event System.Action<ActionError> CraftingFailed;
		event System.Action CraftingSucceeded;
		/// <summary>
		/// Same long and ActionType shape as ProcessHandEvent, whose parameters are playerId and
		/// actionType.
		/// </summary>
		event System.Action<long, ActionType> EnemyActioned;
		event System.Action<PlayerMoveEvent> EnemyMoved;
		/// <summary>
		/// Same single long id shape as ProcessPlayerRemovedEvent(playerId).
		/// </summary>
		event System.Action<long> EnemyRemoved;
		event System.Action<pPlayer> EnemyUpdated;
		/// <summary>
		/// Arguments follow ProcessEntityDamagedEvent: entity id, attacker id, whether the hit is
		/// fatal, then damage type.
		/// </summary>
		event System.Action<long, long, bool, pDamageType> EntityDamaged;
		event System.Action<pExplosionEvent> Explosion;
		event System.Action<List<pUser>> FindUserSucceeded;
		/// <summary>
		/// The payload is a nullable pPartOfDay?, so subscribers must handle null as well as a
		/// value.
		/// </summary>
		event System.Action<pPartOfDay?> FixedPartOfDateUpdated;
		event System.Action<List<pRoom>> FoundRooms;

		/// <summary>
		/// Raised when friend chat message event is received.
		/// </summary>
		event System.Action<long, string, bool> FriendChat;

		/// <summary>
		/// Raises an event when the user friend list changes.
		/// </summary>
		event System.Action<List<pFriend>> FriendList;
		event System.Action<pUser> FriendshipCancelled;
		/// <summary>
		/// Permissions are FriendPermissions here, while ProcessFriendshipReplyEvent receives them
		/// as an int; FriendshipRequest and its method differ in the same way.
		/// </summary>
		event System.Action<pUser, bool, FriendPermissions> FriendshipReply;
		event System.Action<pUser, FriendPermissions> FriendshipRequest;
		/// <summary>
		/// The bool is the showAlert argument of ProcessFriendUpdatedEvent.
		/// </summary>
		event System.Action<pFriend, bool> FriendUpdated;
		event System.Action<ActionError, string, bool> InAppPurchaseFailed;
		event System.Action<string, List<int>> InAppPurchaseSucceeded;
		/// <summary>
		/// The two lists and the flag line up with the slot, itemStack and haveBrokenItem
		/// parameters of ProcessInventoryUpdatedEvent.
		/// </summary>
		event System.Action<List<int>, List<pItemStack>, bool> InventoryUpdated;
		/// <summary>
		/// Entity id first, then player id, in the order ProcessItemPickedUpEvent takes them.
		/// </summary>
		event System.Action<long, long> ItemPickedUp;
		event System.Action<ActionError, long> ItemPickUpFailed;
		event System.Action<ActionError> JoinMapFailed;
		event System.Action<pPlayer> JoinMapSucceeded;
		event System.Action<ActionError> LeaveMapFailed;
		event System.Action<ActionError> LoginFailed;
		/// <summary>
		/// Carries an account and a long, while ProcessLoginSucceeded receives a whole
		/// pLoginSucceededEvent.
		/// </summary>
		event System.Action<pUserAccount, long> LoginSucceeded;
		event System.Action LogoutSucceeded;
		event System.Action<long> MapEntityRemoved;
		event System.Action<MapEntityUpdatedEvent> MapEntityUpdated;
		/// <summary>
		/// The bool is isRoomAccessible from ProcessMapLeftEvent.
		/// </summary>
		event System.Action<bool> MapLeft;
		event System.Action<List<pMapRegion>> MapRegionsReceived;
		/// <summary>
		/// Chunk positions are Vector2i here but List&lt;pChunkPosition&gt; in
		/// ProcessMapRejoinedEvent.
		/// </summary>
		event System.Action<pPlayer, List<Vector2i>> MapRejoined;
		/// <summary>
		/// Has the BlockInfo and player id shape of ProcessPutBlockEvent, not a same-named method.
		/// </summary>
		event System.Action<BlockInfo, long> ModifiedBlock;
		event System.Action<ActionError> MoveInventoryItemFailed;
		event System.Action<pPlayer> MyPlayerUpdated;
		/// <summary>
		/// Old nickname first, then the new one, as in ProcessNicknameCorrectedEvent.
		/// </summary>
		event System.Action<string, string> NicknameCorrected;
		event System.Action<string> NotificationMessage;
		event System.Action<ActionError> OpenBlockEntityFailed;
		event System.Action<pPingEvent> PingReceived;
		event System.Action<List<pPlayer>> PlayerListEvent;
		event System.Action<pMapPosition> PlayerMoveFailedReceived;
		event System.Action<pMapPosition> PositionChangedEventReceived;
		/// <summary>
		/// Slot index and its item stack, as passed to ProcessPrivateChestUpdatedEvent.
		/// </summary>
		event System.Action<int, pItemStack> PrivateChestUpdated;
		event System.Action<List<pInapp>> ProductsUpdated;
		event System.Action<ActionError, int, long, int> PurchaseFailed;
		/// <summary>
		/// Shop id then purchase id, matching ProcessPurchaseSucceededEvent.
		/// </summary>
		event System.Action<int, long> PurchaseSucceeded;
		event System.Action<ActionError> PutBlockFailedEvent;
		event System.Action<ActionError> RegisterFailed;
		event System.Action<pLoginCredentials> RegisterSucceeded;
		event System.Action<pRemoteLogoutReason> RemoteLogout;
		event System.Action<ActionError> RentChunksFailed;
		event System.Action RentChunksSucceeded;
		event System.Action<List<pRentedChunk>> RentedChunksUpdated;
		event System.Action<ActionError> RestoreSessionFailed;
		/// <summary>
		/// Account, isOnMap and sessionSecret, in the order of ProcessRestoreSessionSucceededEvent.
		/// </summary>
		event System.Action<pUserAccount, bool, long> RestoreSessionSucceeded;
		/// <summary>
		/// The long is the rewardCoins value of ProcessRewardActivitySucceededEvent.
		/// </summary>
		event System.Action<long> RewardActivitySucceeded;
		event System.Action<pRoom> RoomCreated;
		event System.Action<pRoomListType, List<pRoom>> RoomList;
		/// <summary>
		/// Carries only the room, while ProcessRoomUpdatedEvent also receives a pPlayer.
		/// </summary>
		event System.Action<pRoom> RoomUpdated;
		event System.Action<ActionError> SetChunkTitleFailed;
		event System.Action SetChunkTitleSucceeded;
		/// <summary>
		/// The string is the marketUrl given to ProcessSetupProtocolFailed.
		/// </summary>
		event System.Action<ActionError, string> SetupProtocolFailed;
		event System.Action<pProtocolSettings> SetupProtocolSucceeded;
		event System.Action<pShopDataEvent> ShopDataEvent;
		event System.Action<pSplashEvent> Splash;
		/// <summary>
		/// Carries an error with a list of chunk positions, while ProcessSubscribeChunksFailedEvent
		/// receives a single SubscribeChunksFailedEvent.
		/// </summary>
		event System.Action<ActionError, List<Vector2i>> SubscribeChunksFailed;
		event System.Action<pTask> TaskUpdatedEvent;
		event System.Action<ActionError> TeleportFailed;
		event System.Action<pMapPosition> TeleportSucceeded;
		event System.Action<ActionError> UseBlockFailed;
		event System.Action<pUserAccount> UserAccountUpdated;
		event System.Action<pWeatherState> WeatherUpdated;
		/// <summary>
		/// Takes the failed message type and its error. sendProblemReport stays false unless a
		/// caller passes true, and the returned bool lets the caller branch on the outcome.
		/// </summary>
		bool ProcessActionFailedEvent(pMessage.Type actionType, ActionError error, bool sendProblemReport = false);
		void ProcessActionSucceededEvent(pMessage.Type actionType);
		void ProcessBlockEntityOpenedEvent(pBlockEntity blockEntity);
		void ProcessBlockEntityUpdatedEvent(pBlockEntity blockEntity);
		void ProcessBonusGrantedEvent(pBonusGrantedEvent bonusGrantedEvent);
		void ProcessBulkBlockUpdatesEvent(pChunkPosition chunkPosition, bool isStopped);
		/// <summary>
		/// The chunk position is passed apart from the decoded payload, the same pairing the
		/// ChunkDataEvent event uses.
		/// </summary>
		void ProcessChunkDataEvent(Vector2i chunkPosition, pChunkDataEvent protoEvent);
		void ProcessCraftingFailedEvent(CraftingFailedEvent errorCode);
		void ProcessCraftingSucceededEvent();
		void ProcessEnemyUpdatedEvent(pPlayer player);
		void ProcessEntityDamagedEvent(long entityId, long attackerId, bool isFatal, pDamageType damageType);
		void ProcessExplosionEvent(pExplosionEvent protoEvent);
		void ProcessFindUserSucceededEvent(List<pUser> result);
		/// <summary>
		/// Accepts null, like the FixedPartOfDateUpdated event it pairs with.
		/// </summary>
		void ProcessFixedPartOfDay(pPartOfDay? fixedPartOfDay);
		void ProcessFoundRoomsEvent(List<pRoom> rooms);
		void ProcessFriendChatEvent(long sourceUserId, string message, bool inviteToPlay);
		void ProcessFriendListEvent(List<pFriend> list);
		void ProcessFriendshipCancelledEvent(pUser source);
		/// <summary>
		/// approvedPermissions is a plain int here; the requestedPermissions of
		/// ProcessFriendshipRequestEvent below is likewise an int.
		/// </summary>
		void ProcessFriendshipReplyEvent(pUser source, bool isAccepted, int approvedPermissions);
		void ProcessFriendshipRequestEvent(pUser source, int requestedPermissions);
		void ProcessFriendUpdatedEvent(pFriend source, bool showAlert);
		void ProcessHandActionFailedEvent(HandActionFailedEvent error);
		void ProcessHandEvent(long playerId, ActionType actionType);
		void ProcessInAppPurchaseFailedEvent(InAppPurchaseFailedEvent protoEvent);
		void ProcessInAppPurchaseSucceededEvent(string receipt, List<int> productId);
		/// <summary>
		/// List overload; the next one takes arrays of slots and stacks instead, and haveBrokenItem
		/// defaults to false in both.
		/// </summary>
		void ProcessInventoryUpdatedEvent(List<int> slot, List<pItemStack> itemStack, bool haveBrokenItem = false);
		void ProcessInventoryUpdatedEvent(int[] slot, pItemStack[] itemStack, bool haveBrokenItem = false);
		void ProcessItemPickedUpEvent(long entityId, long playerId);
		void ProcessItemPickUpFailedEvent(PickItemFailedEvent protoEvent);
		void ProcessJoinMapFailed(JoinMapFailed error);
		void ProcessJoinMapSucceeded(pPlayer player);
		void ProcessLeaveMapFailed(LeaveMapFailed error);
		void ProcessLoginFailed(LoginFailed protoEvent);
		void ProcessLoginSucceeded(pLoginSucceededEvent protoEvent);
		void ProcessLogoutSucceeded();
		void ProcessMapEntityRemovedEvent(long id);
		void ProcessMapEntityUpdatedEvent(MapEntityUpdatedEvent mapEntityUpdatedEvent);
		void ProcessMapLeftEvent(bool isRoomAccessible);
		void ProcessMapRegionsEvent(List<pMapRegion> regions);
		void ProcessMapRejoinedEvent(pPlayer player, List<pChunkPosition> subscribedChunks);
		void ProcessMoveInventoryItemFailedEvent(MoveInventoryItemFailedEvent protoEvent);
		void ProcessMyPlayerUpdatedEvent(pPlayer playerInfo);
		void ProcessNicknameCorrectedEvent(string oldValue, string newValue);
		void ProcessNotificationMessageEvent(string message);
		void ProcessOpenBlockEntityFailedEvent(OpenBlockEntityFailedEvent errorCode);
		void ProcessPingEvent(pPingEvent eventTime);
		void ProcessPlayerListEvent(List<pPlayer> players);
		void ProcessPlayerMoveEvent(PlayerMoveEvent playerMoveEvent);
		void ProcessPlayerMoveFailedEvent(PlayerMoveFailedEvent protoEvent);
		void ProcessPlayerRemovedEvent(long playerId);
		void ProcessPositionChangedEvent(pMapPosition playerPosition);
		void ProcessPrivateChestUpdatedEvent(int slot, pItemStack itemStack);
		void ProcessProductsUpdatedEvent(List<pInapp> products);
		void ProcessProtoChatEvent(pPlayer neighborPlayerInfo, string message);
		void ProcessProtoChatFailedEvent(ProtoChatFailedEvent error);
		void ProcessPurchaseFailedEvent(PurchaseFailedEvent protoEvent);
		void ProcessPurchaseSucceededEvent(int shopId, long purchaseId);
		void ProcessPutBlockEvent(BlockInfo blockInfo, long playerId);
		void ProcessPutBlockFailedEvent(PutBlockFailedEvent error);
		void ProcessRegisterFailed(RegisterFailed protoEvent);
		void ProcessRegisterSucceeded(pLoginCredentials loginCredentials);
		void ProcessRemoteLogoutEvent(pRemoteLogoutReason reason);
		void ProcessRentChunksFailedEvent(RentChunksFailedEvent error);
		void ProcessRentChunksSucceededEvent();
		void ProcessRentedChunksEvent(List<pRentedChunk> rentedChunks);
		void ProcessRestoreSessionFailedEvent(RestoreSessionFailedEvent error);
		void ProcessRestoreSessionSucceededEvent(pUserAccount userAccountInfo, bool isOnMap, long sessionSecret);
		void ProcessRewardActivitySucceededEvent(long rewardCoins);
		void ProcessRoomCreatedEvent(pRoom room);
		void ProcessRoomListEvent(pRoomListType roomListType, List<pRoom> rooms);
		void ProcessRoomUpdatedEvent(pRoom room, pPlayer player);
		void ProcessSetChunkTitleFailedEvent(SetChunkTitleFailedEvent errorCode);
		void ProcessSetChunkTitleSucceededEvent();
		/// <summary>
		/// Takes an ActionError and a string directly, unlike most other failure methods here,
		/// which take a dedicated failure type.
		/// </summary>
		void ProcessSetupProtocolFailed(ActionError error, string marketUrl);
		void ProcessSetupProtocolSucceededEvent(pProtocolSettings protocolSettings);
		void ProcessShopDataEvent(pShopDataEvent @event);
		void ProcessSplashEvent(pSplashEvent protoEvent);
		void ProcessSubscribeChunksFailedEvent(SubscribeChunksFailedEvent protoEvent);
		void ProcessTaskUpdatedEvent(pTask task);
		void ProcessTeleportFailedEvent(TeleportFailedEvent error);
		void ProcessTeleportSucceededEvent(pMapPosition playerPosition);
		void ProcessUnsubscribeChunksFailedEvent(UnsubscribeChunksFailedEvent errorCode);
		void ProcessUseBlockFailedEvent(UseBlockFailedEvent error);
		void ProcessUserAccountUpdatedEvent(pUserAccount userAccountInfo);
		void ProcessWeatherUpdatedEvent(pWeatherState weatherState);
	}
}
