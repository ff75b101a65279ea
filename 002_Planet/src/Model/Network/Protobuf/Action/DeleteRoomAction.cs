/*
 * Builds a delete-room request that carries only the room id and stores it in the
 * delete_room_action slot of Msg. Like the other room actions, it is logged and limited to the
 * MainMenu state.
 */
using Planet.Enums;
using protocol;

namespace Planet.Model.Network.Protobuf.Action
{
    public class DeleteRoomAction : ProtoAction
    {
        public DeleteRoomAction(long roomId)
        {
            var deleteRoomAction = new pDeleteRoomAction()
            {
                room_id = roomId
            };
            Msg.delete_room_action = deleteRoomAction;
        }

        public override bool Logging { get { return true; } }

        public override pMessage.Type ProtoActionType { get { return pMessage.Type.DELETE_ROOM_ACTION; } }
        protected override ProtoBuf.IExtensible ProtoMessage { get { return Msg.delete_room_action; } }
        public override ApplicationState RequiredApplicationState { get { return ApplicationState.MainMenu; } }

        public override string ToString()
        {
            // The log text shows the message type followed by the requested room id.
            return string.Format("{0} [roomId: {1}]", ProtoActionType, Msg.delete_room_action.room_id);
        }
    }
}
