/*
 * Water-specific liquid behaviour on top of LiquidBlockDecorator, with 8 as the flowing id and 9
 * as the still one. When draining or spreading meets a block with id 10 or 11, TryPutStone
 * replaces it with block 49 or block 4 instead of letting the base class proceed. After each base
 * liquid update, the current cell becomes a new source when at least two horizontal neighbours are
 * sources and the cell below is a source or solid.
 */
using System.Collections.Generic;
using Planet.Service.Singleplayer.TickBlocksService;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Service.SinglePlayer;
using Planet.Tools.Map;

namespace Planet.Model.Singleplayer.Map
{
    public class WaterBlockDecorator : LiquidBlockDecorator
    {
        protected override byte LiquidId => 8;
        protected override byte StillLiquidId => 9;

        public WaterBlockDecorator(
            IMap map,
            ITickBlocksService tickBlocksService,
            ISingleplayerPutBlockService putBlockService,
            IBlockDecoratorSet blockSet)
            : base(map, tickBlocksService, putBlockService, blockSet)
        {
        }

        /// <summary>
        /// A successful stone placement reports only that position as changed and skips the base
        /// drain.
        /// </summary>
        protected override IEnumerable<Vector3i> Drain(
            BlockData currentBlock,
            BlockData nearBlock,
            Vector3i drainPos)
        {
            if (TryPutStone(currentBlock, nearBlock, drainPos))
            {
                return new[] { drainPos };
            }

            return base.Drain(currentBlock, nearBlock, drainPos);
        }

        protected override void ReplaceBlock(
            BlockData currentBlock,
            BlockData nearBlock,
            Vector3i nearPos,
            int newBlockMetaData,
            bool isSurvival)
        {
            // Adds the position to BuiltLiquidPositions in place of the base replacement.
            if (TryPutStone(currentBlock, nearBlock, nearPos))
            {
                BuiltLiquidPositions.Add(nearPos);
                return;
            }

            base.ReplaceBlock(currentBlock, nearBlock, nearPos, newBlockMetaData, isSurvival);
        }

        protected bool TryPutStone(BlockData currentBlock, BlockData nearBlock, Vector3i pos)
        {
            // Neighbour metadata 0 yields block 49 and any other metadata yields block 4; the old
            // block is removed before the new one is put.
            if (nearBlock.Id == 10 || nearBlock.Id == 11)
            {
                if (nearBlock.Metadata == 0)
                {
                    PutBlockService.RemoveBlockData(pos);
                    PutBlockService.PutBlockData(49, 0, pos);
                }
                else
                {
                    PutBlockService.RemoveBlockData(pos);
                    PutBlockService.PutBlockData(4, 0, pos);
                }

                return true;
            }

            return false;
        }

        protected override System.Collections.Generic.IEnumerable<Vector3i> UpdateLiquid(
            Vector3i worldPos, bool isSurvival)
        {
            var result = base.UpdateLiquid(worldPos, isSurvival);
            // A null base result ends the update without any source check.
            if (result == null)
            {
                return null;
            }

            var downBlock = Map.GetBlockData(worldPos + Vector3i.Down);
            // A new source needs support below: either a source or a block the map reports as
            // solid; an id the map does not know counts as no support.
            if (!IsSource(ref downBlock))
            {
                var block = Map.GetBlock(downBlock.Id);
                if (block == null || !block.IsSolid)
                {
                    return result;
                }
            }

            var waterCount = 0;
            for (var i = 0; i < Vector2i.Directions.Length; ++i)
            {
                var offset = Vector2i.Directions[i];
                var waterPos = new Vector3i(worldPos.X + offset.X, worldPos.Y, worldPos.Z + offset.Z);

                var waterData = Map.GetBlockData(waterPos);
                if (IsSource(ref waterData))
                {
                    waterCount++;
                }
            }

            // For example, sources on two sides give waterCount 2, so the cell is put as LiquidId
            // with metadata 0.
            if (waterCount >= 2)
            {
                PutBlockService.PutBlockData(LiquidId, 0, worldPos);
            }

            return result;
        }

        /// <summary>
        /// Counts both liquid ids, flowing or still, but only with metadata 0.
        /// </summary>
        private bool IsSource(ref BlockData blockData)
        {
            return (blockData.Id == LiquidId || blockData.Id == StillLiquidId) && blockData.Metadata == 0;
        }
    }
}
