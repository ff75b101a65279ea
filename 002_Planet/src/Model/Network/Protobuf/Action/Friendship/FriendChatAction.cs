/*
 * Builds a chat message to one friend, optionally flagged as an invitation to play, and stores it
 * in the friend-chat slot of Msg. The action type and ProtoMessage both name that slot. The action
 * is allowed in the main menu or on the map, and it is logged.
 */
using System;
using Planet.Enums;

namespace Planet.Model.Network.Protobuf.Action.Friendship
{
    public class FriendChatAction : ProtoAction
    {
        //===========================  PUBLIC METHODS AND FUNCTIONS  ==========================

        public FriendChatAction(long targetUserId, string message, bool inviteToPlay = false)
        {
            var chatAction = new protocol.pFriendChatAction
            {
                friend_id = targetUserId,
                message = message,
                invites_to_play = inviteToPlay
            };

            Msg.friend_chat_action = chatAction;
        }

        public override string ToString()
        {
            // Shows only the friend id and the text; the invite flag is left out of the log line.
            return string.Format("{0}: friend_id:{1}; message:{2}]", ProtoMessage,
                Msg.friend_chat_action.friend_id, Msg.friend_chat_action.message);
        }

        public override protocol.pMessage.Type ProtoActionType
        {
            get { return protocol.pMessage.Type.FRIEND_CHAT_ACTION; }
        }

        protected override ProtoBuf.IExtensible ProtoMessage
        {
            get { return Msg.friend_chat_action; }
        }

        public override ApplicationState RequiredApplicationState
        {
            get { return ApplicationState.MainMenu | ApplicationState.OnMap; }
        }

        public override bool Logging
        {
            get
            {
                return true;
            }
        }


    }
}
