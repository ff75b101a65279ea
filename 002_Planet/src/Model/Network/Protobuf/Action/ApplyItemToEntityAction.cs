/*
 * Builds an APPLY_ITEM_TO_ENTITY_ACTION request that names the entity the held item is applied to,
 * together with the chunk the entity is in; only the OnMap state is listed. The constructor copies
 * the chunk's X and Z into a protocol chunk position and stores the message in the shared Msg,
 * which the ProtoMessage override then exposes to the base class.
 */
using Planet.Enums;
using Planet.Tools.Extensions;
using Planet.Tools.Map;

namespace Planet.Model.Network.Protobuf.Action
{
  internal class ApplyItemToEntityAction : ProtoAction
  {
    public override bool Logging
    {
      get { return true; }
    }

    public override protocol.pMessage.Type ProtoActionType
    {
      get { return protocol.pMessage.Type.APPLY_ITEM_TO_ENTITY_ACTION; }
    }

    protected override ProtoBuf.IExtensible ProtoMessage
    {
      get { return Msg.apply_item_to_entity_action; }
    }

    public override ApplicationState RequiredApplicationState
    {
      get { return ApplicationState.OnMap; }
    }

    public ApplyItemToEntityAction(long entityId, Vector2i chunkPosition, protocol.pItem handItem)
    {
      var applyItemToEntityAction = new protocol.pApplyItemToEntityAction
      {
        chunk_position = new protocol.pChunkPosition
        {
          x = chunkPosition.X,
          z = chunkPosition.Z
        },
        entity_id = entityId,
        item = handItem
      };
      Msg.apply_item_to_entity_action = applyItemToEntityAction;
    }

    public override string ToString()
    {
      // The first placeholder formats the message object itself, not ProtoActionType.
      return string.Format("{0}: chunk_position:{1}; entity_id:{2}]", ProtoMessage,
        Msg.apply_item_to_entity_action.chunk_position.ConvertToString(),
        Msg.apply_item_to_entity_action.entity_id);
    }
  }
}
