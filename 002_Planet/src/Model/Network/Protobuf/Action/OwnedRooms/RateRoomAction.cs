/*
 * Builds a rating for one room from a room id and a rating value, passed without range checks, and
 * stores it in the rate-room slot of Msg. The action requires being on the map. ToString and
 * Logging are not overridden here, so whatever ProtoAction defines applies.
 */
using Planet.Enums;
using protocol;

namespace Planet.Model.Network.Protobuf.Action.OwnedRooms
{
    internal class RateRoomAction : ProtoAction
    {
        public override pMessage.Type ProtoActionType
        {
            get { return pMessage.Type.RATE_ROOM_ACTION; }
        }

        protected override ProtoBuf.IExtensible ProtoMessage
        {
            get { return Msg.rate_room_action; }
        }

        public override ApplicationState RequiredApplicationState
        {
            get { return ApplicationState.OnMap; }
        }

        public RateRoomAction(long roomId, int rating)
        {
            var rateRoomAction = new pRateRoomAction()
            {
                room_id = roomId,
                rating = rating
            };

            Msg.rate_room_action = rateRoomAction;
        }
    }
}
