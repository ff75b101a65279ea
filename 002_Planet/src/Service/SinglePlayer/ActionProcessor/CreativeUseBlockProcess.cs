/*
 * Handles a creative use-block action. It decodes the block position from the chunk and the packed
 * index, reads the block data there, and calls OnBlockActivated on the decorator registered for
 * that block id, passing the map and the block's metadata. If the chunk is not present in the map,
 * the action ends with null. Otherwise the chunk position comes back in a one-element list.
 */
using System.Collections.Generic;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Network.Protobuf.Elements;
using Planet.Model.Singleplayer.Map;
using Planet.Service.Network;
using Planet.Tools.Map;
using protocol;

namespace Planet.Service.Singleplayer.ActionProcessor
{
    public class CreativeUseBlockProcess : BaseActionProcess
    {
        private readonly IBlockDecoratorSet _blockSet;
        protected readonly IMap          Map;

        public CreativeUseBlockProcess(IProcessEventService processEventService,
                                       IMap                 map, IBlockDecoratorSet blockSet) : base(processEventService)
        {
            Map          = map;
            _blockSet = blockSet;
        }

        #region Implement BaseActionProcess

        public override List<Vector2i> Process(ProtoAction action)
        {
            var useBlockAction = action.Msg.use_block_action;

            var chunkPosition = new Vector2i(useBlockAction.chunk_position.x, useBlockAction.chunk_position.z);
            if (!Map.IsChunkPresent(chunkPosition))
            {
                return null;
            }

            var    localCoor = TDLBlockParser.ExtractPosition(useBlockAction.block_index);
            var    blockPos  = Chunk.ToWorldPosition(chunkPosition, localCoor);
            BlockData data    = Map.GetBlockData(blockPos);
            byte type = data.Id;
            
            // An id with no decorator in the set yields null, and the activation is skipped. The
            // chunk is still returned.
            _blockSet[type]?.OnBlockActivated(Map, blockPos, data.Metadata);

            return new List<Vector2i> {chunkPosition};
        }

        #endregion
    }
}
