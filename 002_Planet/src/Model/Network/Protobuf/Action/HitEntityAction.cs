/*
 * Reports a hit on an entity, named by its id and the chunk it belongs to, in
 * Msg.hit_entity_action. The action requires OnMap and has no ToString override, so the inherited
 * text is used.
 */
using Planet.Enums;
using Planet.Model.Network.Protobuf.Elements;
using protocol;

namespace Planet.Model.Network.Protobuf.Action
{
    public class HitEntityAction : ProtoAction
    {
        public override pMessage.Type ProtoActionType { get { return pMessage.Type.HIT_ENTITY_ACTION; } }
        protected override ProtoBuf.IExtensible ProtoMessage { get { return Msg.hit_entity_action; } }
        public override ApplicationState RequiredApplicationState { get { return ApplicationState.OnMap; } }


        public HitEntityAction(long entityId, Tools.Map.Vector2i chunkPosition)
        {
            // The chunk coordinates are copied into a new pChunkPosition rather than shared with
            // the caller.
            var action = new pHitEntityAction
            {
                entity_id = entityId,
                chunk_position = new pChunkPosition
                {
                    x = chunkPosition.X,
                    z = chunkPosition.Z
                }
            };
            Msg.hit_entity_action = action;
        }
    }
}
