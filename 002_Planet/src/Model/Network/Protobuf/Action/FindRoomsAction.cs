/*
 * Asks for rooms matching a name, sent as a filter pRoom that has only its name set; the request
 * is valid in MainMenu.
 */
using Planet.Enums;
using Planet.Model.Network.Protobuf.Elements;
using protocol;

namespace Planet.Model.Network.Protobuf.Action
{
    public class FindRoomsAction : ProtoAction
    {
        public override pMessage.Type ProtoActionType { get { return pMessage.Type.FIND_ROOMS_ACTION; } }
        protected override ProtoBuf.IExtensible ProtoMessage { get { return Msg.find_rooms_action; } }
        public override ApplicationState RequiredApplicationState { get { return ApplicationState.MainMenu; } }

        public FindRoomsAction(string name)
        {
            // Only name is filled on the filter room; every other field of that room is left
            // unset.
            Msg.find_rooms_action = new pFindRoomsAction()
            {
                filter = new pRoom() { name = name }
            };
        }

        public override string ToString()
        {
            return string.Format("{0} [name: {1}]", ProtoActionType, Msg.find_rooms_action.filter.name);
        }
    }
}
