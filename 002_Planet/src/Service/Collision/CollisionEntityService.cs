/*
 * Finds the map entities of a requested type whose bounding boxes overlap a query box. It walks
 * the chunklet buckets of an entity pool that the box's padded area covers and tests each entity
 * held in them.
 */
#region Usings

using System.Collections.Generic;
using Planet.Model.Entity;
using Planet.Model.Map;
using Planet.Model.View;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using Planet.View.Entity;
using UnityEngine;

#endregion

namespace Planet.Service.Collision
{
    public class CollisionEntityService<T> : CollisionEntityServiceBase, ICollisionEntityService<T>
        where T : class, IMapEntityView
    {
        public List<IEntity> GetEntitiesWithinAABB(System.Type classType, Bounds entityAABB,
            Dictionary<Vector3i, List<T>> mapEntityPool)
        {
            var boundingBoxesList = new List<IEntity>();
            // The box is widened by 2 units on X and Z before flooring, so nearby chunks are
            // scanned too; a min.x of 10.5 starts the scan at floor(8.5) = 8.
            var minX = MathU.FloorToInt(entityAABB.min.x - 2.0f);
            var maxX = MathU.FloorToInt(entityAABB.max.x + 2.0f);
            var minZ = MathU.FloorToInt(entityAABB.min.z - 2.0f);
            var maxZ = MathU.FloorToInt(entityAABB.max.z + 2.0f);
            var minChunkPos = Chunk.ToChunkPosition(minX, minZ);
            var maxChunkPos = Chunk.ToChunkPosition(maxX, maxZ);
            for (var chunkPosX = minChunkPos.X; chunkPosX <= maxChunkPos.X; ++chunkPosX)
            for (var chunkPosZ = minChunkPos.Z; chunkPosZ <= maxChunkPos.Z; ++chunkPosZ)
            for (var i = 0; i < Model.Map.Map.MaxChunkletY; i++)
            {
                var chunkletPosition = new Vector3i(chunkPosX, i, chunkPosZ);

                // if key exists
                if (mapEntityPool.ContainsKey(chunkletPosition))
                {
                    GetEntitiesOfTypeWithinAABB(classType, entityAABB, boundingBoxesList, mapEntityPool[chunkletPosition]);
                }
            }

            return boundingBoxesList;
        }

        private void GetEntitiesOfTypeWithinAABB(
            System.Type classType,
            Bounds entityAabb,
            List<IEntity> boundingBoxesList, 
            List<T> entities)
        {
            for (int i = 0, count = entities.Count; i < count; i++)
            {
                T v = entities[i];

                // Null entries, disabled views, and views whose runtime type is neither classType
                // nor derived from it are skipped before the overlap test.
                if (v == null || !classType.IsInstanceOfType(v) || !v.Enabled) continue;

                if (v.MapEntity.BoundingBox.Overlaps(entityAabb))
                {
                    boundingBoxesList.Add(v.MapEntity);
                }
            }
        }
    }
}
