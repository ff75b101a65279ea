/*
 * Builds a command aimed at one entity, identified by its id together with the chunk it sits in.
 * The command is stored in Msg.entity_command_action for the OnMap state.
 */
using Planet.Enums;
using Planet.Model.Network.Protobuf.Elements;
using protocol;

namespace Planet.Model.Network.Protobuf.Action
{
    public class EntityCommandAction : ProtoAction
    {
        public override pMessage.Type ProtoActionType { get { return pMessage.Type.ENTITY_COMMAND_ACTION; } }
        protected override ProtoBuf.IExtensible ProtoMessage { get { return Msg.entity_command_action; } }
        public override ApplicationState RequiredApplicationState { get { return ApplicationState.OnMap; } }


        public EntityCommandAction(long entityId, Tools.Map.Vector2i chunkPosition)
        {
            // The chunk coordinates are copied field by field into a fresh pChunkPosition, X to x
            // and Z to z, so the message holds plain values rather than the caller's Vector2i.
            var entityCommandAction = new pEntityCommandAction
            {
                entity_id = entityId,
                chunk_position = new pChunkPosition
                {
                    x = chunkPosition.X,
                    z = chunkPosition.Z
                }
            };
            Msg.entity_command_action = entityCommandAction;
        }

        public override string ToString()
        {
            var action = Msg.entity_command_action;
            return string.Format("{0}: [entityId: {1}, pChunkPosition: {2}]", ProtoActionType, action.entity_id, action.chunk_position);
        }
    }
}
