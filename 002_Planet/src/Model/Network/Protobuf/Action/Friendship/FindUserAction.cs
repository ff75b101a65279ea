/*
 * Builds a user search by nickname and stores it in the find-user slot of Msg, passing the
 * nickname through without checks. The action type and ProtoMessage both name that slot. The
 * action is allowed in the main menu or on the map, and it is logged.
 */
using System;
using Planet.Enums;

namespace Planet.Model.Network.Protobuf.Action.Friendship
{
    public class FindUserAction : ProtoAction
    {
        //===========================  PUBLIC METHODS AND FUNCTIONS  ==========================

        public FindUserAction(string nickname)
        {
            var fAction = new protocol.pFindUserAction
            {
                nickname = nickname
            };

            Msg.find_user_action = fAction;
        }

        public override string ToString()
        {
            // Prints the message object followed by the nickname being searched for.
            return string.Format("{0}: [nickname:{1}]", ProtoMessage,
                Msg.find_user_action.nickname);
        }

        /*
        ==============================
        ||		PUBLIC INTERFACE	||
        ==============================
        */
        public override protocol.pMessage.Type ProtoActionType
        {
            get { return protocol.pMessage.Type.FIND_USER_ACTION; }
        }

        protected override ProtoBuf.IExtensible ProtoMessage
        {
            get { return Msg.find_user_action; }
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
