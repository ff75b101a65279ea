/*
 * Wraps a room description in a create-room request and places it in the create_room_action slot
 * of Msg, the message object inherited from ProtoAction. The action is tagged CREATE_ROOM_ACTION,
 * is logged, and is allowed only in the MainMenu state.
 */
using Planet.Enums;
using protocol;

namespace Planet.Model.Network.Protobuf.Action
{
    /**
     * Создание комнаты;
     */
    public class CreateRoomAction : ProtoAction
    {
        public CreateRoomAction(pRoom room)
        {
            var createRoomAction = new pCreateRoomAction()
            {
                room = room
            };
            Msg.create_room_action = createRoomAction;
        }

        public override bool Logging { get { return true; } }

        public override pMessage.Type ProtoActionType { get { return pMessage.Type.CREATE_ROOM_ACTION; } }
        protected override ProtoBuf.IExtensible ProtoMessage { get { return Msg.create_room_action; } }
        public override ApplicationState RequiredApplicationState { get { return ApplicationState.MainMenu; } }

        public override string ToString()
        {
            // Reads the id and name back from the room object stored by the constructor.
            return string.Format("{0} [roomId: {1}; roomName:{2}]", ProtoActionType, Msg.create_room_action.room.id, Msg.create_room_action.room.name);
        }
    }
}
