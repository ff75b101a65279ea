/*
 * Sends a mob to a block whose upper neighbour has id 141 with metadata 7, then eats it. The base
 * move-to-block logic walks there with a speed bonus that ResetTask removes. Once the path ends,
 * UpdateTask looks for that block in the mob's own column and starts a 40-tick eat countdown. Four
 * ticks before the countdown ends, it removes the block's tile entity and tick registration and
 * replaces the block with id 0. ContinueExecuting keeps the task alive while walking, while
 * eating, or before any target block has been found.
 */
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.Map;
using Planet.Service.Network;
using Planet.Service.Singleplayer.TickBlocksService;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Service.Singleplayer.AITask
{
    public class EntityAIRaidFarm : EntityAIMoveToBlock, IEntityAIRaidFarm
    {
        private readonly IBlockDecoratorSet _blockSet;
        private readonly IProcessEventService _processEventService;
        private readonly ITickBlocksService _tickBlocksService;
        private readonly ITileEntityService _tileEntityService;
        /// <summary>
        /// World position of the block being eaten. It stays null until the scan after arrival
        /// finds one and is cleared again by ResetTask.
        /// </summary>
        private Vector3i? _carrotPosition;
        private int _eatTicks;

        public EntityAIRaidFarm(ITileEntityService tileEntityService, IBlockDecoratorSet blockSet, 
                                ITickBlocksService tickBlocksService, IProcessEventService processEventService)
        {
            _tileEntityService = tileEntityService;
            _blockSet = blockSet;
            _tickBlocksService = tickBlocksService;
            _processEventService = processEventService;
        }

        public override bool ContinueExecuting()
        {
            return base.ContinueExecuting() || _eatTicks > 0 || _carrotPosition == null;
        }

        public override void ResetTask()
        {
            Mob.SpeedModifier.Minus(1);
            _carrotPosition = null;
            base.ResetTask();
        }

        public override void StartExecuting()
        {
            Mob.SpeedModifier.Plus(1);
            base.StartExecuting();
        }

        public override void UpdateTask()
        {
            if (_eatTicks > 0)
            {
                _eatTicks--;
                // Starting from 40, this is reached on the 36th eating update; the last four
                // updates only count down.
                if (_eatTicks == 4 && _carrotPosition != null)
                {
                    Vector2i chunkPosition = Chunk.ToChunkPosition(_carrotPosition.Value);
                    Vector3i localPosition = Chunk.ToLocalPosition(_carrotPosition.Value);
                    Vector3i worldPosition = (Vector3i)_carrotPosition;
                    BlockData data = Mob.Map.GetBlockData(worldPosition);
                    BlockDecorator blockDecorator = _blockSet[data.Id];

                    // The block is read again because it may have changed during the countdown.
                    // Anything other than id 141 with metadata 7 is left in place.
                    if (data.Id == 141 && data.Metadata == 7)
                    {
                        _tileEntityService.Remove(chunkPosition, localPosition);
                        _tickBlocksService.RemoveBlockWithTick(worldPosition);
                        _processEventService.ProcessPutBlockEvent(new BlockInfo
                        {
                            BlockData = data.Metadata,
                            blockType = 0,
                            chunkX = (short)chunkPosition.X,
                            chunkZ = (short)chunkPosition.Z,
                            x = (short)localPosition.X,
                            y = (short)localPosition.Y,
                            z = (short)localPosition.Z
                        }, Mob.Id);
                    }
                }
                // While eating, the mob neither walks nor searches until the countdown is over.
                return;
            }

            if (!Mob.PathNavigate.NoPath())
            {
                base.UpdateTask();
                return;
            }

            // Checks the blocks one below, at and one above the mob's position, in that order, and
            // stops at the first match.
            for (int yOffset = -1; yOffset <= 1; yOffset++)
            {
                Vector3i minPoint = Mob.Position3I + new Vector3i(0, yOffset, 0);
                BlockData blockData = Mob.Map.GetBlockData(minPoint);

                if (blockData.Id != 141 || blockData.Metadata != 7) continue;

                _eatTicks = 40;
                _carrotPosition = minPoint;

                break;
            }
        }

        protected override bool ShouldMoveTo(Vector3i position)
        {
            BlockData blockData = Mob.Map.GetBlockData(position + Vector3i.Up);

            return blockData.Id == 141 && blockData.Metadata == 7;
        }
    }
}
