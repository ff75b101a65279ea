/*
 * Builds the message that cancels a friendship with one user, identified by id, and stores it in
 * the cancel-friendship slot of the shared Msg. The action type and ProtoMessage both point at
 * that slot. The action may be used from the main menu or on the map, and it is logged.
 */
using System;
using Planet.Enums;

namespace Planet.Model.Network.Protobuf.Action.Friendship
{
    public class CancelFriendshipAction : ProtoAction
    {
        //===========================  PUBLIC METHODS AND FUNCTIONS  ==========================

        public CancelFriendshipAction(long userId)
        {
            protocol.pCancelFriendshipAction cancelFriendshipAction = new protocol.pCancelFriendshipAction
            {
                friend_id = userId               
            };
            // ProtoMessage and ToString both read this field back, so it must be set before either
            // of them is used.
            Msg.cancel_friendship_action = cancelFriendshipAction;
        }

        public override string ToString()
        {
            return string.Format("{0}: [friend_id:{1}]", ProtoMessage,
                               Msg.cancel_friendship_action.friend_id);
        }


        /*
        ==============================
        ||		PUBLIC INTERFACE	||
        ==============================
        */
        public override protocol.pMessage.Type ProtoActionType
        {
            get { return protocol.pMessage.Type.CANCEL_FRIENDSHIP_ACTION; }
        }

        protected override ProtoBuf.IExtensible ProtoMessage
        {
            get { return Msg.cancel_friendship_action; }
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
