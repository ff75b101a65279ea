/*
 * Requests the map regions with an empty payload, so the message type alone identifies the
 * request. It is logged and only valid on the map.
 */
using Planet.Enums;
using Planet.Model.Network.Protobuf.Elements;
using protocol;

namespace Planet.Model.Network.Protobuf.Action
{
    public class GetMapRegionsAction : ProtoAction
    {
        public GetMapRegionsAction()
        {
            // An empty message is still assigned so that the get_map_regions_action slot is not
            // null.
            Msg.get_map_regions_action = new pGetMapRegionsAction {};
        }

        public override bool Logging
        {
            get { return true; }
        }

        public override pMessage.Type ProtoActionType { get { return pMessage.Type.GET_MAP_REGIONS_ACTION; } }
        protected override ProtoBuf.IExtensible ProtoMessage { get { return Msg.get_map_regions_action; } }
        public override ApplicationState RequiredApplicationState { get { return ApplicationState.OnMap; } }
    }
}
