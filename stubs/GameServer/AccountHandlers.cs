// Stand-in for the game's online server: the account actions (protocol setup, register, log in,
// restore a session, log out, account updates, ping).
using System;
using System.Collections.Generic;
using protocol;

namespace GameServer
{
    public static class AccountHandlers
    {
        public const int MinNicknameLength = 3;
        public const int MaxNicknameLength = 16;

        public static void Register(IDictionary<pMessage.Type, Handler> handlers)
        {
            handlers[pMessage.Type.SETUP_PROTOCOL_ACTION] = SetupProtocol;
            handlers[pMessage.Type.REGISTER_ACTION] = RegisterAccount;
            handlers[pMessage.Type.LOGIN_ACTION] = Login;
            handlers[pMessage.Type.RESTORE_USER_SESSION_ACTION] = RestoreSession;
            handlers[pMessage.Type.LOGOUT_ACTION] = Logout;
            handlers[pMessage.Type.DISCONNECT_ACTION] = Disconnect;
            handlers[pMessage.Type.UPDATE_USER_ACCOUNT_ACTION] = UpdateUserAccount;
            handlers[pMessage.Type.PING_ACTION] = Ping;
        }

        private static World World => Server.World;

        private static void SetupProtocol(Session session, pMessage message)
        {
            var settings = new pProtocolSettings
            {
                ping_interval_sec = 10,
                keep_alive_timeout_sec = 60,
                idle_timeout_sec = 900,
                max_chat_message_length = MapHandlers.MaxChatMessageLength,
                min_nickname_length = MinNicknameLength,
                max_nickname_length = MaxNicknameLength,
                move_actions_interval_ms = 200,
                entity_moves_interval_ms = 200,
                max_subscribed_chunks = MapHandlers.MaxSubscribedChunks,
                max_put_block_distance = MapHandlers.MaxPutBlockDistance,
                max_hit_distance = 4f,
                safe_height_to_fall = 3f,
                pick_up_radius = 2.5f,
                gravity_acceleration = -0.08f,
                max_chunk_rent_days = 30,
                max_chunks_per_rent_action = 100
            };
            for (var i = 0; i < byte.MaxValue; i++)
            {
                settings.valid_block_types.Add(i);
            }
            for (var i = 0; i < 500; i++)
            {
                settings.valid_item_types.Add(i);
            }
            StoreHandlers.AddSettings(settings);
            RoomHandlers.AddSettings(settings);
            session.Send(new pMessage
            {
                type = pMessage.Type.SETUP_PROTOCOL_SUCCEEDED_EVENT,
                setup_protocol_succeeded_event = new pSetupProtocolSucceededEvent { protocol_settings = settings }
            });
        }

        private static void RegisterAccount(Session session, pMessage message)
        {
            var credentials = message.register_action.register_credentials;
            if (credentials == null)
            {
                RegisterFailed(session, ActionError.InvalidInput);
                return;
            }

            Account account;
            switch (credentials.type)
            {
                case pCredentialsType.EMAIL:
                    if (string.IsNullOrEmpty(credentials.email))
                    {
                        RegisterFailed(session, ActionError.InvalidInput);
                        return;
                    }
                    account = World.FindByEmail(credentials.email);
                    if (account != null)
                    {
                        // A known address signs in again with its password.
                        if (account.Password != null && account.Password != credentials.password)
                        {
                            RegisterFailed(session, ActionError.EMAIL_CHANGE_PENDING);
                            return;
                        }
                        RegisterSucceeded(session, account);
                        return;
                    }
                    break;
                case pCredentialsType.GUEST:
                    break;
                default:
                    // FACEBOOK too: social sign-in is not available here.
                    RegisterFailed(session, ActionError.InvalidInput);
                    return;
            }

            string nickname = null;
            if (!string.IsNullOrEmpty(credentials.nickname))
            {
                nickname = credentials.nickname.Trim();
                var error = CheckNickname(nickname, null);
                if (error.HasValue)
                {
                    RegisterFailed(session, error.Value);
                    return;
                }
            }

            account = World.CreateAccount(credentials.type);
            account.DeviceId = credentials.device_id;
            account.Email = credentials.email;
            account.Password = credentials.password;
            account.FacebookId = credentials.fb_id;
            account.Language = message.register_action.language;
            account.Nickname = nickname ?? "Player" + account.Id;
            RegisterSucceeded(session, account);
        }

        private static void Login(Session session, pMessage message)
        {
            var credentials = message.login_action.login_credentials;
            Account account;
            // Social sign-in is not available here: FACEBOOK credentials never log in.
            if (credentials == null || credentials.type == pCredentialsType.FACEBOOK || !World.Accounts.TryGetValue(credentials.id, out account) || account.AuthKey != credentials.auth_key)
            {
                session.Send(new pMessage
                {
                    type = pMessage.Type.LOGIN_FAILED_EVENT,
                    login_failed_event = new pLoginFailedEvent { error_code = ActionError.UNKNOWN_USER }
                });
                return;
            }

            // A login elsewhere ends the session running on another connection.
            if (account.Session != null && account.Session != session)
            {
                account.Session.Send(new pMessage
                {
                    type = pMessage.Type.REMOTE_LOGOUT_EVENT,
                    remote_logout_event = new pRemoteLogoutEvent { reason = pRemoteLogoutReason.LOGIN_FROM_ANOTHER_CLIENT }
                });
                account.Session.Account = null;
                MapHandlers.RemoveFromMap(account);
            }
            if (session.Account != null && session.Account != account)
            {
                EndSession(session.Account);
            }

            account.SessionSecret = World.NewSecret();
            account.Session = session;
            session.Account = account;
            session.Send(new pMessage
            {
                type = pMessage.Type.LOGIN_SUCCEEDED_EVENT,
                login_succeeded_event = new pLoginSucceededEvent
                {
                    user_account = account.ToUserAccount(),
                    session_secret = account.SessionSecret
                }
            });
            FriendHandlers.LoggedIn(account);
        }

        private static void RestoreSession(Session session, pMessage message)
        {
            var action = message.restore_user_session_action;
            Account account;
            if (!World.Accounts.TryGetValue(action.user_id, out account) || account.SessionSecret == 0 || account.SessionSecret != action.session_secret)
            {
                session.Send(new pMessage
                {
                    type = pMessage.Type.RESTORE_USER_SESSION_FAILED_EVENT,
                    restore_user_session_failed_event = new pRestoreUserSessionFailedEvent { error_code = ActionError.SessionExpired }
                });
                return;
            }

            if (account.Session != null && account.Session != session)
            {
                account.Session.Account = null;
            }
            account.Session = session;
            session.Account = account;
            session.Send(new pMessage
            {
                type = pMessage.Type.RESTORE_USER_SESSION_SUCCEEDED_EVENT,
                restore_user_session_succeeded_event = new pRestoreUserSessionSucceededEvent
                {
                    user_account = account.ToUserAccount(),
                    is_on_map = account.Player != null,
                    session_secret = account.SessionSecret
                }
            });
            FriendHandlers.LoggedIn(account);
        }

        private static void Logout(Session session, pMessage message)
        {
            if (session.Account != null)
            {
                EndSession(session.Account);
                session.Account = null;
            }
            session.Send(new pMessage
            {
                type = pMessage.Type.LOGOUT_SUCCEEDED_EVENT
            });
        }

        private static void Disconnect(Session session, pMessage message)
        {
            if (session.Account != null)
            {
                MapHandlers.RemoveFromMap(session.Account);
                session.Account.Session = null;
                FriendHandlers.Changed(session.Account);
                session.Account = null;
            }
            session.Close();
        }

        private static void UpdateUserAccount(Session session, pMessage message)
        {
            var account = session.Account;
            if (account == null)
            {
                session.Send(Events.ActionFailed(message.type, ActionError.UserNotLoggedIn));
                return;
            }

            var action = message.update_user_account_action;
            if (action.skinSpecified && !StoreHandlers.OwnsSkin(account, action.skin))
            {
                session.Send(Events.ActionFailed(message.type, ActionError.NOT_ENOUGH_CURRENCY));
                return;
            }
            if (action.nicknameSpecified)
            {
                var nickname = action.nickname.Trim();
                var error = CheckNickname(nickname, account);
                if (error.HasValue)
                {
                    session.Send(Events.ActionFailed(message.type, error.Value));
                    return;
                }
                if (nickname != action.nickname)
                {
                    session.Send(new pMessage
                    {
                        type = pMessage.Type.NICKNAME_CORRECTED_EVENT,
                        nickname_corrected_event = new pNicknameCorrectedEvent { old_value = action.nickname, new_value = nickname }
                    });
                }
                account.Nickname = nickname;
            }
            if (action.skinSpecified)
            {
                account.Skin = action.skin;
            }
            if (action.fcm_idSpecified)
            {
                account.FcmId = action.fcm_id;
            }
            if (action.genderSpecified)
            {
                account.Gender = action.gender;
            }
            if (action.ageSpecified)
            {
                account.Age = action.age;
            }
            if (action.languageSpecified)
            {
                account.Language = action.language;
            }
            if (action.is_awaySpecified)
            {
                account.IsAway = action.is_away;
            }

            session.Send(Events.UserAccountUpdated(account));
            if (account.Player != null)
            {
                MapHandlers.SendToOthers(account.Player, Events.PlayerUpdated(account.Player));
            }
        }

        private static void Ping(Session session, pMessage message)
        {
            session.Send(new pMessage
            {
                type = pMessage.Type.PING_EVENT,
                ping_event = new pPingEvent
                {
                    client_time = message.ping_action.time,
                    server_time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()
                }
            });
        }

        /// <summary>Null when the nickname may be taken by this account, else the reason it may not.</summary>
        private static ActionError? CheckNickname(string nickname, Account account)
        {
            if (nickname.Length < MinNicknameLength || nickname.Length > MaxNicknameLength)
            {
                return ActionError.INVALID_USERNAME;
            }
            var owner = World.FindByNickname(nickname);
            if (owner != null && owner != account)
            {
                return ActionError.USERNAME_ALREADY_EXISTS;
            }
            return null;
        }

        private static void EndSession(Account account)
        {
            MapHandlers.RemoveFromMap(account);
            account.SessionSecret = 0;
            account.Session = null;
            FriendHandlers.Changed(account);
        }

        private static void RegisterFailed(Session session, ActionError error)
        {
            session.Send(new pMessage
            {
                type = pMessage.Type.REGISTER_FAILED_EVENT,
                register_failed_event = new pRegisterFailedEvent { error_code = error }
            });
        }

        private static void RegisterSucceeded(Session session, Account account)
        {
            session.Send(new pMessage
            {
                type = pMessage.Type.REGISTER_SUCCEEDED_EVENT,
                register_succeeded_event = new pRegisterSucceededEvent
                {
                    login_credentials = new pLoginCredentials
                    {
                        type = account.Type,
                        id = account.Id,
                        auth_key = account.AuthKey,
                        device_id = account.DeviceId,
                        fb_id = account.FacebookId
                    }
                }
            });
        }
    }
}
