/*
 * Turns game-side requests into protobuf action objects and hands them to the connection manager.
 * Each public action method builds one ProtoAction, often passing chunk positions through
 * RemoveOffset first, and calls Send. Send transmits only when online to the configured server
 * address. Otherwise, if no connection attempt is running, it keeps the action as the single
 * suspended action and starts a session. On a successful connection the state becomes Connected
 * and SetupProtocolAction is sent. When protocol setup succeeds, the ping controller starts and
 * the suspended action is replayed. Every sent action is also checked against the current
 * application state, and mismatches can raise RequiredGameStateProblem on the main thread.
 */
using System;
using System.Collections.Generic;
using Planet.Controller;
using Planet.Enums;
using Planet.Model.Network.Protobuf.Action;
using Planet.Model.Network.Protobuf.Action.Friendship;
using Planet.Service.Configuration;
using Planet.Service.Tools;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using Planet.View.Entity;
using protocol;
using UnityEngine;
using CancelFriendshipAction = Planet.Model.Network.Protobuf.Action.Friendship.CancelFriendshipAction;
using ChangeArmorAction = Planet.Model.Network.Protobuf.Action.ChangeArmorAction;
using ChangeFriendPermissionsAction = Planet.Model.Network.Protobuf.Action.ChangeFriendPermissionsAction;
using ChangePasswordAction = Planet.Model.Network.Protobuf.Action.ChangePasswordAction;
using FindUserAction = Planet.Model.Network.Protobuf.Action.Friendship.FindUserAction;
using FriendChatAction = Planet.Model.Network.Protobuf.Action.Friendship.FriendChatAction;
using FriendshipReplyAction = Planet.Model.Network.Protobuf.Action.Friendship.FriendshipReplyAction;
using FriendshipRequestAction = Planet.Model.Network.Protobuf.Action.Friendship.FriendshipRequestAction;
using HandAction = Planet.Model.Network.Protobuf.Action.HandAction;
using HitEntityAction = Planet.Model.Network.Protobuf.Action.HitEntityAction;
using LogoutAction = Planet.Model.Network.Protobuf.Action.LogoutAction;
using PingAction = Planet.Model.Network.Protobuf.Action.PingAction;
using PlayerActivatedAction = Planet.Model.Network.Protobuf.Action.PlayerActivatedAction;
using PlayerDeactivatedAction = Planet.Model.Network.Protobuf.Action.PlayerDeactivatedAction;
using PlayerMoveAction = Planet.Model.Network.Protobuf.Action.PlayerMoveAction;
using PurchaseAction = Planet.Model.Network.Protobuf.Action.PurchaseAction;
using RegisterAction = Planet.Model.Network.Protobuf.Action.RegisterAction;
using RespawnAction = Planet.Model.Network.Protobuf.Action.RespawnAction;
using Thread = Planet.Enums.Thread;

namespace Planet.Service.Network
{
    /// <summary>
    /// Besides sending actions, reacts to connection-manager and process-event callbacks to keep
    /// the application state in step with the connection.
    /// </summary>
    public class ProcessActionService : IProcessActionService
    {
        #region Variables

        private readonly IConfigurationService _configurationService;

        private readonly IConnectionManager _connectionManager;
        private readonly IThreadController _threadController;
        private readonly IToolsService _toolsService;

        /// <summary>
        /// Holds at most one action waiting for a connection. A later Send while offline and not
        /// connecting overwrites it, so only the most recent one is replayed. It is cleared after
        /// protocol setup succeeds.
        /// </summary>
        private ProtoAction _suspendedProtoAction;

        #endregion


        #region Events

        /// <summary>
        /// Raised through the thread controller on the main thread when an action's required state
        /// does not match the current one. It is not raised for OnMap actions or while Offline.
        /// </summary>
        public event Action RequiredGameStateProblem;
        /// <summary>
        /// Raised after a lost connection, once the application state has already been set to
        /// Offline.
        /// </summary>
        public event Action SessionInterrupted;
        /// <summary>
        /// Only forwards the connection manager's event of the same name.
        /// </summary>
        public event Action UDTDllNotFound;

        #endregion


        #region Properties

        /// <summary>
        /// Both properties read straight from the connection manager; this class keeps no
        /// connection flags of its own.
        /// </summary>
        public bool IsOnline => _connectionManager.IsOnline;

        public bool IsConnecting => _connectionManager.IsConnecting;

        #endregion


        #region C-tors

        /// <summary>
        /// The process event service is used only to subscribe to SetupProtocolSucceeded and is not
        /// stored. All other dependencies are kept for the life of the service.
        /// </summary>
        public ProcessActionService(
            IProcessEventService processEventService,
            IThreadController threadController,
            IToolsService toolsService,
            IConnectionManager connectionManager,
            IConfigurationService configurationService)
        {
            SLogger.Log(SLogger.LogComponents.Network, () => $"Constructor - {GetType()}: {GetHashCode()}");

            _configurationService = configurationService;
            _connectionManager = connectionManager;
            _threadController = threadController;
            _toolsService = toolsService;

            // Protocol-setup success is what releases the suspended action, so this subscription
            // completes the connect, setup and replay sequence.
            processEventService.SetupProtocolSucceeded += ProcessEventServiceOnSetupProtocolSucceeded;
            _connectionManager.ConnectionSuccessful += ConnectionManagerOnConnectionSuccessful;
            _connectionManager.ConnectionLost += ConnectionManagerOnConnectionLost;
            _connectionManager.UDTDllNotFound += ConnectionManagerOnUDTDllNotFound;
            // The connection manager raises PingAction itself, and the handler turns it into a
            // PingAction message sent through Send.
            _connectionManager.PingAction += ConnectionManagerOnPingAction;
        }

        #endregion


        #region ProcessActions

        public void ApplyItemToBlockAction(Vector2i chunkPosition, Vector3i blockPosition, pItem handItem, int tdl)
        {
            // The chunk position goes through RemoveOffset before it is placed in the action,
            // while the block position is sent unchanged. The other chunk-addressed methods below
            // do the same unless noted otherwise.
            Send(new Model.Network.Protobuf.Action.ApplyItemToBlockAction(_toolsService.CoordinatesOffsetService.RemoveOffset(chunkPosition), blockPosition, handItem, tdl));
        }

        public void ApplyItemToEntityAction(long entityId, Vector2i chunkPosition, pItem handItem)
        {
            Send(new Model.Network.Protobuf.Action.ApplyItemToEntityAction(entityId, _toolsService.CoordinatesOffsetService.RemoveOffset(chunkPosition), handItem));
        }

        public void CancelFriendship(long targetUserId)
        {
            Send(new CancelFriendshipAction(targetUserId));
        }

        public void ChangeArmorAction(int slot)
        {
            Send(new ChangeArmorAction(slot));
        }

        public void ChangeFriendPermissions(long targetUserId, FriendPermissions friendPermissions)
        {
            // The permissions enum is sent as its integer value. FriendshipReply and
            // FriendshipRequest use the same conversion.
            Send(new ChangeFriendPermissionsAction(targetUserId, (int) friendPermissions));
        }

        public void ChangePasswordAction(string oldPassword, string newPassword)
        {
            Send(new ChangePasswordAction(oldPassword, newPassword));
        }

        public void ChangeRentedChunkTitle(Vector2i position, string title)
        {
            // Unlike most chunk-addressed actions here, the position is sent without RemoveOffset.
            Send(new ChangeRentedChunkTitleAction(position, title));
        }

        public void ChatAction(string message)
        {
            // A null message, or one made only of whitespace (for example "   ", which trims to
            // empty), returns early. Nothing is sent and no session is started.
            if (message == null || message.Trim() == string.Empty)
            {
                return;
            }

            Send(new Model.Network.Protobuf.Action.ProtoChatAction(message));
        }

        public void CleanupRentedChunksAction(List<Vector2i> chunkPositions)
        {
            // The chunk list is passed on as given, with no RemoveOffset step.
            Send(new Model.Network.Protobuf.Action.CleanupRentedChunksAction(chunkPositions));
        }

        public void CloseEntityAction(Vector3i blockPosition, Vector2i chunkPosition)
        {
            Send(new Model.Network.Protobuf.Action.CloseBlockEntityAction(blockPosition, _toolsService.CoordinatesOffsetService.RemoveOffset(chunkPosition)));
        }

        /// <summary>
        /// Switches the tools service to Singleplayer first, then goes offline, but only if
        /// currently online. Calling it while offline still reinitializes the tools service.
        /// </summary>
        public virtual void CloseSession()
        {
            _toolsService.Initialize(GameMode.Singleplayer);
            if (_connectionManager.IsOnline)
            {
                _connectionManager.GoOffline();
            }
        }

        /// <summary>
        /// Sends information that player has consumed item stored in hand
        /// </summary>
        public void ConsumeHandItemAction()
        {
            Send(new Model.Network.Protobuf.Action.ConsumeHandItemAction());
        }

        public void CraftItemAction(int recipeId)
        {
            Send(new Model.Network.Protobuf.Action.CraftItemAction(recipeId));
        }

        /// <summary>
        /// Analytics is logged right after Send returns, whether Send transmitted the action,
        /// suspended it or skipped it while connecting.
        /// </summary>
        public void CreateRoomAction(pRoom room)
        {
            Send(new Model.Network.Protobuf.Action.CreateRoomAction(room));

            var analyticsEventName = "Owned Room Create";
            // Each room field is logged through ToString, so the analytics values are the textual
            // form of the room's enum or number fields.
            var analyticsEventParameters = new Dictionary<string, string>
            {
                {"Game Mode", room.game_mode.ToString()},
                {"Template Id", room.template_id.ToString()},
                {"Edit Privilege", room.edit_privilege.ToString()},
                {"Join Privilege", room.join_privilege.ToString()}
            };

            AnalyticsWrapper.LogEventWithParameters(analyticsEventName, analyticsEventParameters);
        }

        public void DeleteRoomAction(long roomId)
        {
            Send(new Model.Network.Protobuf.Action.DeleteRoomAction(roomId));
            // The delete event carries no parameters, unlike create and edit.
            AnalyticsWrapper.LogEvent($"Owned Room Delete");
        }

        public void DisconnectAction()
        {
            Send(new Model.Network.Protobuf.Action.DisconnectAction());
        }

        public void DropItemAction(int slot, int count)
        {
            Send(new Model.Network.Protobuf.Action.DropItemAction(slot, count));
        }

        public void EditRoomAction(pRoom room)
        {
            Send(new Model.Network.Protobuf.Action.EditRoomAction(room));

            var analyticsEventName = "Owned Room Edit";
            var analyticsEventParameters = new Dictionary<string, string>
            {
                {"Game Mode", room.game_mode.ToString()},
                {"Template Id", room.template_id.ToString()},
                {"Edit Privilege", room.edit_privilege.ToString()},
                {"Join Privilege", room.join_privilege.ToString()}
            };

            AnalyticsWrapper.LogEventWithParameters(analyticsEventName, analyticsEventParameters);
        }

        /// <summary>
        /// The email path uses the RegisterAction constructor with a credentials type. The password
        /// defaults to null when not supplied.
        /// </summary>
        public void EmailRegisterAction(string nickname, string email, string language, string uniqueIdentifier, string password = null)
        {
            Send(new RegisterAction(pCredentialsType.EMAIL, uniqueIdentifier, language, nickname, email, password));
        }

        public void EntityCommandAction(long entityId, Vector2i chunkPosition)
        {
            Send(new Model.Network.Protobuf.Action.EntityCommandAction(entityId, _toolsService.CoordinatesOffsetService.RemoveOffset(chunkPosition)));
        }

        public void FacebookRegisterAction(string fbId, string fbName, string accessToken, string deviceId, string language)
        {
            // Facebook registration uses a different RegisterAction constructor, one that takes
            // the Facebook id, name and access token.
            Send(new RegisterAction(fbId, fbName, accessToken, deviceId, language));
        }

        public void FindRoomsAction(string name)
        {
            // Here the analytics event is logged before Send, the reverse of the order in create,
            // edit and delete.
            AnalyticsWrapper.LogEvent($"Owned Room Find");
            Send(new Model.Network.Protobuf.Action.FindRoomsAction(name));
        }

        public void FindUser(string nickname)
        {
            Send(new FindUserAction(nickname));
        }

        public void FriendChat(long targetUserId, string message)
        {
            // Ordinary chat messages and play invitations share FriendChatAction. The last
            // argument is false here and true in InviteFriendToPlay.
            Send(new FriendChatAction(targetUserId, message, false));
        }

        public void FriendshipReply(long targetUserId, bool isAccepted, FriendPermissions friendPermissions)
        {
            Send(new FriendshipReplyAction(targetUserId, isAccepted, (int) friendPermissions));
        }

        public void FriendshipRequest(long targetUserId, FriendPermissions friendPermissions)
        {
            Send(new FriendshipRequestAction(targetUserId, (int) friendPermissions));
        }

        public void GetMapRegionsAction()
        {
            Send(new Model.Network.Protobuf.Action.GetMapRegionsAction());
        }

        public void GetShopDataAction(int shopId)
        {
            Send(new Model.Network.Protobuf.Action.GetShopDataAction(shopId));
        }

        public void GuestRegisterAction(string deviceUniqueIdentifier, string playerName, string language)
        {
            // Guest registration passes null for both email and password and identifies the player
            // by the device identifier.
            Send(new RegisterAction(pCredentialsType.GUEST, deviceUniqueIdentifier, language, playerName, null, null));
        }

        public void HandAction(ActionType actionType, int slotId)
        {
            // The actionType argument is not passed on here; the action is built from slotId
            // alone. The item overload below behaves the same way. Only the parameterless overload
            // forwards actionType.
            Send(new HandAction(slotId));
        }

        public void HandAction(ActionType actionType, pItem item)
        {
            Send(new HandAction(item));
        }

        public void HandAction(ActionType actionType)
        {
            Send(new HandAction(actionType));
        }

        public void HitEntityAction(long entityId, Vector2i chunkPosition)
        {
            Send(new HitEntityAction(entityId, _toolsService.CoordinatesOffsetService.RemoveOffset(chunkPosition)));
        }

        /// <summary>
        /// Chooses the purchase action type from the running platform. On an unlisted platform the
        /// ArgumentOutOfRangeException is thrown before Send, so nothing is sent or suspended.
        /// </summary>
        public void InAppPurchaseAction(string receipt)
        {
            ProtoAction action;

            switch (Application.platform)
            {
                case RuntimePlatform.OSXEditor:
                case RuntimePlatform.WindowsEditor:
                case RuntimePlatform.Android:
                    // Editors and Android ask Unity IAP's StandardPurchasingModule which store is
                    // active. Google Play gets a GooglePlayPurchaseAction, and any other store
                    // gets an AmazonPurchaseAction.
                    if (UnityEngine.Purchasing.StandardPurchasingModule.Instance().appStore == UnityEngine.Purchasing.AppStore.GooglePlay)
                    {
                        action = new Model.Network.Protobuf.Action.GooglePlayPurchaseAction(receipt);
                    }
                    else
                    {
                        action = new Model.Network.Protobuf.Action.AmazonPurchaseAction(receipt);
                    }

                    break;

                case RuntimePlatform.OSXPlayer:
                case RuntimePlatform.IPhonePlayer:
                    // macOS player and iPhone builds always use the App Store receipt action.
                    action = new Model.Network.Protobuf.Action.AppStorePurchaseAction(receipt);
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }

            Send(action);
        }

        public void InviteFriendToPlay(long userId, string invitationMessage)
        {
            Send(new FriendChatAction(userId, invitationMessage, true));
        }

        public void JoinMapAction(long roomId, int modeId)
        {
            Send(new Model.Network.Protobuf.Action.JoinMapAction(roomId, modeId));
        }

        public void LeaveMapAction()
        {
            Send(new Model.Network.Protobuf.Action.LeaveMapAction());
        }

        /// <summary>
        /// Goes straight to the connection manager and skips Send. There is no online or address
        /// check, no application-state check and no suspension while offline.
        /// </summary>
        public virtual void LeaveMapActionIgnoringAppState()
        {
            _connectionManager.SendAction(new Model.Network.Protobuf.Action.LeaveMapAction());
        }

        public void ListPlayersAction()
        {
            Send(new ListPlayersAction());
        }

        /// <summary>
        /// roomIds defaults to null and is handed to the action as is.
        /// </summary>
        public void ListRoomsRequestAction(pRoomListType type, List<long> roomIds = null)
        {
            Send(new Model.Network.Protobuf.Action.ListRoomsAction(type, roomIds));
        }

        public void LoginAction(pCredentialsType type, long authId, string authKey, string uniqueIdentifier, string facebookId = null)
        {
            Send(new Model.Network.Protobuf.Action.LoginAction(type, authId, authKey, uniqueIdentifier, facebookId));
        }

        public void LogoutAction()
        {
            Send(new LogoutAction());
        }

        public void MoveInventoryItemAction(Vector2i chunkPosition, Vector3i blockPosition, int sourceSlot, int itemId, int count, bool toPlayerInventory, int targetSlot = -1)
        {
            Send(new Model.Network.Protobuf.Action.MoveInventoryItemAction(_toolsService.CoordinatesOffsetService.RemoveOffset(chunkPosition), blockPosition, sourceSlot, itemId, count, toPlayerInventory, targetSlot));
        }

        public void MovePrivateChestItemAction(int sourceSlot, int itemId, int count, bool toPlayerInventory, int targetSlot = -1)
        {
            Send(new Model.Network.Protobuf.Action.MovePrivateChestItemAction(sourceSlot, itemId, count, toPlayerInventory, targetSlot));
        }

        public void OpenEntityAction(Vector3i blockPosition, Vector2i chunkPosition)
        {
            Send(new Model.Network.Protobuf.Action.OpenBlockEntityAction(blockPosition, _toolsService.CoordinatesOffsetService.RemoveOffset(chunkPosition)));
        }

        public void PickItemAction(long id, Vector2i chunkPosition)
        {
            SLogger.Log(SLogger.LogComponents.Network, () => $"PickUpDroppableItem - id: {id}; chunkPosition: {chunkPosition}");
            Send(new Model.Network.Protobuf.Action.PickItemAction(id, _toolsService.CoordinatesOffsetService.RemoveOffset(chunkPosition)));
        }

        /// <summary>
        /// The defaults (false, -1) apply to direct calls. The connection manager's ping callback
        /// always supplies both values.
        /// </summary>
        public void PingAction(bool isUserActive = false, long milliseconds = -1)
        {
            Send(new PingAction(isUserActive, milliseconds));
        }

        public void PlayerActivatedAction()
        {
            Send(new PlayerActivatedAction());
        }

        public void PlayerDeactivatedAction(bool force = false)
        {
            Send(new PlayerDeactivatedAction(force));
        }

        public void PlayerMoveAction(PlayerMoveActionData moveData)
        {
            // The chunk position is rewritten through RemoveOffset on moveData itself before the
            // action is built.
            moveData.ChunkPosition = _toolsService.CoordinatesOffsetService.RemoveOffset(moveData.ChunkPosition);
            Send(new PlayerMoveAction(moveData));
        }

        /// <summary>
        /// quantity defaults to int.MinValue and is passed through unchanged to the action.
        /// </summary>
        public void PurchaseAction(int shopId, long shopItemId, int shopVersion, int quantity = int.MinValue)
        {
            Send(new PurchaseAction(shopId, shopItemId, shopVersion, quantity));
        }

        public void PutBlockAction(Vector3i blockPosition, Vector2i chunkPosition, byte blockType, byte blockData, pBlockEntity blockEntity = null)
        {
            SLogger.Log(SLogger.LogComponents.Network, () => $"[PutBlockAction] blockPosition: {blockPosition}; chunkPosition: {chunkPosition}; blockType: {blockType}");

            Send(new Model.Network.Protobuf.Action.PutBlockAction(blockPosition, _toolsService.CoordinatesOffsetService.RemoveOffset(chunkPosition), blockType, blockData, blockEntity));
        }

        public void RateRoomAction(long roomId, int rating)
        {
            Send(new Model.Network.Protobuf.Action.OwnedRooms.RateRoomAction(roomId, rating));
        }

        /// <summary>
        /// With removeCoordinatesOffset true, each entry of the caller's list is replaced in place
        /// by its RemoveOffset result. With the default false, the positions are sent exactly as
        /// given.
        /// </summary>
        public void RentChunks(List<Vector2i> chunks, int days, bool isBonusChunk = false, bool removeCoordinatesOffset = false)
        {
            if (removeCoordinatesOffset)
            {
                for (var i = 0; i < chunks.Count; i++)
                {
                    chunks[i] = _toolsService.CoordinatesOffsetService.RemoveOffset(chunks[i]);
                }
            }

            Send(new Model.Network.protobuf.Action.RentChunksAction(days, chunks, isBonusChunk));
        }

        public void ResetPasswordAction(string email)
        {
            Send(new Model.Network.Protobuf.Action.ResetPasswordAction(email));
        }

        public void RespawnAction(bool atHome)
        {
            Send(new RespawnAction(atHome));
        }

        public void RestoreSessionAction(long userId, long sessionSecret)
        {
            Send(new Model.Network.Protobuf.Action.RestoreSessionAction(userId, sessionSecret));
        }

        public void RewardedActivityAction(pPayableTaskType type)
        {
            Send(new Model.Network.Protobuf.Action.RewardTaskAction(type));
        }

        /// <summary>
        /// Only sets the flag on the connection manager; the reconnect decision is made there.
        /// </summary>
        public void SetIsAutomaticReconnectAllowed(bool isAllowed)
        {
            _connectionManager.IsAutomaticReconnectAllowed = isAllowed;
        }

        public void SetupProtocolAction(int protocolVersion)
        {
            Send(new Model.Network.Protobuf.Action.SetupProtocolAction(protocolVersion));
        }

        public void ShootAction(Vector3 shootVelocity)
        {
            Send(new Model.Network.Protobuf.Action.ShootAction(shootVelocity));
        }

        /// <summary>
        /// Connects to the configured server's FullAddress. Send calls this when offline and
        /// compares CurrentAddress with the same FullAddress, so a changed configuration causes a
        /// reconnect to the new address.
        /// </summary>
        public virtual void StartSession()
        {
            SLogger.Log(SLogger.LogComponents.Network, () => "ProcessActionService - Start Session");
            _connectionManager.GoOnline(_configurationService.Server.FullAddress);
        }

        /// <summary>
        /// Always replaces each entry of the caller's list in place with its RemoveOffset result,
        /// so the list holds offset-free positions after the call.
        /// </summary>
        public void SubscribeChunksAction(List<Vector2i> chunks)
        {
            for (var i = 0; i < chunks.Count; i++)
            {
                chunks[i] = _toolsService.CoordinatesOffsetService.RemoveOffset(chunks[i]);
            }

            Send(new Model.Network.Protobuf.Action.SubscribeChunksAction(chunks));
        }

        public void SuicideAction()
        {
            Send(new Model.Network.Protobuf.Action.SuicideAction());
        }

        public void TeleportAction(bool ignoreTimeLimit)
        {
            Send(new Model.Network.Protobuf.Action.TeleportAction(ignoreTimeLimit));
        }

        /// <summary>
        /// The four TeleportAction overloads only pick a constructor. The chunk-position overload
        /// sends its position without RemoveOffset.
        /// </summary>
        public void TeleportAction(bool ignoreTimeLimit, bool needsWritableChunks)
        {
            Send(new Model.Network.Protobuf.Action.TeleportAction(ignoreTimeLimit, needsWritableChunks));
        }

        public void TeleportAction(long playerId, bool ignoreTimeLimit = false)
        {
            Send(new Model.Network.Protobuf.Action.TeleportAction(playerId, ignoreTimeLimit));
        }

        public void TeleportAction(Vector2i chunkPosition, bool ignoreTimeLimit = false)
        {
            Send(new Model.Network.Protobuf.Action.TeleportAction(chunkPosition, ignoreTimeLimit));
        }

        /// <summary>
        /// removeOffset defaults to true. Passing false sends the list untouched, for positions
        /// that are already offset-free.
        /// </summary>
        public void UnsubscribeChunksAction(List<Vector2i> chunks, bool removeOffset = true)
        {
            if (removeOffset)
            {
                for (var i = 0; i < chunks.Count; i++)
                {
                    chunks[i] = _toolsService.CoordinatesOffsetService.RemoveOffset(chunks[i]);
                }
            }
            Send(new Model.Network.Protobuf.Action.UnSubscribeChunksAction(chunks));
        }

        public void UpdateHotbarAction(IEnumerable<int> hotBar)
        {
            Send(new Model.Network.Protobuf.Action.UpdateHotbarAction(hotBar));
        }

        /// <summary>
        /// Every field is optional. Null, NotSpecified and 0 are passed on to the action unchanged.
        /// </summary>
        public void UpdateUserAccountAction(string nickname = null, long? skin = null, string fcmId = null, Gender gender = Gender.NotSpecified, int age = 0, bool? isAway = null, string language = null)
        {
            Send(new UpdateUserAccountAction(nickname, skin, fcmId, gender, age, isAway, language));
        }

        public void UseBlockAction(Vector3i blockPosition, Vector2i chunkPosition)
        {
            Send(new Model.Network.Protobuf.Action.UseBlockAction(blockPosition, _toolsService.CoordinatesOffsetService.RemoveOffset(chunkPosition)));
        }

        public void UserActivity()
        {
            // Forwards to the connection manager, which is the side that raises the ping callback
            // with an isUserActive flag.
            _connectionManager.UserActivity();
        }

        #endregion


        #region Event handlers

        /// <summary>
        /// The state is set to Offline before SessionInterrupted is raised, so subscribers already
        /// see Offline. Later mismatched actions are then reported quietly by
        /// OnRequiredGameStateProblem.
        /// </summary>
        private void ConnectionManagerOnConnectionLost()
        {
            _toolsService.ApplicationStateManager.SetState(ApplicationState.Offline);
            OnSessionInterrupted();
        }

        private void ConnectionManagerOnConnectionSuccessful()
        {
            // Connected is set before the setup action so that the state check in
            // CheckApplicationStateAndSendAction compares against Connected.
            _toolsService.ApplicationStateManager.SetState(ApplicationState.Connected);

            // This sends through Send, so it only goes out if the manager already reports online
            // at the configured address.
            SetupProtocolAction(82);
        }

        private void ConnectionManagerOnPingAction(bool isUserActive, long clientTimeMilliseconds)
        {
            // Goes through Send like any other action, so it is subject to the same online,
            // address and application-state checks.
            PingAction(isUserActive, clientTimeMilliseconds);
        }

        private void ConnectionManagerOnUDTDllNotFound()
        {
            UDTDllNotFound?.Invoke();
        }

        private void ProcessEventServiceOnSetupProtocolSucceeded(pProtocolSettings protocolSettings)
        {
            // Pinging starts only after protocol setup, not on raw connection success.
            _connectionManager.StartPingController();

            // A suspended SetupProtocolAction is not replayed, because the connection handler
            // already sent one on connect and a replay would send it twice. Any other suspended
            // action is sent once through Send.
            if (_suspendedProtoAction != null && !(_suspendedProtoAction is Model.Network.Protobuf.Action.SetupProtocolAction))
            {
                SLogger.Log(SLogger.LogComponents.Network, () => $"Sending _suspendedProtoAction: {_suspendedProtoAction}");
                Send(_suspendedProtoAction);
            }

            // Cleared unconditionally after the replay attempt. If the replayed Send suspended the
            // action again, that new value is discarded here too.
            _suspendedProtoAction = null;
        }

        #endregion


        #region Sending messages

        /// <summary>
        /// Has three outcomes. When online to the configured address, the action goes on to the
        /// state check. When offline or online elsewhere, and not already connecting, the action
        /// becomes the suspended action and a session starts. While a connection attempt is
        /// running, the action is neither sent nor stored. For example, after the server address
        /// changes, IsOnline is true but the addresses differ, so the second branch reconnects to
        /// the new address.
        /// </summary>
        protected virtual void Send(ProtoAction protoAction)
        {
            if (_connectionManager.IsOnline && _connectionManager.CurrentAddress == _configurationService.Server.FullAddress)
            {
                CheckApplicationStateAndSendAction(protoAction);
            }
            else if (!_connectionManager.IsConnecting)
            {
                SLogger.Log(SLogger.LogComponents.Network, () => $"Suspend action sending: {protoAction}");
                _suspendedProtoAction = protoAction;
                StartSession();
            }
        }

        /// <summary>
        /// Sends only when the current state equals the action's RequiredApplicationState. A
        /// mismatch on an OnMap action is dropped without any report; any other mismatch goes to
        /// OnRequiredGameStateProblem.
        /// </summary>
        private void CheckApplicationStateAndSendAction(ProtoAction protoAction)
        {
            if (_toolsService.ApplicationStateManager.IsCurrentApplicationStateEqualTo(protoAction.RequiredApplicationState))
            {
                _connectionManager.SendAction(protoAction);
            }
            else if (protoAction.RequiredApplicationState != ApplicationState.OnMap)
            {
                OnRequiredGameStateProblem(protoAction);
            }
        }

        #endregion


        #region Events callers

        /// <summary>
        /// While Offline a mismatch is expected, so it returns without logging. Otherwise it logs
        /// the action, the required state, the actual state and a stack trace.
        /// </summary>
        private void OnRequiredGameStateProblem(ProtoAction protoAction)
        {
            if (_toolsService.ApplicationStateManager.IsCurrentApplicationStateEqualTo(ApplicationState.Offline))
            {
                return;
            }

            SLogger.LogError($"ProtoAction: {protoAction} is required: {protoAction.RequiredApplicationState} but actually game state is: {_toolsService.ApplicationStateManager.CurrentState}\n {new System.Diagnostics.StackTrace().Dump(300)}");

            // Queued as a non-immediate Critical task so that subscribers run on the main thread,
            // even when Send was called from another thread.
            _threadController.AddTaskToMainThread(() => RequiredGameStateProblem?.Invoke(), immediate: false, taskType: Thread.TaskType.Critical);
        }

        private void OnSessionInterrupted()
        {
            // Invoked directly on the calling thread, unlike RequiredGameStateProblem, which is
            // marshalled to the main thread.
            SessionInterrupted?.Invoke();
        }

        #endregion
    }
}
