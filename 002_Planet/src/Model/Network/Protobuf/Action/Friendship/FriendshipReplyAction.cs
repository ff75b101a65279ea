/*
 * Answers a friendship request from another user, accepting or declining it and passing a
 * permissions value. The answer is stored in the friendship-reply slot of Msg. The action type and
 * ProtoMessage name that slot, the action is allowed in the main menu or on the map, and it is
 * logged.
 */
using System;
using Planet.Enums;

namespace Planet.Model.Network.Protobuf.Action.Friendship
{
	public class FriendshipReplyAction : ProtoAction
	{
	    //===========================  PUBLIC METHODS AND FUNCTIONS  ==========================

	    public FriendshipReplyAction(long targetUserId, bool isAccepted, int permissions)
	    {
		    var friendAction = new protocol.pFriendshipReplyAction
		    {
			    target_user_id = targetUserId,
			    is_accepted = isAccepted,
			    permissions  = permissions
		    };

			Msg.friendship_reply_action = friendAction;
	    }

	    public override string ToString()
	    {
	        // Logs the target and whether the request was accepted, but not the permissions value.
	        return string.Format("{0}: [target_user_id:{1}, isAccepted:{2}]", ProtoMessage,
				Msg.friendship_reply_action.target_user_id, Msg.friendship_reply_action.is_accepted);
	    }

	    /*
        ==============================
        ||		PUBLIC INTERFACE	||
        ==============================
        */
	    public override protocol.pMessage.Type ProtoActionType
	    {
			get { return protocol.pMessage.Type.FRIENDSHIP_REPLY_ACTION; }
	    }

	    protected override ProtoBuf.IExtensible ProtoMessage
	    {
			get { return Msg.friendship_reply_action; }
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
