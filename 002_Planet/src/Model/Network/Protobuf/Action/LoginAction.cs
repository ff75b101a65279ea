/*
 * Builds the login request from a credentials type, account id, auth key, device id and an
 * optional Facebook id, and restricts it to the Connected and Account states. ToString writes a
 * readable log line in which the real auth key is replaced by a fixed mask. It also reports any
 * credentials type it does not recognise.
 */
using Planet.Enums;
using Planet.Model.Network.Protobuf.Elements;
using Planet.Tools;
using protocol;

namespace Planet.Model.Network.Protobuf.Action
{
    public class LoginAction : ProtoAction
    {
        /// <summary>
        /// Printed in place of auth_key in both formatted ToString branches.
        /// </summary>
        private const string HiddenAuthKey = "***";

        /// <summary>
        /// fbId defaults to null, and only the FACEBOOK branch of ToString prints it.
        /// </summary>
        public LoginAction(pCredentialsType type, long authId, string authKey, string deviceId, string fbId = null)
        {
            Msg.login_action = new pLoginAction
            {
                login_credentials = new pLoginCredentials
                {
                    type = type,
                    id = authId,
                    auth_key = authKey,
                    device_id = deviceId,
                    fb_id = fbId
                }
            };
        }

        public override bool Logging
        {
            get
            {
                return true;
            }
        }

        public override pMessage.Type ProtoActionType { get { return pMessage.Type.LOGIN_ACTION; } }
        protected override ProtoBuf.IExtensible ProtoMessage { get { return Msg.login_action; } }

        public override ApplicationState RequiredApplicationState
        {
            get { return ApplicationState.Connected | ApplicationState.Account; }
        }

        public override string ToString()
        {
            // KONGREGATE and GUEST share one format that also prints the type. Any other value is
            // reported through SLogger.LogToReport and falls back to the base class text.
            switch (Msg.login_action.login_credentials.type)
            {
                case pCredentialsType.FACEBOOK:
                    return string.Format("{0} [pCredentialsType.FACEBOOK: id={1}, auth_key={2}, device_id={3}, facebook_id={4}]", ProtoActionType, Msg.login_action.login_credentials.id, HiddenAuthKey, Msg.login_action.login_credentials.device_id, Msg.login_action.login_credentials.fb_id);
                case pCredentialsType.KONGREGATE:
                case pCredentialsType.GUEST:
                    return string.Format("{0} [ploginCredentials: type={1} id={2}, auth_key={3}, device_id={4}]", ProtoActionType, Msg.login_action.login_credentials.type, Msg.login_action.login_credentials.id, HiddenAuthKey, Msg.login_action.login_credentials.device_id);
                default:
                    SLogger.LogToReport(SLogger.LogComponents.Errors, "Unknown login action type: " + Msg.login_action.login_credentials.type);
                    return base.ToString();
            }
        }
    }
}
