/*
 * Builds a friendship request to the user with the given id, carrying a permissions value, and
 * stores it in the friendship-request slot of Msg. The action type and ProtoMessage name that
 * slot. The action is allowed in the main menu or on the map, and it is logged.
 */
using System;
using Planet.Enums;

namespace Planet.Model.Network.Protobuf.Action.Friendship
{
	public class FriendshipRequestAction : ProtoAction
	{
		//===========================  PUBLIC METHODS AND FUNCTIONS  ==========================
		
        public FriendshipRequestAction(long targetUserId, int permissions)
		{
			protocol.pFriendshipRequestAction friendAction = new protocol.pFriendshipRequestAction
				{
					target_user_id = targetUserId,
					permissions = permissions
				};
			Msg.friendship_request_action = friendAction;
		}

		public override string ToString()
		{
			// Only the target id appears in the log text; the permissions value is left out.
			return string.Format("{0}: [target_user_id:{1}]", ProtoMessage,
				Msg.friendship_request_action.target_user_id);
		}
		
		/*
        ==============================
        ||		PUBLIC INTERFACE	||
        ==============================
        */
		public override protocol.pMessage.Type ProtoActionType
		{
			get { return protocol.pMessage.Type.FRIENDSHIP_REQUEST_ACTION; }
		}

		protected override ProtoBuf.IExtensible ProtoMessage
		{
            get { return Msg.friendship_request_action; }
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
