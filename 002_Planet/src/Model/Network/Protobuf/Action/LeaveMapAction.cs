/*
 * Sends an empty leave-map request used to return to the main menu. It can only be sent in OnMap
 * and is logged.
 */
using Planet.Enums;
using protocol;

namespace Planet.Model.Network.Protobuf.Action
{
    /**
     * Используется для выхода в главное меню;
     */
    internal class LeaveMapAction : ProtoAction
    {
        public LeaveMapAction()
        {
            // The payload has no fields, but it must still be assigned so that Msg carries a
            // non-null leave_map_action.
            var action = new pLeaveMapAction();
            Msg.leave_map_action = action;
        }

        public override bool Logging { get { return true; } }

        public override pMessage.Type ProtoActionType { get { return pMessage.Type.LEAVE_MAP_ACTION; } }
        protected override ProtoBuf.IExtensible ProtoMessage { get { return Msg.leave_map_action; } }
        public override ApplicationState RequiredApplicationState { get { return ApplicationState.OnMap; } }
    }
}
