/*
 * Builds the connection-check ping, which is allowed in every application state and marked as not
 * a human action.
 */
using Planet.Enums;
using Planet.Model.Network.Protobuf.Elements;
using protocol;

namespace Planet.Model.Network.Protobuf.Action
{
    /**
     * Отправление пинга (для проверки соединения);
     */
    internal class PingAction : ProtoAction
    {
        /// <summary>
        /// is_user_active is assigned only when true, so a false flag leaves the field unset. time
        /// is always written, and it is -1 when no milliseconds are supplied.
        /// </summary>
        public PingAction(bool isUserActive = false, long milliseconds = -1)
        {
            var pingAction = new pPingAction();
            if (isUserActive)
                pingAction.is_user_active = true;
            
            pingAction.time = milliseconds;
            Msg.ping_action = pingAction;
        }

        public override pMessage.Type ProtoActionType { get { return pMessage.Type.PING_ACTION; } }
        protected override ProtoBuf.IExtensible ProtoMessage { get { return Msg.ping_action; } }
        public override ApplicationState RequiredApplicationState { get { return ApplicationState.All; } }
        public override bool IsHumanAction { get { return false; } }

        public override string ToString()
        {
            return string.Format("{0}: [is_user_active:{1}]", ProtoActionType, Msg.ping_action.is_user_active);
        }
    }
}
