/*
 * Abstract base for fluid blocks. Fluids have no collision boxes, an empty selection box and a
 * light opacity of 2. GetVisibleFaces builds a face bit mask with 4 vertices per visible face. It
 * hides faces against opaque, non-transparent neighbours and against the same fluid, where ids 8
 * and 9 count as one fluid and 10 and 11 as another.
 */
using Planet.Enums;
using Planet.Model.Map.Block.Builder;
using Planet.Model.Map.Block.Material;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Data
{
    public abstract class FluidBlock : Block
    {
        protected FluidBlock(byte id, BlockMaterial blockMaterial) : base(id, blockMaterial)
        {
            LightOpacity = 2;
        }

        public override Bounds[] GetCollisionBoundingBoxes(Vector3i position, byte metadata)
        {
            return new Bounds[0];
        }

        public override Bounds GetSelectedBoundingBox(Vector3i position, byte metadata)
        {
            return new Bounds();
        }

        public override byte GetVisibleFaces(BlockData blockData, Vector3i worldPos, out int vertexCount,
            byte initResult = 0)
        {
            vertexCount = 0;
            // Bits already set in initResult are kept and count 4 vertices each, without any
            // neighbour check.
            var res = initResult;
            var position = Chunk.ToLocalPosition(worldPos);
            var chunkPosition = Chunk.ToChunkPosition(worldPos);
            var chunkData = Map.GetChunk(chunkPosition);
            for (var i = 0; i < Vector3i.Directions.Length; i++)
            {
                var cubeFace = (byte) (1 << i);
                if ((res & cubeFace) == cubeFace)
                {
                    vertexCount += 4;
                    continue;
                }

                BlockData near;
                var nearPosition = position + Vector3i.Directions[i];
                // Neighbours inside the 16 x SIZE_Y x 16 chunk are read from this chunk; those
                // across a border go through the map.
                if (nearPosition.X >= 0 &&
                    nearPosition.X < 16 &&
                    nearPosition.Y >= 0 &&
                    nearPosition.Y < Chunk.SIZE_Y &&
                    nearPosition.Z >= 0 &&
                    nearPosition.Z < 16)
                {
                    near = chunkData.GetBlockData(nearPosition.X, nearPosition.Y, nearPosition.Z);
                }
                else
                {
                    var nearWorldPosition = worldPos + Vector3i.Directions[i];
                    near = Map.GetBlockData(nearWorldPosition.X, nearWorldPosition.Y,
                        nearWorldPosition.Z);
                }

                // A neighbour with Id 255 sets bit 128 and never produces a face.
                if (near.Id == 255)
                {
                    res = (byte) (res | 128);
                    continue;
                }

                // A neighbour that is opaque and not transparent hides the face; a transparent
                // opaque block still shows it.
                if (near.IsOpaque && !near.IsTransparent) continue;

                if (near.Id == blockData.Id) continue;
                if (IsTheSameFluid(near.Id)) continue;

                res |= cubeFace;
                vertexCount += 4;
            }

            return res;
        }

        /// <summary>
        /// Ids 8 and 9 match each other, and so do 10 and 11. Any other Id never matches, so for
        /// example block 9 beside block 8 hides their shared face.
        /// </summary>
        protected bool IsTheSameFluid(byte nearBlockId)
        {
            switch (Id)
            {
                case 8:
                case 9:
                    if (nearBlockId == 8 || nearBlockId == 9) return true;
                    break;
                case 10:
                case 11:
                    if (nearBlockId == 10 || nearBlockId == 11) return true;
                    break;
            }

            return false;
        }
    }
}
