/*
 * Picks a random walkable destination for a living entity on the block map, optionally biased
 * toward or away from a point. Each public method stores a direction in _staticVector and passes
 * it to FindRandomTargetBlock. That method draws up to ten random offsets and walks a straight
 * block line toward each one. The walk stops at the first step with no floor, too long a drop,
 * full sky light for sun-fearing entities, or a collision. The position reached is scored with
 * GetBlockPathWeight and the highest score wins; GetBottomPositionY supplies each step's floor
 * height.
 */
using System.Collections.Generic;
using Planet.Model.Entity;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Singleplayer.Entity;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Tools
{
    internal class RandomPositionGenerator : IRandomPositionGenerator
    {
        public Vector3? FindRandomTarget(IMob mob, int x, int z, bool isFall = true)
        {
            return FindRandomTargetBlock(mob, x, z, null, isFall);
        }

        public Vector3? FindRandomTargetBlockAwayFrom(ILivingEntity livingEntity, int x, int z, Vector3 position,
            bool isFall = true)
        {
            // The vector points from the given position to the entity, so the direction filter
            // keeps only offsets heading away from that position.
            _staticVector = livingEntity.Position - position;
            return FindRandomTargetBlock(livingEntity, x, z, _staticVector.normalized, isFall);
        }

        public Vector3? FindRandomTargetBlockTowards(IMob mob, int x, int z, Vector3 targetPosition,
            bool isFall = true)
        {
            // Points from the mob to the target, so only offsets on the target's side pass the
            // filter.
            _staticVector = targetPosition - mob.Position;
            return FindRandomTargetBlock(mob, x, z, _staticVector.normalized, isFall);
        }

        private Vector3? FindRandomTargetBlock(ILivingEntity livingEntity, int x, int z, Vector3? direction = null,
            bool isFall = true)
        {
            var foundTarget = false;
            var bestX = 0;
            var bestY = 0;
            var bestZ = 0;
            // A candidate replaces the best only with a strictly higher weight, so ties keep the
            // earlier candidate.
            var bestWeight = -99999.0f;
            var tempPos = livingEntity.Position3I;
            var entityBB = livingEntity.BoundingBox;

            // Ten tries in all; a try rejected by a filter still counts toward the ten.
            for (var i = 0; i < 10; i++)
            {
                // Random.Range with ints excludes the upper bound, so offsets lie in [-x, x-1] or
                // [-z, z-1]. rx and ry are used as the horizontal pair and rz as the height.
                var rx = Random.Range(-x, x);
                var rz = Random.Range(-z, z);
                var ry = Random.Range(-x, x);

                // Skips offsets whose horizontal dot product with the direction is negative. For
                // example, direction (1,0,0) rejects rx = -3, while a perpendicular offset gives 0
                // and passes.
                if (direction != null && rx * direction.Value.x + ry * direction.Value.z < 0.0f)
                    continue;

                rx += MathU.FloorToInt(livingEntity.Position.x);
                rz += MathU.FloorToInt(livingEntity.Position.y);
                ry += MathU.FloorToInt(livingEntity.Position.z);

                // Candidates outside the entity's home range or in a chunk that is not present are
                // dropped before any block is read.
                if (!livingEntity.IsWithinHomeDistance(rx, rz, ry) ||
                    !livingEntity.Map.IsChunkPresent(Chunk.ToChunkPosition(rx, ry)))
                    continue;

                // dist is the step count along the dominant horizontal axis, so offsets 4 and 2
                // give 4 steps.
                var dist = Mathf.Max(MathU.Abs(rx - livingEntity.Position3I.X),
                                     MathU.Abs(ry - livingEntity.Position3I.Z));
                var dir = new Vector2i((int)MathU.Sign(rx - livingEntity.Position3I.X),
                    (int)MathU.Sign(ry - livingEntity.Position3I.Z));
                var dif = new Vector3i(rx, rz, ry) - livingEntity.Position3I;
                Vector2 diff;
                // Sets the step so the dominant axis moves one block per step and the other moves
                // by the ratio. For example, dif.X = 4 and dif.Z = 2 give (1, 0.5), so step 2
                // lands at X+2, Z+1 in the positive direction. When both differences are 0, dist
                // is 0 and no step runs.
                if (MathU.Abs(dif.X) > MathU.Abs(dif.Z))
                    diff = new Vector2(1, (float)MathU.Abs(dif.Z) / MathU.Abs(dif.X));
                else
                    diff = new Vector2((float)MathU.Abs(dif.X) / MathU.Abs(dif.Z), 1);

                // Walks from the entity toward the candidate, and tempPos keeps the last accepted
                // step.
                for (var j = 1; j <= dist; j++)
                {
                    var isEmptySpace = false;
                    var y = 0;
                    // First looks for a floor below the current height, then one block higher.
                    // When the next column is raised by one block, the first try collides and the
                    // second succeeds, so the walk climbs.
                    for (y = 0; y <= 1; y++)
                    {
                        var x2 =
                            MathU.FloorToInt(livingEntity.Position3I.X + dir.X * j * diff.x);
                        var z2 =
                            MathU.FloorToInt(livingEntity.Position3I.Z + dir.Z * j * diff.y);

                        var sy = GetBottomPositionY(livingEntity.Map, new Vector3i(x2, tempPos.Y + y, z2));
                        // Rejects this height if no floor exists down to Y 0, or, when falling is
                        // not allowed, if the drop is more than three blocks. For example, from Y
                        // 10 to a floor at 6 is a drop of 4 and is rejected.
                        if (sy < 0 || !isFall && tempPos.Y + y - sy > 3)
                            break;

                        // Sun-fearing entities refuse a floor whose sky light is 15 or more.
                        if (livingEntity.IsAfraidOfSunlight)
                            if (livingEntity.Map.GetBlockData(new Vector3i(x2, sy, z2)).SkyLight >= 15)
                                break;
                        var sy2 = sy;
                        var axisAlignedBBs = new List<Bounds>();
                        var chunk = livingEntity.Map.GetChunk(Chunk.ToChunkPosition(x2, z2));

                        // Checks each block level the entity's height covers, from the floor up.
                        // Each block adds its boxes against the entity box moved to the step, and
                        // a level with no block offers the block one level lower instead.
                        for (var k = 0; k <= MathU.FloorToInt(livingEntity.Height); ++k)
                        {
                            var localPosition = Chunk.ToLocalPosition(x2, sy2 + k, z2);
                            var blockData = chunk.GetBlockData(localPosition);
                            var block = livingEntity.Map.GetBlock((int)blockData.Id);

                            if (block != null)
                            {
                                entityBB = entityBB.TranslateEntityBB(x2, sy2, z2);
                                block.AddCollisionBoxesToList(x2, sy2 + k, z2, blockData, entityBB, axisAlignedBBs);
                            }
                            else
                            {
                                localPosition = Chunk.ToLocalPosition(x2, (sy2 + k) - 1, z2);
                                blockData = chunk.GetBlockData(localPosition);
                                block = livingEntity.Map.GetBlock((int)blockData.Id);

                                if (block != null)
                                {
                                    entityBB = entityBB.TranslateEntityBB(x2, sy2, z2);
                                    block.AddCollisionBoxesToList(x2, (sy2 + k) - 1, z2, blockData, entityBB, axisAlignedBBs);
                                }
                            }
                        }

                        // No collision boxes means the entity fits here: the step becomes tempPos
                        // and the height search ends.
                        if (axisAlignedBBs.Count == 0)
                        {
                            tempPos = new Vector3i(x2, sy2, z2);
                            isEmptySpace = true;
                            break;
                        }
                    }

                    // Neither height worked, so the walk ends at the previous step.
                    if (!isEmptySpace)
                        break;
                }

                // Scores the position the walk reached, not the random candidate itself.
                var weight = livingEntity.GetBlockPathWeight(tempPos.X, tempPos.Y, tempPos.Z);
                if (weight <= bestWeight)
                    continue;

                bestWeight = weight;
                bestX = tempPos.X;
                bestY = tempPos.Y;
                bestZ = tempPos.Z;
                foundTarget = true;
            }

            // Returns null when every try was filtered out or none scored above the starting
            // weight.
            return foundTarget ? new Vector3(bestX, bestY, bestZ) : (Vector3?)null;
        }

        /// <summary>
        /// Scans down from the block just below posBlock and returns the Y just above the first
        /// opaque block, or -1 if none is found down to Y 0. For example, Y 10 with the first
        /// opaque block at 7 returns 8.
        /// </summary>
        private int GetBottomPositionY(IMap map, Vector3i posBlock)
        {
            var y = 0;
            for (y = 1; posBlock.Y - y >= 0; y++)
            {
                var blockData = map.GetBlockData(posBlock.X, posBlock.Y - y, posBlock.Z);
                if (blockData.IsOpaque)
                    return posBlock.Y - y + 1;
            }
            return -1;
        }

        /// <summary>
        /// Scratch direction shared by the public methods; each one overwrites it just before
        /// passing its normalized value on.
        /// </summary>
        private Vector3 _staticVector = Vector3.zero;
    }
}
