/*
 * Lets an enderman put down the block it carries, with a 1-in-2000 chance per ShouldExecute call
 * while its hand is full. UpdateTask picks a random column near the mob and places the held id and
 * metadata at that column's height-map value. It then empties the hand and sends the change
 * through the put-block event service.
 */
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Singleplayer.Entity.Mobs;
using Planet.Service.Network;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Service.Singleplayer.AITask
{
    public class EntityAIPlaceBlock : EntityAIBase, IEntityAIPlaceBlock
    {
        private readonly IProcessEventService _processEventService;
        private IEnderman _enderman;

        public EntityAIPlaceBlock(IProcessEventService processEventService)
        {
            _processEventService = processEventService;
        }

        public override bool ShouldExecute()
        {
            return _enderman.BlockInHand != null && Random.Range(0, 2000) == 0;
        }

        public override void UpdateTask()
        {
            // Random.Range(-2, 3) yields -2 to 2, so the column lies in a 5 by 5 area around the
            // mob. The random Y only matters for the id check below.
            Vector3i blockPosition = Mob.Position3I + new Vector3i(Random.Range(-2, 3), Random.Range(-2, 3), Random.Range(-2, 3));

            Vector2i chunkPosition = Chunk.ToChunkPosition(blockPosition);
            Vector3i localPosition = Chunk.ToLocalPosition(blockPosition);
            short topGroundY;
            BlockData? downBlockData;
            
            if (_enderman.BlockInHand.Value.Id == 2)
            {
                downBlockData = Mob.Map.GetBlockData(blockPosition + Vector3i.Down);
                // A held block of id 2 is not placed when the block under the chosen point already
                // has id 2.
                if (downBlockData.Value.Id == 2) return;
            }

            topGroundY = Mob.Map.GetChunk(chunkPosition).HeightMap[localPosition.X][localPosition.Z];

            BlockInfo update = new BlockInfo
            {
                blockType = _enderman.BlockInHand.Value.Id,
                BlockData = _enderman.BlockInHand.Value.Metadata,
                chunkX =  (short)chunkPosition.X,
                chunkZ = (short)chunkPosition.Z,
                x = (short)localPosition.X,
                z = (short)localPosition.Z,
                y =  topGroundY
            };
            // The hand is cleared before the event is sent, so ShouldExecute fails from then on
            // until a block is taken again.
            _enderman.BlockInHand = null;
            
            _processEventService.ProcessPutBlockEvent(update, Mob.Id);
        }

        public IEntityAIBase Initialize(IEnderman mob)
        {
            _enderman = mob;
            return base.Initialize(mob);
        }
    }
}
