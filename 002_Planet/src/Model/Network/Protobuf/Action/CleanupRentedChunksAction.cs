/*
 * Sends one CLEANUP_RENTED_CHUNKS_ACTION that lists several rented chunks by position, only from
 * the map. The constructor converts each Vector2i into a protocol chunk position, keeps the input
 * order, and adds them all to the message's repeated chunk_positions field in the shared Msg.
 * ToString reads that field back for logs.
 */
using System.Collections.Generic;
using System.Linq;
using Planet.Enums;
using Planet.Tools.Map;

namespace Planet.Model.Network.Protobuf.Action
{
  public class CleanupRentedChunksAction : ProtoAction
  {
    public override protocol.pMessage.Type ProtoActionType
    {
      get { return protocol.pMessage.Type.CLEANUP_RENTED_CHUNKS_ACTION; }
    }

    protected override ProtoBuf.IExtensible ProtoMessage
    {
      get { return Msg.cleanup_rented_chunks_action; }
    }

    public override ApplicationState RequiredApplicationState
    {
      get { return ApplicationState.OnMap; }
    }

    public CleanupRentedChunksAction(IList<Vector2i> chunksList)
    {
      // Capacity is preset to the input count, and a null list throws here when Count is read.
      var list = new List<protocol.pChunkPosition>(chunksList.Count);
      for (var i = 0; i < chunksList.Count; i++)
      {
        var chunkPosition = new protocol.pChunkPosition
        {
          x = chunksList[i].X,
          z = chunksList[i].Z,
        };
        list.Add(chunkPosition);
      }

      var cleanupRentedChunksAction = new protocol.pCleanupRentedChunksAction();
      cleanupRentedChunksAction.chunk_positions.AddRange(list);
      Msg.cleanup_rented_chunks_action = cleanupRentedChunksAction;
    }

    public override string ToString()
    {
      var chunkPositions = Msg.cleanup_rented_chunks_action.chunk_positions;
      var l = new string[chunkPositions.Count];
      for (var i = 0; i < chunkPositions.Count; i++)
      {
        var voxel = chunkPositions[i];
        l[i] = string.Format("{0},{1}", voxel.x, voxel.z);
      }

      // For chunks (1,2) and (3,4) this yields "1,2 ; 3,4", and an empty list leaves nothing after
      // the prefix.
      var chunks = string.Join(" ; ", l);
      return "CleanupRentedChunksAction chunks: " + chunks;
    }
  }
}
