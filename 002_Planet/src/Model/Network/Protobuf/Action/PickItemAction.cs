/*
 * Asks to pick up an item entity, given by its entity id and the chunk it lies in. The request is
 * stored in Msg.pick_item_action for the OnMap state and uses the default logging setting.
 */
using Planet.Enums;
using Planet.Model.Network.Protobuf.Elements;
using Planet.Tools.Map;
using protocol;
using UnityEngine;

namespace Planet.Model.Network.Protobuf.Action
{
    public class PickItemAction : ProtoAction
    {

        public PickItemAction(long entityId, Vector2i chunkPosition)
        {
            // The request carries both the entity id and a fresh copy of the chunk coordinates.
            var pickItemAction = new pPickItemAction
            {
                chunk_position = new pChunkPosition
                {
                    x = chunkPosition.X,
                    z = chunkPosition.Z
                },
                entity_id = entityId,
            };
            Msg.pick_item_action = pickItemAction;
        }

        public override pMessage.Type ProtoActionType { get { return pMessage.Type.PICK_ITEM_ACTION; } }
        protected override ProtoBuf.IExtensible ProtoMessage { get { return Msg.pick_item_action; } }
        public override ApplicationState RequiredApplicationState { get { return ApplicationState.OnMap; } }

        public override string ToString()
        {
            // The log text lists only the entity id, not the chunk.
            return string.Format("pPickItemAction entity_id: " + Msg.pick_item_action.entity_id);
        }
    }
}
