/*
 * Sends a deactivate-player message carrying a force flag, stored in Msg.deactivatePlayerAction.
 * Like the activation message, it is logged and valid only in OnMap.
 */
using Planet.Enums;
using Planet.Model.Network.Protobuf.Elements;
using protocol;

namespace Planet.Model.Network.Protobuf.Action
{
    internal class PlayerDeactivatedAction : ProtoAction
    {
        public PlayerDeactivatedAction(bool force = false)
        {
            // Unlike the ping flag, force is always written, so a default call sends force = false
            // explicitly rather than leaving the field unset.
            var deactivatePlayerAction = new pDeactivatePlayerAction
            {                
                force = force,
            };
            Msg.deactivatePlayerAction = deactivatePlayerAction;
        }

        public override bool Logging { get { return true; } }

        public override pMessage.Type ProtoActionType { get { return pMessage.Type.DEACTIVATE_PLAYER_ACTION; } }
        protected override ProtoBuf.IExtensible ProtoMessage { get { return Msg.deactivatePlayerAction; } }
        public override ApplicationState RequiredApplicationState { get { return ApplicationState.OnMap; } }
    }
}
