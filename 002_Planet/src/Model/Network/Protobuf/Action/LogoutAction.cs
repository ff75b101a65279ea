/*
 * Sends an empty logout request, stored in Msg.logout_action and logged. The required state
 * combines the Connected and MainMenu flags and does not include OnMap.
 */
using Planet.Enums;
using protocol;

namespace Planet.Model.Network.Protobuf.Action
{
    public class LogoutAction : ProtoAction
    {
        public LogoutAction()
        {
            var logoutAction = new pLogoutAction();
            Msg.logout_action = logoutAction;
        }

        public override bool Logging { get { return true; } }

        public override pMessage.Type ProtoActionType { get { return pMessage.Type.LOGOUT_ACTION; } }
        protected override ProtoBuf.IExtensible ProtoMessage { get { return Msg.logout_action; } }
        public override ApplicationState RequiredApplicationState { get { return ApplicationState.Connected | ApplicationState.MainMenu; } }
    }
}
