/*
 * Builds an APPLY_ITEM_TO_BLOCK_ACTION request that names the held item and one block, and it can
 * be sent only on the map. The constructor packs the block's local coordinates into a single index
 * through TDLBlockParser.PackPos. It stores that index, the chunk coordinates, the caller-supplied
 * block TDL value and the item in the shared Msg. ToString reverses the index with ExtractPosition
 * so the log shows coordinates again.
 */
using Planet.Enums;
using Planet.Model.Network.Protobuf.Elements;
using Planet.Tools.Extensions;
using Planet.Tools.Map;

namespace Planet.Model.Network.Protobuf.Action
{
  public class ApplyItemToBlockAction : ProtoAction
  {
    public override bool Logging
    {
      get { return true; }
    }

    public override protocol.pMessage.Type ProtoActionType
    {
      get { return protocol.pMessage.Type.APPLY_ITEM_TO_BLOCK_ACTION; }
    }

    protected override ProtoBuf.IExtensible ProtoMessage
    {
      get { return Msg.apply_item_to_block_action; }
    }

    public override ApplicationState RequiredApplicationState
    {
      get { return ApplicationState.OnMap; }
    }

    /// <summary>
    /// tdl is stored exactly as the caller passes it and is not repacked here.
    /// </summary>
    public ApplyItemToBlockAction(
      Vector2i chunkPosition, Vector3i blockPosition,
      protocol.pItem handItem, int tdl)
    {
      var applyItemToBlockAction = new protocol.pApplyItemToBlockAction
      {
        block_index = TDLBlockParser.PackPos(blockPosition),
        chunk_position = new protocol.pChunkPosition
        {
          x = chunkPosition.X,
          z = chunkPosition.Z
        },
        block_tdl = tdl,
        item = handItem,
      };
      Msg.apply_item_to_block_action = applyItemToBlockAction;
    }


    public override string ToString()
    {
      return string.Format("{0}: chunk_position:{1}; blockPosition:{2}]", ProtoMessage,
        Msg.apply_item_to_block_action.chunk_position.ConvertToString(),
        TDLBlockParser.ExtractPosition(Msg.apply_item_to_block_action.block_index));
    }
  }
}
