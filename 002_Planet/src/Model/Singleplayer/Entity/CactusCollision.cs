/*
 * On each tick, scans every block cell overlapped by the owner's bounding box for block id 81 and
 * records whether one was found and where. While touching, the owner takes 1 damage of the default
 * type, with no source, at a fixed interval. That interval counter restarts whenever the touching
 * state flips.
 */
using UnityEngine;
using MathU = UnityEngine.MathU;
using Planet.Controller.Environment;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Service.Singleplayer.Components;
using Planet.Tools.Map;
using protocol;

namespace Planet.Model.Singleplayer.Entity
{
    public class CactusCollision : BaseEntityComponent, ICactusCollision
    {
        private int _ticks;

        public Vector3 CactusPosition { get; private set; }

        public bool IsTouchCactus { get; private set; }

        public void UpdateTick()
        {
            var boundingBox = Owner.BoundingBox;

            // X and Z bounds are pulled inward by 0.001, and min Y is pushed down by 0.001. A box
            // from x 3.0 to 4.0 scans only column 3, while a box resting at y 64.0 also scans y 63
            // below it.
            var minX = MathU.FloorToInt(boundingBox.min.x + 0.001f);
            var minY = MathU.FloorToInt(boundingBox.min.y - 0.001f);
            var minZ = MathU.FloorToInt(boundingBox.min.z + 0.001f);
            var maxX = MathU.FloorToInt(boundingBox.max.x - 0.001f);
            var maxY = MathU.FloorToInt(boundingBox.max.y - 0.001f);
            var maxZ = MathU.FloorToInt(boundingBox.max.z - 0.001f);
            var touchCactus = false;
            for (var x = minX; x <= maxX; x++)
            {
                for (var z = minZ; z <= maxZ; z++)
                {
                    var chunk = Owner.Map.GetChunk(Chunk.ToChunkPosition(x, z));
                    var localPosition = Chunk.ToLocalPosition(x, minY, z);

                    for (var y = minY; y <= maxY; y++)
                    {
                        var blockData = chunk.GetBlockData(localPosition);
                        localPosition += Vector3i.Up;

                        if(blockData.Id == 81)
                        {
                            // When several cells match, the last one scanned wins.
                            CactusPosition = new Vector3(x, y, z);
                            touchCactus = true;
                            
                        }

                    }
                }

            }

            if (IsTouchCactus != touchCactus)
            {
                IsTouchCactus = touchCactus;
                _ticks = 0;
            }

            // The post-increment compares before counting up, so once touching starts, damage
            // lands on the eleventh tick and every eleven ticks after that.
            if (IsTouchCactus && (_ticks++ ==10))
            {
                _ticks = 0;
                Owner.DamageEntity(1, default(pDamageType), null);
            }
        }
    }
}
