/*
 * Specialises the shared liquid behaviour with ids 10 and 11 as LiquidId and StillLiquidId, a
 * MaxDistance of 3, and two additions. When it drains or spreads into a block of id 8, 9 or 79,
 * TryPutStone replaces that block with id 49 if this block's metadata is 0, or with id 4
 * otherwise, instead of flowing into it. On survival ticks, UpdateLiquid may also place block 51
 * as dynamic data just above the liquid, before the base update runs.
 */
using System.Collections.Generic;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Map.Block.Material;
using Planet.Model.Singleplayer.TileEntity;
using Planet.Service.Singleplayer.TickBlocksService;
using Planet.Service.SinglePlayer;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Singleplayer.Map
{
    public class LavaBlockDecorator : LiquidBlockDecorator
    {
        protected override byte LiquidId
        {
            get { return 10; }
        }

        protected override byte StillLiquidId
        {
            get { return 11; }
        }
        public LavaBlockDecorator(IMap map, 
            ITickBlocksService tickBlocksService,
            ISingleplayerPutBlockService putBlockService,
            IBlockDecoratorSet blockSet) : base(map, tickBlocksService, putBlockService, blockSet)
        {
            // Limits how far this liquid spreads; it is assigned after the base constructor has
            // run.
            MaxDistance = 3;
        }

        protected override IEnumerable<Vector3i> Drain(BlockData currentBlock, BlockData nearBlock, Vector3i drainPos)
        {
            // A converted block ends the drain at that position, and only that position is
            // returned as changed.
            if (TryPutStone(currentBlock, nearBlock, drainPos))
            {
                return new [] { drainPos };
            }
            return base.Drain(currentBlock, nearBlock, drainPos);
        }

        protected override void ReplaceBlock(BlockData currentBlock, BlockData nearBlock, Vector3i nearPos, int newBlockMetaData, bool isSurvival)
        {
            if (TryPutStone(currentBlock, nearBlock, nearPos))
            {
                // The converted position is still recorded in BuiltLiquidPositions, since
                // base.ReplaceBlock is skipped.
                BuiltLiquidPositions.Add(nearPos);
                return;
            }
            base.ReplaceBlock(currentBlock, nearBlock, nearPos, newBlockMetaData, isSurvival);
        }
        
        protected bool TryPutStone(BlockData currentBlock, BlockData nearBlock, Vector3i pos)
        {
            if (nearBlock.Id == 8 || nearBlock.Id == 9 || nearBlock.Id == 79)
            {
                if (currentBlock.Metadata == 0)
                {
                    PutBlockService.RemoveBlockData(pos, true);
                    PutBlockService.PutBlockData(49, 0, pos);
                }
                else
                {
                    PutBlockService.RemoveBlockData(pos, true);
                    PutBlockService.PutBlockData(4, 0, pos);
                }
                return true;
            }
            return false;
        }

        protected override IEnumerable<Vector3i> UpdateLiquid(Vector3i worldPos, bool isSurvival)
        {
            if (isSurvival)
            {
                // One survival tick in three tries to place block 51. A roll of 1 or 2 makes that
                // many attempts into air next to a burnable material; a roll of 0 makes three
                // attempts on top of burnable blocks.
                if (Random.Next(3) == 0)
                {
                    var i = Random.Next(3);
                    if (i > 0)
                    {
                        for (var j = 0; j < i; j++)
                        {
                            // Targets lie one level above the liquid and within one block in X and
                            // Z, since Next(-1, 2) returns -1, 0 or 1.
                            var position = worldPos + new Vector3i(Random.Next(-1, 2), 1, Random.Next(-1, 2));
                            if (Map.GetBlockMaterial(position.X, position.Y, position.Z) != BlockMaterial.Air ||
                                !IsSurroundingBlockFlammable(position))
                            {
                                continue;
                            }
                            PutBlockService.PutDynamicBlockData(51, 0, position);
                        }
                    }
                    else
                    {
                        for (var k = 0; k < 3; k++)
                        {
                            var position = worldPos + new Vector3i(Random.Next(-1, 2), 1, Random.Next(-1, 2));
                            var up = position + Vector3i.Up;
                            var material = Map.GetBlockMaterial(position.X, position.Y, position.Z);
                            // In this mode the target itself must be burnable and the cell above
                            // it empty, and block 51 goes into that upper cell.
                            if (!Map.GetBlockData(up).IsEmpty || !material.CanBurn)
                            {
                                continue;
                            }
                            PutBlockService.PutDynamicBlockData(51, 0, up);
                        }
                    }
                }
            }
            return base.UpdateLiquid(worldPos, isSurvival);
        }

        /// <summary>
        /// True when any offset in Vector3i.Directions leads to a material that can burn.
        /// </summary>
        private bool IsSurroundingBlockFlammable(Vector3i position)
        {
            for (var i = 0; i < Vector3i.Directions.Length; i++)
            {
                var dir = Vector3i.Directions[i];
                var neighborBlock = position + dir;
                var neighborMaterial = Map.GetBlockMaterial(neighborBlock.X, neighborBlock.Y, neighborBlock.Z);
                if (neighborMaterial.CanBurn)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
