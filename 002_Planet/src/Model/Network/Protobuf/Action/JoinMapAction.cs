/*
 * Requests joining the map of a given room with a chosen client mode. The request is sent from the
 * MainMenu state, is logged, and is stored in Msg.join_map_action.
 */
using Planet.Enums;
using Planet.Model.Network.Protobuf.Elements;
using protocol;

namespace Planet.Model.Network.Protobuf.Action
{
    internal class JoinMapAction : ProtoAction
    {
        public override bool Logging { get { return true; } }

        /// <summary>
        /// The mode integer is stored as client_mode without validation, and no room lookup happens
        /// here.
        /// </summary>
        public JoinMapAction(long roomId, int modeId)
        {
            Msg.join_map_action = new pJoinMapAction
            {
                room_id = roomId,
                client_mode = modeId,
            };
        }

        public override pMessage.Type ProtoActionType { get { return pMessage.Type.JOIN_MAP_ACTION; } }
        protected override ProtoBuf.IExtensible ProtoMessage { get { return Msg.join_map_action; } }
        public override ApplicationState RequiredApplicationState { get { return ApplicationState.MainMenu; } }

        public override string ToString()
        {
            return string.Format("{0} [room_id: {1}; client_mode: {2}]", Msg.join_map_action, Msg.join_map_action.room_id, Msg.join_map_action.client_mode);
        }
    }
}
