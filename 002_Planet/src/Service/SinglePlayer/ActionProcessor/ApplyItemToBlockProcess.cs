/*
 * Applies a held item to a block for a protobuf action. Process finds the chunk from the action's
 * x/z position, reads the block data at the decoded block index, and offers it to each
 * IApplyToBlock processor from the factory in list order. The first processor whose TryApply
 * succeeds ends the search, and its chunks to re-render are returned. Release adds the factory to
 * the base release list and drops the field.
 */
using System.Collections.Generic;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Map.Item;
using Planet.Model.Map.Item.Data;
using Planet.Model.Network.Protobuf.Elements;
using Planet.Model.Network.Protobuf.Event;
using Planet.Model.Singleplayer;
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.Entity.Mobs;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Network;
using Planet.Service.Singleplayer.ActionProcessor.ApplyToBlock;
using Planet.Tools;
using Planet.Tools.Map;
using protocol;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Service.Singleplayer.ActionProcessor
{
    public class ApplyItemToBlockProcess : BaseActionProcess
    {
        private readonly IMap _map;
        private IProcessFactory<IApplyToBlock> _processFactory;

        public ApplyItemToBlockProcess(IProcessEventService processEventService, IMap map, IProcessFactory<IApplyToBlock> processFactory) : base(processEventService)
        {
            _map = map;
            _processFactory = processFactory;
        }

        public override List<Vector2i> Process(ProtoAction action)
        {
            var applyAction = action.Msg.apply_item_to_block_action;
            var blockIndex = TDLBlockParser.ExtractPosition(applyAction.block_index);
            var chunkPosition = new Vector2i(applyAction.chunk_position.x, applyAction.chunk_position.z);
            var blockData = _map.GetChunk(chunkPosition).GetBlockData(blockIndex);

            var applyList = _processFactory.GetAllProcessors();
            for (var i = 0; i < applyList.Count; i++)
            {
                // Processors later in the list are not tried once one succeeds.
                if (applyList[i].TryApply(blockData, blockIndex, chunkPosition, out var reRenderChunks))
                    return reRenderChunks;
            }

            // Null when no processor accepts the block, so nothing is re-rendered.
            return null;
        }

        public override IList<IReleasable> Release()
        {
            var releases = base.Release();
            releases.Add(_processFactory);
            // Process reads this field, so it cannot run after Release.
            _processFactory = null;
            
            return releases;
        }
    }
}
