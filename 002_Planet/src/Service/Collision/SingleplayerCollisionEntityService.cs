/*
 * Answers bounding-box queries against entities stored per chunk position in a dictionary. The
 * candidate chunks are those covering the box widened by 2 units on x and z. Within them, an
 * entity counts when it is non-null, of the requested type, enabled and overlapping the box. The
 * held player is handled on the side: the Adding query appends it unconditionally, and
 * IsAnyEntityWithinAABB tests it first.
 */
using System.Collections.Generic;
using Planet.Service.Singleplayer.Physics;
using Planet.Service.Survival;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using Zenjector.Interface;
using Planet.Model.Singleplayer.Entity.Player;

namespace Planet.Service.Collision
{
    public class SingleplayerCollisionEntityService : CollisionEntityServiceBase, ISingleplayerCollisionEntityService
    {
        private readonly ISingleplayerPlayerHolder _singleplayerPlayerHolder;

        public SingleplayerCollisionEntityService(ISingleplayerPlayerHolder singleplayerPlayerHolder)
        {
            _singleplayerPlayerHolder = singleplayerPlayerHolder;
        }

        public IList<IReleasable> Release()
        {
            return null;
        }

        /// <summary>
        /// Returns a new list, which is empty when none of the candidate chunk positions is in the
        /// dictionary.
        /// </summary>
        public List<Model.Entity.IEntity> GetEntitiesWithinAABB(System.Type classType,
            UnityEngine.Bounds entityAABB,
            Dictionary<Vector2i, List<Model.Singleplayer.Entity.ISingleplayerEntity>> mapEntityPool)
        {
            List<Model.Entity.IEntity> resultEntityList = new List<Model.Entity.IEntity>();

            foreach (var entityList in GetEntitiesWithinAABBCheckingNearChunks(entityAABB, mapEntityPool))
                resultEntityList.AddRange(GetEntitiesOfTypeWithinAABB(classType, entityAABB, entityList));

            return resultEntityList;
        }

        public List<Model.Entity.IEntity> GetEntitiesWithinAABBAddingPlayer(System.Type classType,
            UnityEngine.Bounds entityAABB,
            Dictionary<Vector2i, List<Model.Singleplayer.Entity.ISingleplayerEntity>> mapEntityPool)
        {
            var resultEntityList = GetEntitiesWithinAABB(classType, entityAABB, mapEntityPool);
            // The player is appended without any type, overlap or alive test.
            resultEntityList.Add(_singleplayerPlayerHolder.Player);
            return resultEntityList;
        }

        public bool IsAnyEntityWithinAABB(System.Type classType,
            UnityEngine.Bounds entityAABB,
            Dictionary<Vector2i, List<Model.Singleplayer.Entity.ISingleplayerEntity>> mapEntityPool)
        {
            // The living player's box counts for every requested type, so a block under the
            // player is not reported as empty; a dead player's box no longer counts.
            if (_singleplayerPlayerHolder.Player.IsAlive &&
                _singleplayerPlayerHolder.Player.BoundingBox.Overlaps(entityAABB))
                return true;

            foreach (var entityList in GetEntitiesWithinAABBCheckingNearChunks(entityAABB, mapEntityPool))
            {
                // The type filter is lazy, so MoveNext stops at the first match and the rest of
                // the list is not scanned.
                if (GetEntitiesOfTypeWithinAABB(classType, entityAABB, entityList).GetEnumerator().MoveNext())
                    return true;
            }

            return false;
        }

        /// <summary>
        /// IsInstanceOfType also matches subclasses and implementers of classType. Entries are
        /// yielded one by one as the caller asks.
        /// </summary>
        private IEnumerable<Model.Entity.IEntity> GetEntitiesOfTypeWithinAABB(
            System.Type classType,
            UnityEngine.Bounds entityAabb,
            List<Model.Singleplayer.Entity.ISingleplayerEntity> entities)
        {
            for (var index = 0; index < entities.Count; index++)
            {
                var entity = entities[index];
                if (entity != null && classType.IsInstanceOfType(entity) && entity.Enabled &&
                    entity.BoundingBox.Overlaps(entityAabb))
                    yield return entity;
            }
        }

        private IEnumerable<List<Model.Singleplayer.Entity.ISingleplayerEntity>> GetEntitiesWithinAABBCheckingNearChunks(
            UnityEngine.Bounds entityAABB,
            Dictionary<Vector2i, List<Model.Singleplayer.Entity.ISingleplayerEntity>> mapEntityPool)
        {
            // The 2-unit margin reaches into neighbouring chunks. A box from x = 15.5 to 16.5
            // scans from the chunk holding x = 13 to the one holding x = 18.
            var minPosX = UnityEngine.MathU.FloorToInt(entityAABB.min.x - 2f);
            var maxPosX = UnityEngine.MathU.FloorToInt(entityAABB.max.x + 2f);
            var minPosZ = UnityEngine.MathU.FloorToInt(entityAABB.min.z - 2f);
            var maxPosZ = UnityEngine.MathU.FloorToInt(entityAABB.max.z + 2f);

            var minChunkPos = Model.Map.Chunk.ToChunkPosition(minPosX, minPosZ);
            var maxChunkPos = Model.Map.Chunk.ToChunkPosition(maxPosX, maxPosZ);

            for (int x = minChunkPos.X; x <= maxChunkPos.X; x++)
            {
                for (int z = minChunkPos.Z; z <= maxChunkPos.Z; z++)
                {
                    Vector2i pos = new Vector2i(x, z);

                    // Chunk positions with no entry in the dictionary are skipped.
                    if (mapEntityPool.ContainsKey(pos))
                        yield return mapEntityPool[pos];
                }
            }
        }
    }
}
