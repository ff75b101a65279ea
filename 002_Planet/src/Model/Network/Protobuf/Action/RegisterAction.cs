using Planet.Enums;
using protocol;

namespace Planet.Model.Network.Protobuf.Action
{
	/// <summary>
	/// Builds the registration message for either a Facebook login or a guest or email signup; the
	/// credentials type decides which fields the server reads.
	/// </summary>
	public class RegisterAction : ProtoAction
	{
		//===========================  PUBLIC METHODS AND FUNCTIONS  ==========================

		/// <summary>
		/// Constructor for FB registration: you'll be mapped to an existing guest account
		/// or created a new account if not found.
		/// </summary>
		/// <param name="fbId">Facebook Id.</param>
		/// <param name="fbName">Facebook Name.</param>
		/// <param name="accessToken">Valid token from FB.</param>
		/// <param name="deviceId">Unity Device id.</param>
		/// <param name="language">Language of the system.</param>
		public RegisterAction(string fbId, string fbName, string accessToken, string deviceId, string language)
		{
			// Language is set on the outer action, not inside the credentials.
			var registerAction = new pRegisterAction
			{
				language = language
			};

			// The Facebook path always sends CTYPE_FACEBOOK and uses the Facebook display name as
			// the nickname.
			var pRegCredentials = new pRegisterCredentials
			{
				type = pCredentialsType.FACEBOOK,
				device_id = deviceId,
				fb_id = fbId,
				nickname = fbName,
				fb_access_token = accessToken
			};

			registerAction.register_credentials = pRegCredentials;
			
			Msg.register_action = registerAction;
		}

		/// <summary>
		/// Constructor for Guest or account registration from email form. Credentials must be given
		/// for email registration, that's what type of registration will be created.
		/// </summary>
		/// <param name="type">Type of credentials you're registering with.</param>
		/// <param name="deviceId">Unity device Id.</param>
		/// <param name="language">Language of the game..</param>
		/// <param name="nickname">If not null and not empty, a nickname.</param>
		/// <param name="email">for claiming credentials party (guest + email registration)</param>
		/// <param name="password">for claiming credentials party (guest + email registration)</param>
		public RegisterAction(pCredentialsType type, string deviceId, string language, string nickname = null, string email = null, string password = null)
		{
			var registerAction = new pRegisterAction
			{
				language = language
			};

			var pRegCredentials = new pRegisterCredentials
			{
				type = type,
				device_id = deviceId,
			};

			// Null or empty optional fields are left unset, so the server sees them as absent
			// rather than as empty strings.
			if (!string.IsNullOrEmpty(nickname))
			{
				pRegCredentials.nickname = nickname;
			}

			if (!string.IsNullOrEmpty(email))
			{
				pRegCredentials.email = email;
			}

			if (!string.IsNullOrEmpty(password))
			{
				pRegCredentials.password = password;
			}

			registerAction.register_credentials = pRegCredentials;

			Msg.register_action = registerAction;
		}

		/// <summary>
		/// The access token and password are printed as "***" so that logging this action never
		/// writes them out.
		/// </summary>
		public override string ToString()
		{
			switch (Msg.register_action.register_credentials.type)
			{
				case pCredentialsType.GUEST:
					return string.Format("RegisterAction.GUEST Name: {0}, DeviceId: {1}",
						Msg.register_action.register_credentials.nickname,
						Msg.register_action.register_credentials.device_id);
				case pCredentialsType.FACEBOOK:
					return string.Format("RegisterAction.FACEBOOK Name: {0}, fb_access_token: {1}, device_id: {2}, fb_id: {3}",
						Msg.register_action.register_credentials.nickname,
						"***",
						Msg.register_action.register_credentials.device_id,
						Msg.register_action.register_credentials.fb_id);
				case pCredentialsType.EMAIL:
					return string.Format("RegisterAction.EMAIL Name: {0}, DeviceId: {1}, Email: {2}, Password: {3}",
						Msg.register_action.register_credentials.nickname,
						Msg.register_action.register_credentials.device_id,
						Msg.register_action.register_credentials.email,
						"***");
				// Any credentials type not listed here is reported as invalid and its fields are
				// not printed.
				default:
					return "Invalid registration action";
			}
		}

		/*
		==============================
		||		PUBLIC INTERFACE	||
		==============================
		*/
		public override pMessage.Type ProtoActionType
		{
			get { return pMessage.Type.REGISTER_ACTION; }
		}

		protected override ProtoBuf.IExtensible ProtoMessage
		{
			get { return Msg.register_action; }
		}

		public override ApplicationState RequiredApplicationState
		{
			// Registration may be sent once connected or while in the account flow.
			get { return ApplicationState.Connected | ApplicationState.Account; }
		}

		public override bool Logging
		{
			get { return true; }
		}
	}
}
