/*
 * Sends an edited room description in Msg.edit_room_action under EDIT_ROOM_ACTION and requires the
 * MainMenu state. It overrides neither Logging nor ToString, so both come from ProtoAction.
 */
using Planet.Enums;
using Planet.Model.Network.Protobuf.Elements;
using protocol;

namespace Planet.Model.Network.Protobuf.Action
{
    public class EditRoomAction : ProtoAction
    {
        public override pMessage.Type ProtoActionType { get { return pMessage.Type.EDIT_ROOM_ACTION; } }
        protected override ProtoBuf.IExtensible ProtoMessage { get { return Msg.edit_room_action; } }
        public override ApplicationState RequiredApplicationState { get { return ApplicationState.MainMenu; } }


        public EditRoomAction(pRoom room)
        {
            var editRoomAction = new pEditRoomAction()
            {
                room = room
            };
            Msg.edit_room_action = editRoomAction;
        }
    }
}
