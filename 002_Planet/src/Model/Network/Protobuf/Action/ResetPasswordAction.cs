/*
 * Builds a password-reset request for one email address and stores it in the reset-password slot
 * of Msg. It is allowed in the account or main-menu state, it is logged, and its ToString prints
 * the email.
 */
using Planet.Enums;
using protocol;

namespace Planet.Model.Network.Protobuf.Action
{
	public class ResetPasswordAction : ProtoAction
	{
		public override pMessage.Type ProtoActionType
		{
			get { return pMessage.Type.RESET_PASSWORD_ACTION; }
		}

		protected override ProtoBuf.IExtensible ProtoMessage
		{
			get { return Msg.reset_password_action; }
		}

		public override ApplicationState RequiredApplicationState
		{
			get { return ApplicationState.Account | ApplicationState.MainMenu; }
		}

		public override bool Logging
		{
			get { return true; }
		}

		public ResetPasswordAction(string email)
		{
			var resetPasswordAction = new pResetPasswordAction()
			{
				email = email

			};

			Msg.reset_password_action = resetPasswordAction;
		}

		public override string ToString()
		{
			return string.Format("{0}: [email:{1}]", ProtoMessage, Msg.reset_password_action.email);
		}
	}
}
