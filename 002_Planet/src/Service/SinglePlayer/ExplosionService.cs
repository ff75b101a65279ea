/*
 * Simulates an explosion in the single-player world in two passes. DoExplosion first casts rays
 * outward from the source through the block map, breaking blocks along each ray until that ray's
 * randomised power runs out. It then damages and pushes the player and the living entities nearby.
 * A broken block may spawn drops or a mob, or spill a tile entity's inventory. Block id 46 becomes
 * an armed TNT entity instead, so explosions can chain. Entity damage scales with distance and
 * with GetBlockDensity, the share of sample rays from the blast to the entity's bounding box that
 * nothing blocks.
 */
using System;
using System.Collections.Generic;
using Planet.Controller.Entity;
using Planet.Enums;
using Planet.Model.Entity;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Map.Item;
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Model.Singleplayer.Map;
using Planet.Model.Singleplayer.TileEntity;
using Planet.Service.Collision;
using Planet.Service.Map;
using Planet.Service.Singleplayer.Physics;
using Planet.Service.Singleplayer.TickBlocksService;
using Planet.Tools.Map;
using protocol;
using UnityEngine;
using Zenject;
using Zenjector.Interface;
using Random = UnityEngine.Random;

namespace Planet.Service.Singleplayer
{
    public class ExplosionService : IExplosionService, IReleasable
    {
        public ExplosionService(IMap map, IEntityPhysicsService entityPhysicsService,
            IBlocksProcessService blocksProcessService, IBlockDecoratorSet blockSet, IItemStackFactory itemStackFactory,
            IRayBoxCollisionService rayBoxCollisionService, ISingleplayerPlayerHolder singleplayerPlayerHolder,ITileEntityService tileEntityService,ISingleplayerEntityFactory singleplayerEntityFactory, ISingleplayerCollisionEntityService collisionEntityService, ITickBlocksService tickBlocksService)
        {
            _map = map;
            _entityPhysicsService = entityPhysicsService;
            _blocksProcessService = blocksProcessService;
            _blockSet = blockSet;
            _itemStackFactory = itemStackFactory;
            _rayBoxCollisionService = rayBoxCollisionService;
            _singleplayerPlayerHolder = singleplayerPlayerHolder;
            _tileEntityService = tileEntityService;
            _singleplayerEntityFactory = singleplayerEntityFactory;
            _collisionEntityService = collisionEntityService;
            _tickBlocksService = tickBlocksService;
        }

        /// <summary>
        /// Added to integer block positions so that entities spawned from a block are shifted half
        /// a block on x and z and not on y.
        /// </summary>
        private readonly Vector3 _mapEntityOffset = new Vector3(0.5f, 0f, 0.5f);

        private readonly ISingleplayerCollisionEntityService _collisionEntityService;
        private readonly ISingleplayerEntityFactory _singleplayerEntityFactory;
        private readonly ISingleplayerPlayerHolder _singleplayerPlayerHolder;
        private readonly ITickBlocksService _tickBlocksService;
        private readonly ITileEntityService _tileEntityService;
        private IBlockDecoratorSet _blockSet;
        private IBlocksProcessService _blocksProcessService;
        private IEntityPhysicsService _entityPhysicsService;
        /// <summary>
        /// Stays false until Start(true) is called, and until then exploded blocks and containers
        /// drop nothing.
        /// </summary>
        private bool _isSurvival;

        private IItemStackFactory _itemStackFactory;
        private IMap _map;
        private IRayBoxCollisionService _rayBoxCollisionService;

        /// <summary>
        /// All map changes happen before any entity is damaged, so the density rays in the second
        /// pass already see the blast's broken blocks.
        /// </summary>
        public void DoExplosion(ISingleplayerEntity explosionSource, float power)
        {
            var explosionPos = explosionSource.Position;

            // Several rays can pass through the same cell, and this set makes each block break,
            // drop and spawn at most once per explosion.
            var breakedBlocks = new HashSet<Vector3i>();
            // Ids of the item entities this blast just created, which the damage pass skips so
            // fresh drops are not hit by the blast that made them.
            var dropUnInventItemMapIds = new HashSet<long>();
            
            // The percentage roll used for drops and spills. With power 4 it is (int)(100/8) = 12,
            // and Random.Range(0, 100) <= 12 passes for 13 of its 100 values. With power 0.5 or
            // less it is at least 100, so every roll passes.
            var explodeChance = (int) (100f / (power * 2f));
         
            // Walks a 16x16x16 grid but keeps only its outer shell, 4096 - 14^3 = 1352 points,
            // each giving one ray direction.
            for (var t = 0; t < 16; t++)
                for (var u = 0; u < 16; u++)
                    for (var r = 0; r < 16; r++)
                    {
                        // Skips interior points, which would repeat directions already given by
                        // the shell.
                        if (!(t == 0 || t == 16 - 1 || u == 0 || u == 16 - 1 || r == 0 || r == 16 - 1)) continue; 
                        
                        // Maps the index 0..15 onto -1..1, so 0 gives -1 and 15 gives 1.
                        float blockLengthX = t / (16 - 1f) * 2f - 1f;
                        float blockLengthY = u / (16 - 1f) * 2f - 1f;
                        float blockLengthZ = r / (16 - 1f) * 2f - 1f;

                        var lengthCheck = MathU.Sqrt(blockLengthX * blockLengthX + 
                                                     blockLengthY * blockLengthY +
                                                     blockLengthZ * blockLengthZ);
                        
                        // Normalises to a unit vector so corner rays travel no faster than face
                        // rays. Every kept point has at least one coordinate at ±1, so the length
                        // is never zero.
                        blockLengthX /= lengthCheck;
                        blockLengthY /= lengthCheck;
                        blockLengthZ /= lengthCheck;

                        // Each ray gets 0.7 to 1.3 times the power. With power 4 that is 2.8 to
                        // 5.2.
                        var blockPower = power * (0.7f + Random.value * 0.6f);
                        var blockPosX = explosionPos.x;
                        var blockPosY = explosionPos.y;
                        var blockPosZ = explosionPos.z;

                        // Each 0.3-unit step costs 0.225 power. A ray of power 4 through air
                        // samples 18 positions, reaching about 5.4 units out.
                        for (; blockPower > 0f; blockPower -= 0.225f)
                        {
                            var blockVector = new Vector3(blockPosX, blockPosY, blockPosZ);

                            var blockPosition = (Vector3i) blockVector; 
                            BlockData data = _map.GetBlockData(blockPosition);

                            if (data.Id != 0)
                            {
                                var t2 = _map.GetBlock(data.Id);
                                // Solid blocks cost extra: resistance 0 costs (0 + 0.3) * 0.3 =
                                // 0.09 and resistance 10 costs (2 + 0.3) * 0.3 = 0.69. A block
                                // breaks only if the ray still has power after paying for it.
                                blockPower -= (t2.BlockResistance / 5f + 0.3f) * 0.3f;

                                if (blockPower > 0f && !breakedBlocks.Contains(blockPosition))
                                {
                                    breakedBlocks.Add(blockPosition);
                                    var block = _blockSet[data.Id];
                                    // Id 46 is not broken for drops. It becomes an activated TNT
                                    // entity at the cell, and it also skips the tile-entity
                                    // handling below.
                                    if (data.Id == 46)
                                    {
                                        var tntEntity = _entityPhysicsService.CreateTNT(blockPosition + _mapEntityOffset);
                                        tntEntity.Activate();
                                    }
                                    else
                                    {
                                        // One roll covers both the block's drops and its mob
                                        // spawn. The block is broken whether or not the roll
                                        // passes.
                                        if (Random.Range(0, 100) <= explodeChance)
                                        {
                                            if (_isSurvival)
                                            {
                                                var result = block.GetDropBlocks(data.Metadata);
                                                for (var dropIndex = 0; dropIndex < result.Count; dropIndex++)
                                                {
                                                    var t4 = result[dropIndex];
                                                    var itemStack = _itemStackFactory.CreateItemStack(t4.item.type,
                                                        (byte) t4.size, t4.item.metadata);

                                                    var droppableItem =
                                                        _entityPhysicsService.CreateDroppableItem(itemStack,
                                                            blockPosition + _mapEntityOffset);
                                                    // Recorded so the damage loop below skips these
                                                    // items.
                                                    dropUnInventItemMapIds.Add(droppableItem.Id);
                                                }
                                            }

                                            // Blocks with a map entity type spawn a mob of that
                                            // type with a fresh negative id, a random facing and
                                            // the last Initialize flag set true. This happens in
                                            // creative as well.
                                            var mapEntityType = block.MapEntityType;
                                            if (mapEntityType != null)
                                            {
                                                var mob =
                                                    (IMob) _singleplayerEntityFactory.CreateEntity(mapEntityType.Value);
                                                mob.Initialize(MapEntityIdGenerator.NextId,
                                                    blockPosition + _mapEntityOffset, MathU.RandomAngle(), mapEntityType.Value,
                                                    true);
                                                _entityPhysicsService.AddEntity(mob);
                                            }
                                        }

                                        // Tile entities are looked up by chunk and local
                                        // coordinates. Each non-empty stack gets its own chance
                                        // roll and flies off in a random horizontal direction at
                                        // 0.1 to 0.3 speed.
                                        var chunk = Chunk.ToChunkPosition(blockPosition);
                                        var local = Chunk.ToLocalPosition(blockPosition);
                                        var tileEntity = _tileEntityService.Get(chunk, local);
                                        if (tileEntity != null)
                                        {
                                            if (_isSurvival && tileEntity.HasInventory)
                                            {
                                                foreach (var stack in tileEntity.Inventory)
                                                    if (!stack.IsEmpty && Random.Range(0, 100) <= explodeChance)
                                                        _entityPhysicsService.CreateDroppableItem(stack, blockPosition)
                                                            .AddVelocity(Quaternion.Euler(0f,
                                                                    (float) Random.Range(0, 360), 0f) *
                                                                (Vector3.forward *
                                                                 Random.Range(0.1f, 0.3f)));
                                            }

                                            // The tile entity is removed even when nothing drops,
                                            // or when it has no inventory, so no orphan stays
                                            // behind in the broken cell.
                                            _tileEntityService.Remove(chunk, local);
                                        }
                                    }

                                    // Runs for every broken block, the TNT cell included. The tick
                                    // entry is removed as well, so the cell gets no later
                                    // scheduled updates.
                                    block.Block.BreakBlock(_blocksProcessService, blockPosition);
                                    _tickBlocksService.RemoveBlockWithTick(blockPosition, true);
                                }
                            }

                            // Moves along the unit direction in 0.3-unit steps. The same cell can
                            // be sampled on consecutive steps, which is why breakedBlocks matters.
                            blockPosX += blockLengthX * 0.3f;
                            blockPosY += blockLengthY * 0.3f;
                            blockPosZ += blockLengthZ * 0.3f;
                        }
                    }

            // Entities are affected within twice the power, so power 4 reaches 8 units.
            var maxDistance = power * 2f;
            // A cube one block wider than maxDistance on each side, rounded up to whole
            // coordinates, narrows the entity search before the exact distance test.
            var originX = MathU.CeilToInt(explosionPos.x - maxDistance - 1f);
            var boundingMaxX = MathU.CeilToInt(explosionPos.x + maxDistance + 1f);
            var originY = MathU.CeilToInt(explosionPos.y - maxDistance - 1f);
            var boundingMaxY = MathU.CeilToInt(explosionPos.y + maxDistance + 1f);
            var originZ = MathU.CeilToInt(explosionPos.z - maxDistance - 1f);
            var boundingMaxZ = MathU.CeilToInt(explosionPos.z + maxDistance + 1f);
            var boundingBox = new Bounds();
            boundingBox.SetMinMax(new Vector3(originX, originY, originZ),
                new Vector3(boundingMaxX, boundingMaxY, boundingMaxZ));
            var entitiesWithinAABB =
                _collisionEntityService.GetEntitiesWithinAABB(typeof(ILivingEntity),
                    boundingBox, _entityPhysicsService.EntityChunkList);

            // The source itself and every TNT entity are excluded, so TNT takes no damage or push
            // from here.
            entitiesWithinAABB.Remove(explosionSource);
            entitiesWithinAABB.RemoveAll(entity => ((ISingleplayerEntity) entity).EntityType == EntityType.TNT);
            // The player is added without the box test. Being too far is handled by the distance
            // check below.
            entitiesWithinAABB.Add(_singleplayerPlayerHolder.Player);

            for (var i = 0; i < entitiesWithinAABB.Count; i++)
            {
                var entity = (ISingleplayerEntity) entitiesWithinAABB[i];
                if (dropUnInventItemMapIds.Contains(entity.Id))
                    continue;

                // t4 is 0 at the centre and 1 at maxDistance. Anything beyond that takes nothing.
                var t4 = (entity.Position - explosionPos).magnitude / maxDistance;
                if (t4 > 1d)
                    continue;

                var resultXLocalDistance = entity.Position.x - explosionPos.x;
                // The push direction aims at the entity's position raised by its Height, not at
                // its feet.
                var resultYLocalDistance = entity.Position.y + entity.Height - explosionPos.y;
                var resultZLocalDistance = entity.Position.z - explosionPos.z;
                
                var finalLocalDistance = MathU.Sqrt(resultXLocalDistance * resultXLocalDistance + resultYLocalDistance * resultYLocalDistance +
                                                    resultZLocalDistance * resultZLocalDistance);
                
                // Skips an entity whose aim point coincides with the blast, where the direction
                // could not be normalised.
                if (MathU.Abs(finalLocalDistance) <= 1E-06f)
                    continue;

                resultXLocalDistance /= finalLocalDistance;
                resultYLocalDistance /= finalLocalDistance;
                resultZLocalDistance /= finalLocalDistance;


                // Density is the unobstructed share from 0 to 1, so cover behind blocks lowers
                // damage.
                var v_ = GetBlockDensity(explosionPos, entity.BoundingBox);
                var v__ = (1d - t4) * v_;
                // Example with power 4, so maxDistance is 8: an entity 4 units away with density 1
                // has v = 0.5 and takes (int)((0.25 + 0.5) / 2 * 8 * 8 + 1) = 25 damage. Even at
                // the edge the +1 gives at least 1 damage.
                entity.DamageEntity((int) ((v__ * v__ + v__) / 2d * 8d * maxDistance + 1d),
                    pDamageType.EXPLOSION, explosionSource);
                
                // The push is a unit vector whatever the distance or power.
                entity.AddVelocity(new Vector3(resultXLocalDistance, resultYLocalDistance, resultZLocalDistance));
            }
        }

        /// <summary>
        /// Sets whether blocks and containers drop items during later explosions.
        /// </summary>
        public void Start(bool isSurvival)
        {
            _isSurvival = isSurvival;
        }

        /// <summary>
        /// Drops references to several dependencies. It reports no child releasables.
        /// </summary>
        public IList<IReleasable> Release()
        {
            _blockSet = null;
            _blocksProcessService = null;
            _entityPhysicsService = null;
            _itemStackFactory = null;
            _rayBoxCollisionService = null;
            _map = null;
            return new List<IReleasable>();
        }

        /// <summary>
        /// Samples a grid of points across the entity's bounding box and casts a ray from the blast
        /// to each one. It returns the fraction of rays that hit nothing.
        /// </summary>
        private float GetBlockDensity(Vector3 explosionPos, Bounds entityBoundingBox)
        {
            // A step of 1/(2 * size + 1) gives about two samples per unit. A 0.6-wide box gets a
            // step of 1/2.2 ≈ 0.4545, sampling 0, 0.45 and 0.91, three points. A 1.8-tall box gets
            // 1/4.6 ≈ 0.217 and five points, 45 rays in all.
            var xStep = 1f / ((entityBoundingBox.max.x - entityBoundingBox.min.x) * 2f + 1f);
            var yStep = 1f / ((entityBoundingBox.max.y - entityBoundingBox.min.y) * 2f + 1f);
            var zStep = 1f / ((entityBoundingBox.max.z - entityBoundingBox.min.z) * 2f + 1f);
            
            // Centres the x and z samples, since the last one falls short of 1. For width 0.6: (1
            // - 2 * 0.4545) / 2 ≈ 0.045.
            var xOffset = (1f - MathU.Floor(1f / xStep) * xStep) / 2f;
            var zOffset = (1f - MathU.Floor(1f / zStep) * zStep) / 2f;

            // A negative step arises only from a box whose size is below -0.5 on some axis.
            if (xStep < 0d || yStep < 0d || zStep < 0d)
                return 0f;
            
            var airBlocksCount = 0;
            var totalBlocksCount = 0;
            for (var u = 0f; u <= 1f; u += xStep)
                for (var v = 0f; v <= 1f; v += yStep)
                    for (var w = 0f; w <= 1f; w += zStep)
                    {
                        
                        var xPos = MathU.Lerp(entityBoundingBox.min.x, entityBoundingBox.max.x, u);
                        var yPos = MathU.Lerp(entityBoundingBox.min.y, entityBoundingBox.max.y, v);
                        var zPos = MathU.Lerp(entityBoundingBox.min.z, entityBoundingBox.max.z, w);
                        
                        var currentPos = new Vector3(xPos + xOffset, yPos, zPos + zOffset);
                        var ray = new Ray(explosionPos, (currentPos-explosionPos).normalized);

                        var distance = (currentPos - explosionPos).magnitude;
                        
                        // Each ray is limited to the distance of its sample point, so blocks
                        // behind the entity do not count.
                        var raycast = _rayBoxCollisionService.Raycast(true, ray, distance);

                        if (!raycast.HasValue) 
                            airBlocksCount++;
                        totalBlocksCount++;
                    }

            // Always at least one sample, since each loop starts at 0 and 0 <= 1.
            return airBlocksCount / (float)totalBlocksCount;
        }
    }
}
