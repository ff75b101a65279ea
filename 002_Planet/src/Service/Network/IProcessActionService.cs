using Planet.Enums;
using protocol;
using UnityEngine;
using System.Collections.Generic;
using Planet.Tools.Map;
using Planet.View.Entity;

namespace Planet.Service.Network {
    /// <summary>
    /// Outgoing half of the client protocol: each method sends one player action to the game
    /// server, and results come back as events on IProcessEventService rather than as return
    /// values.
    /// </summary>
    public interface IProcessActionService {
        event System.Action RequiredGameStateProblem;
        event System.Action SessionInterrupted;
        event System.Action UDTDllNotFound;

        /// <summary>
        /// IsOnline and IsConnecting are separate flags, so a caller cannot treat "not online" as
        /// "idle".
        /// </summary>
        bool IsOnline { get; }
        bool IsConnecting { get; }

        //+-----------------------------------------------------+
        //|  PROCESS ACTIONS                                    |
        //+-----------------------------------------------------+

        void ApplyItemToBlockAction(Vector2i chunkPosition, Vector3i blockPosition, pItem handItem, int tdl);
        /// <summary>
        /// Entity actions carry the chunk position along with the entity id, so callers must pass
        /// the chunk the entity is currently in.
        /// </summary>
        void ApplyItemToEntityAction(long entityId, Vector2i chunkPosition, pItem handItem);
        void CancelFriendship(long targetUserId);

        /// <summary>
        /// Change armor slot
        /// </summary>
        /// <param name="slot"></param>
        void ChangeArmorAction(int slot);

        void ChangeFriendPermissions(long targetUserId, FriendPermissions friendPermissions);
        void ChangePasswordAction(string oldPassword, string newPassword);
        void ChangeRentedChunkTitle(Vector2i position, string title);
        void ChatAction(string message);
        void CleanupRentedChunksAction(List<Vector2i> chunkPositions);
        void CloseEntityAction(Vector3i blockPosition, Vector2i chunkPosition);
        void CloseSession();
        /// <summary>
        /// It sends destroy hand item action message to server with complete params
        /// </summary>
        void ConsumeHandItemAction();

        /// <summary>
        /// Sends craft item action to the server.
        /// </summary>
        /// <param name="recipeId">Recipe identifier.</param>
        void CraftItemAction(int recipeId);

        void CreateRoomAction(pRoom room);
        void DeleteRoomAction(long roomId);
        void DisconnectAction();
        void DropItemAction(int slot, int count);
        void EditRoomAction(pRoom room);
        /// <summary>
        /// Password is optional and defaults to null, so an email registration can be sent without
        /// one.
        /// </summary>
        void EmailRegisterAction(string nickname, string email, string language, string uniqueIdentifier, string password = null);

        void EntityCommandAction(long entityId, Vector2i chunkPosition);

        void FacebookRegisterAction(string fbId, string fbName, string accessToken, string deviceId, string language);
        void FindRoomsAction(string name);
        void FindUser(string nickname);
        void FriendChat(long targetUserId, string message);
        void FriendshipReply(long targetUserId, bool isAccepted, FriendPermissions friendPermissions);
        void FriendshipRequest(long targetUserId, FriendPermissions friendPermissions);
        void GetMapRegionsAction();
        void GetShopDataAction(int shopId);
        void GuestRegisterAction(string deviceUniqueIdentifier, string playerName, string language);

        /// <summary>
        /// Sends action with hand item (create or hit block action)
        /// </summary>
        /// <param name="actionType">Create or hit block action</param>
        /// <param name="slotId">Slot id</param>
        void HandAction(ActionType actionType, int slotId);

        /// <summary>
        /// Sends action with hand item (create or hit block action)
        /// </summary>
        /// <param name="actionType">Create or hit block action</param>
        /// <param name="item">Item</param>
        void HandAction(ActionType actionType, pItem item);

        /// <summary>
        /// Sends action with empty hand
        /// </summary>
        /// <param name="actionType">Create or hit block action</param>
        void HandAction(ActionType actionType);

        void HitEntityAction(long entityId, Vector2i chunkPosition);
        void InAppPurchaseAction(string receipt);
        void InviteFriendToPlay(long userId, string invitationMessage);
        void JoinMapAction(long roomId, int modeId);
        void LeaveMapAction();
        /// <summary>
        /// Terminates connection unconditionally.
        /// </summary>
        void LeaveMapActionIgnoringAppState();

        void ListPlayersAction();
        void ListRoomsRequestAction(pRoomListType type, List<long> roomIds = null);
        /// <summary>
        /// facebookId defaults to null and is only needed for the credential types that use it.
        /// </summary>
        void LoginAction(pCredentialsType type, long authId, string authKey, string uniqueIdentifier, string facebookId = null);
        void LogoutAction();

        /// <summary>
        /// targetSlot defaults to 0 here, but to -1 in MovePrivateChestItemAction, so the two
        /// defaults must not be assumed to match.
        /// </summary>
        void MoveInventoryItemAction(Vector2i chunkPosition, Vector3i blockPosition, int sourceSlot, int itemId, int count, bool toPlayerInventory, int targetSlot = 0);
        void MovePrivateChestItemAction(int sourceSlot, int itemId, int count, bool toPlayerInventory, int targetSlot = -1);

        void OpenEntityAction(Vector3i blockPosition, Vector2i chunkPosition);
        void PickItemAction(long id, Vector2i chunkPosition);
        /// <summary>
        /// milliseconds defaults to -1, which keeps a ping with no timing value apart from one
        /// carrying a real zero.
        /// </summary>
        void PingAction(bool isUserActive = false, long milliseconds = -1);

        /// <summary>
        /// Sends PlayerActivated message 1 time only.
        /// If the app is launching for the first time it sends message only if application is focused.
        /// Otherwise sends a message anyway.
        /// </summary>
        void PlayerActivatedAction();

        /// <summary>
        /// Sends PlayerDeactivated message 1 time only.
        /// If the app is launching for the first time it sends message only if application is not focused.
        /// Otherwise sends a message anyway.
        /// </summary>
        void PlayerDeactivatedAction(bool force = false);
        void PlayerMoveAction(PlayerMoveActionData moveData);

        /// <summary>
        /// Sends purchase action to server.
        /// </summary>
        /// <param name="shopId">Shop id.</param>
        /// <param name="shopItemId">Shop item id.</param>
        /// <param name="shopVersion">Shop data version hash.</param>
        /// <param name="quantity">
        /// Coins amount or item quantity.
        /// Coins exchange requires quantity.
        /// Buying or selling item in shop exchange use default value. 
        /// </param>
        void PurchaseAction(int shopId, long shopItemId, int shopVersion, int quantity = int.MinValue);

        void PutBlockAction(Vector3i blockPosition, Vector2i chunkPositon, byte blockType, byte metaData, pBlockEntity blockEntity = null);
        void RateRoomAction(long roomId, int rating);
        /// <summary>
        /// removeCoordinatesOffset defaults to false, while UnsubscribeChunksAction's removeOffset
        /// defaults to true, so check which coordinate space each call expects.
        /// </summary>
        void RentChunks(List<Vector2i> chunks, int days, bool isBonusChunk = false, bool removeCoordinatesOffset = false);
        void ResetPasswordAction(string email);
        void RespawnAction(bool atHome);
        void RestoreSessionAction(long userId, long sessionSecret);
        void RewardedActivityAction(pPayableTaskType type);

        /// <summary>
        /// Sets if automatic reconnection is allowed.
        /// </summary>
        /// <param name="isAllowed">If set to <c>true</c>, it notifies the reconnection timer to start making attempts after <see cref="Unity.Net.Core.NetClient.EventHandlers.DisconnectedEventHandler"/> fired. Otherwise <c>false</c>.</param>
        void SetIsAutomaticReconnectAllowed(bool isAllowed);
        void SetupProtocolAction(int protocolVersion);
        void ShootAction(Vector3 shootVelocity);
        void StartSession();
        void SubscribeChunksAction(List<Vector2i> chunks);
        void SuicideAction();
        /// <summary>
        /// The four overloads differ only in their parameters; with one bool, the overload taking
        /// only ignoreTimeLimit is chosen, not the one with needsWritableChunks.
        /// </summary>
        void TeleportAction(bool ignoreTimeLimit);
        void TeleportAction(long playerId, bool ignoreTimeLimit = false);
        void TeleportAction(bool ignoreTimeLimit, bool needsWritableChunks);
        void TeleportAction(Vector2i chunkPosition, bool ignoreTimeLimit = false);
        /// <summary>
        /// removeOffset defaults to true, so chunk positions are assumed to still carry the offset
        /// unless the caller says otherwise.
        /// </summary>
        void UnsubscribeChunksAction(List<Vector2i> chunks, bool removeOffset = true);
        void UpdateHotbarAction(IEnumerable<int> hotBar);


        /// <summary>
        /// Every parameter is optional, so a call can update any subset of fields; nullable and
        /// default values stand for fields that are not sent.
        /// </summary>
        void UpdateUserAccountAction(
            string nickname = null,
            long? skin = null,
            string fcmId = null,
            Gender gender = Gender.NotSpecified,
            int age = 0,
            bool? isAway = null,
            string language = null);

        void UseBlockAction(Vector3i blockPosition, Vector2i chunkPosition);
        void UserActivity();
    }
}
