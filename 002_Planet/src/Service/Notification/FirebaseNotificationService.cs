/*
 * Listens for Firebase Cloud Messaging token and message callbacks and turns them into values that
 * other code collects later. A received token is kept until SendFcmToken passes it to the account
 * update action, which happens right away if the application is in one of the listed states. An
 * opened notification with a type entry stores its sender's user id, and GetSenderId returns that
 * id once and then resets it. Each handler unsubscribes itself on its first call, so only one
 * token and one message are handled.
 */
using System;
using Firebase.Messaging;
using Planet.Enums;
using Planet.Service.Network;
using Planet.Service.Tools;
using Planet.Tools;

namespace Planet.Service.Notification
{
    public class FirebaseNotificationService : IFirebaseNotificationService
    {
        private const string MessageTypeKey = "type";
        private const string SourceUserIdKey = "sourceUserId";

        private readonly IProcessActionService _processActionService;
        private readonly IToolsService _toolsService;

        private bool _initialized;
        private string _token;
        /// <summary>
        /// long.MinValue means that no sender id is pending.
        /// </summary>
        private long _lastUserId = long.MinValue;

        public FirebaseNotificationService(IProcessActionService processActionService,
            IToolsService toolsService)
        {
            _processActionService = processActionService;
            _toolsService = toolsService;
        }

        /// <summary>
        /// Read-once: the pending id is returned and the slot is reset, so a second call returns
        /// long.MinValue until another notification arrives.
        /// </summary>
        public long GetSenderId()
        {
            long senderId = _lastUserId;
            _lastUserId = long.MinValue;
            return senderId;
        }

        public void Initialize()
        {
            // Guards against subscribing twice; _initialized stays false if subscribing throws, so
            // a later call tries again.
            if (_initialized)
            {
                return;
            }

            try
            {
                FirebaseMessaging.TokenReceived += FirebaseMessagingOnTokenReceived;
                FirebaseMessaging.MessageReceived += FirebaseMessagingOnMessageReceived;
                _initialized = true;
            }
            catch (Exception e)
            {
                SLogger.LogException(new Exception($"FirebaseMessaging initialize exception: ", e));
            }
        }

        public void SendFcmToken()
        {
            // The token is cleared after it is sent, so each received token is sent at most once.
            if (string.IsNullOrEmpty(_token))
            {
                return;
            }
            
            _processActionService.UpdateUserAccountAction(fcmId: _token);
            _token = string.Empty;
        }

        private void FirebaseMessagingOnMessageReceived(object sender, MessageReceivedEventArgs message)
        {
            // Unsubscribing first means that even a null or ignored message ends message handling
            // for this instance.
            FirebaseMessaging.MessageReceived -= FirebaseMessagingOnMessageReceived;
            if (message == null || message.Message == null)
            {
                SLogger.LogException(new Exception($"{nameof(FirebaseMessagingOnMessageReceived)}: message is null."));
                return;
            }

            // Only notifications the user opened that carry at least one data entry are
            // considered.
            if (!message.Message.NotificationOpened || message.Message.Data.Count <= 0)
            {
                return;
            }
            
            string type;
            // A message without a type entry is ignored and leaves any pending sender id
            // untouched.
            if (!message.Message.Data.TryGetValue(MessageTypeKey, out type))
            {
                return;
            }
            
            string sourceUserIdString;
            message.Message.Data.TryGetValue(SourceUserIdKey, out sourceUserIdString);
            // A missing or non-numeric sourceUserId leaves long.MinValue, so GetSenderId then
            // reports no sender; a value of "42" stores 42.
            if (!long.TryParse(sourceUserIdString, out _lastUserId))
            {
                _lastUserId = long.MinValue;
            }
        }

        private void FirebaseMessagingOnTokenReceived(object sender, TokenReceivedEventArgs token)
        {
            FirebaseMessaging.TokenReceived -= FirebaseMessagingOnTokenReceived;
            if (token == null || string.IsNullOrEmpty(token.Token))
            {
                SLogger.LogException(new Exception($"{nameof(FirebaseMessagingOnTokenReceived)}: token is null or empty."));
                return;
            }

            _token = token.Token;
            // The token is sent right away only in the listed application states; otherwise it
            // waits for an explicit SendFcmToken call.
            if (_toolsService.ApplicationStateManager.IsCurrentApplicationStateEqualTo(ApplicationState.MainMenu | 
                                                                                       ApplicationState.OnMap))
            {
                SendFcmToken();
            }
        }

        private enum MessageType
        {
            None = 0,
            FriendChatMessage = 1,
            FriendshipRequest = 2
        }
    }
}
