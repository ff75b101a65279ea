/*
 * Sends a CLOSE_BLOCK_ENTITY_ACTION that names one block inside one chunk, only while on the map.
 * The block's local position is packed into a single index with TDLBlockParser.PackPos and stored
 * with the chunk's X and Z in the shared Msg. ToString unpacks the index with ExtractPosition so
 * the log shows coordinates again. The constructor takes the block position first and the chunk
 * second, the reverse of ApplyItemToBlockAction.
 */
using Planet.Enums;
using Planet.Model.Network.Protobuf.Elements;
using Planet.Tools.Extensions;
using Planet.Tools.Map;

namespace Planet.Model.Network.Protobuf.Action
{
  public class CloseBlockEntityAction : ProtoAction
  {
    public override bool Logging
    {
      get { return true; }
    }

    public override protocol.pMessage.Type ProtoActionType
    {
      get { return protocol.pMessage.Type.CLOSE_BLOCK_ENTITY_ACTION; }
    }

    protected override ProtoBuf.IExtensible ProtoMessage
    {
      get { return Msg.close_block_entity_action; }
    }

    public override ApplicationState RequiredApplicationState
    {
      get { return ApplicationState.OnMap; }
    }

    public CloseBlockEntityAction(Vector3i blockPosition, Vector2i chunkPosition)
    {
      var closeBlockEntityAction = new protocol.pCloseBlockEntityAction
      {
        block_index = TDLBlockParser.PackPos(blockPosition),
        chunk_position = new protocol.pChunkPosition
        {
          x = chunkPosition.X,
          z = chunkPosition.Z
        }
      };
      Msg.close_block_entity_action = closeBlockEntityAction;
    }

    public override string ToString()
    {
      return string.Format("{0}: chunkPosition:{1}; blockPosition:{2}]",
        ProtoMessage, Msg.close_block_entity_action.chunk_position.ConvertToString(),
        TDLBlockParser.ExtractPosition(Msg.close_block_entity_action.block_index));
    }
  }
}
