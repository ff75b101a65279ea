/*
 * Sends an empty activate-player message, stored in Msg.activatePlayerAction. It is logged and
 * valid only on the map, mirroring PlayerDeactivatedAction.
 */
using Planet.Enums;
using Planet.Model.Network.Protobuf.Elements;
using protocol;

namespace Planet.Model.Network.Protobuf.Action
{
    internal class PlayerActivatedAction : ProtoAction
    {
        public PlayerActivatedAction()
        {
            // The empty payload must still be assigned so that the activatePlayerAction slot is
            // not null.
            var activatePlayerAction = new pActivatePlayerAction();
            Msg.activatePlayerAction = activatePlayerAction;
        }

        public override bool Logging { get { return true; } }

        public override pMessage.Type ProtoActionType { get { return pMessage.Type.ACTIVATE_PLAYER_ACTION; } }
        protected override ProtoBuf.IExtensible ProtoMessage { get { return Msg.activatePlayerAction; } }
        public override ApplicationState RequiredApplicationState { get { return ApplicationState.OnMap; } }
    }
}
