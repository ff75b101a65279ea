/*
 * Builds a request to restore a user session from a user id and a session secret, and stores it in
 * the restore-session slot of Msg. It is permitted in every application state and is logged.
 */
using System;
using Planet.Enums;

namespace Planet.Model.Network.Protobuf.Action
{
	internal class RestoreSessionAction : ProtoAction
	{
		//===========================  PUBLIC METHODS AND FUNCTIONS  ==========================

		public RestoreSessionAction(long userId, long sessionSecret)
		{
			var restoreAction = new protocol.pRestoreUserSessionAction
			{
				user_id = userId,
				session_secret = sessionSecret
			};     

			Msg.restore_user_session_action = restoreAction;
		}

		public override string ToString()
		{
			// The secret is replaced by asterisks so it never reaches the log text; only the user
			// id is shown.
			return string.Format("{0}: [user_id:{1}, session_secret:{2}", ProtoMessage,
				Msg.restore_user_session_action.user_id, "***");
		}

		/*
        ==============================
        ||		PUBLIC INTERFACE	||
        ==============================
        */
		public override protocol.pMessage.Type ProtoActionType
		{
			get { return protocol.pMessage.Type.RESTORE_USER_SESSION_ACTION; }
		}

		protected override ProtoBuf.IExtensible ProtoMessage
		{
			get { return Msg.restore_user_session_action; }
		}

		public override ApplicationState RequiredApplicationState
		{
			get { return ApplicationState.All; }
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
