/*
 * Requests a list of rooms of a given pRoomListType, optionally restricted to specific room ids;
 * the request is allowed in MainMenu or OnMap.
 */
using Planet.Enums;
using protocol;
using System.Collections.Generic;

namespace Planet.Model.Network.Protobuf.Action
{
    public class ListRoomsAction : ProtoAction
    {
        public ListRoomsAction(pRoomListType type, List<long> roomIds)
        {
            Msg.list_rooms_action = new pListRoomsAction
            {
                type = type,
            };
            // A null roomIds leaves room_ids untouched, so the request carries the type alone. A
            // non-null list, even an empty one, has its ids appended in order.
            if (roomIds != null)
            {
                Msg.list_rooms_action.room_ids.AddRange(roomIds);
            }
        }

        public override pMessage.Type ProtoActionType { get { return pMessage.Type.LIST_ROOMS_ACTION; } }
        protected override ProtoBuf.IExtensible ProtoMessage { get { return Msg.list_rooms_action; } }

        public override ApplicationState RequiredApplicationState { get { return ApplicationState.MainMenu | ApplicationState.OnMap; } }

        public override string ToString()
        {
            return string.Format("{0} [type: {1}]", ProtoActionType, Msg.list_rooms_action.type);
        }
    }
}
