/*
 * Lets an enderman with an empty hand pick up a block, with a 1-in-20 chance per ShouldExecute
 * call. UpdateTask tries one random block within two blocks on each axis. If that block is not
 * empty and the enderman can carry it, the task stores its data in BlockInHand and sends a
 * put-block event with type and data 0 to remove it from the map.
 */
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Singleplayer.Entity.Mobs;
using Planet.Service.Network;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Service.Singleplayer.AITask
{
    public class EntityAITakeBlock : EntityAIBase, IEntityAITakeBlock
    {
        private readonly IProcessEventService _processEventService;
        private IEnderman _enderman;

        public EntityAITakeBlock(IProcessEventService processEventService)
        {
            _processEventService = processEventService;
        }

        public override bool ShouldExecute()
        {
            return _enderman.BlockInHand == null && Random.Range(0, 20) == 0 ;
        }

        public override void UpdateTask()
        {
            // Each update draws a new position; a draw that finds an empty or uncarriable block
            // does nothing.
            Vector3i blockPosition = Mob.Position3I + new Vector3i(Random.Range(-2, 3), Random.Range(-2, 3), Random.Range(-2, 3));

            if (!Mob.Map.GetBlockData(blockPosition).IsEmpty &&
                _enderman.IsBlockCarriable(Mob.Map.GetBlockData(blockPosition)))
            {
                // The block is stored before it is removed, so the placing task can later put down
                // the same id and metadata.
                _enderman.BlockInHand = Mob.Map.GetBlockData(blockPosition);
                Vector3i localPosition = Chunk.ToLocalPosition(blockPosition);
                Vector3i chunkPosition = Chunklet.ToChunkletPosition(blockPosition);
                
                var update = new BlockInfo
                {
                    blockType = 0,
                    BlockData = 0,
                    chunkX = (short)chunkPosition.X,
                    chunkZ = (short)chunkPosition.Z,
                    x = (short)localPosition.X,
                    z = (short)localPosition.Z,
                    y = (short)localPosition.Y
                };

                _processEventService.ProcessPutBlockEvent(update, Mob.Id);
            }
        }

        public IEntityAIBase Initialize(IEnderman mob)
        {
            _enderman = mob;
            return base.Initialize(mob);
        }
    }
}
