/*
 * Defines a non-cube fire block that decides where fire may be placed and which sides to draw by
 * checking the burnability and opacity of neighbouring blocks. CanBePlaced looks at the block that
 * was hit and at the cell below the neighbour on the hit side. GetVisibleFaces walks the six
 * directions and builds a face bit mask and a vertex count for the fire builder created in
 * InitBuilder. Fire has no collision or selection box and registers no textures; every face maps
 * to the full unit rectangle.
 */
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Builder;
using Planet.Model.Map.Block.Material;
using Planet.Model.Particles;
using Planet.Service.Map;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Data
{
    public class FireBlock : Block
    {
        public FireBlock(byte id) : base(id, BlockMaterial.Fire)
        {
            IsCube = false;
        }

        public override bool CanBePlaced(CardinalDirections side, Vector3i hitPosition)
        {
            var blockMaterialHit = Map.GetBlockMaterial(
                hitPosition.X,
                hitPosition.Y,
                hitPosition.Z
            );
            // The cell one step toward the hit side and then one step down, which is the block the
            // new fire would rest on.
            var sidePosition = hitPosition + side + Vector3i.Down;
            var blockMaterialSide = Map.GetBlockMaterial(
                sidePosition.X,
                sidePosition.Y,
                sidePosition.Z
            );
            var underBlock = Map.GetBlock(sidePosition);

            // Placement fails only when all three checks fail: the block under the fire cell is
            // missing or not fully opaque, that cell's material cannot burn, and the hit block's
            // material cannot burn. A fully opaque support or any burnable neighbour is enough to
            // allow it.
            if (underBlock == null || !underBlock.IsFullyOpaque)
                if (!blockMaterialSide.CanBurn)
                    return blockMaterialHit.CanBurn;

            return true;
        }

        public override Bounds[] GetCollisionBoundingBoxes(Vector3i position, byte metadata)
        {
            // No collision boxes, so entities pass through fire.
            return new Bounds[0];
        }

        public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North,
            byte metadata = 0)
        {
            // The whole unit rectangle rather than an atlas cell, since RegisterTexture stores
            // nothing.
            return new Rect(0f, 0f, 1f, 1f);
        }

        public override Vector2 GetCrashParticleFace(byte metaData = 0)
        {
            return new Vector2(0.975f, 0f);
        }

        public override ParticleProperty GetParticleProperty(Vector3i pos)
        {
            return new ParticleProperty(pos, 0, ParticleType.FireBlock);
        }

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
        }

        public override Bounds GetSelectedBoundingBox(Vector3i position, byte metadata)
        {
            // A default Bounds with zero size at the origin, so there is no usable selection box.
            return new Bounds();
        }

        public override byte GetVisibleFaces(BlockData blockData, Vector3i worldPos, out int vertexCount,
            byte initResult = 0)
        {
            byte res = 0;
            // The local position is used for the cheap in-chunk lookup, and the world position is
            // used when a neighbour lies across a chunk border.
            var position = Chunk.ToLocalPosition(worldPos);
            var chunkPosition = Chunk.ToChunkPosition(worldPos);
            var chunkData = Map.GetChunk(chunkPosition);
            vertexCount = 0;
            // Stays true unless some neighbour is non-opaque or transparent; when it stays true,
            // the method returns 0 and no faces are drawn.
            var aired = true;
            // The loop runs from the last direction down to the first, and bit i of the mask
            // stands for Directions[i]. Because of this order, bit 32 (i = 5) is decided before
            // the other directions.
            for (var i = Vector3i.Directions.Length - 1; i >= 0; --i)
            {
                var dir = Vector3i.Directions[i];
                var hit = worldPos + dir;
                var cubeFace = (byte) (1 << i);
                BlockData near;
                var nearPosition = position + Vector3i.Directions[i];
                // Inside the 16 x SIZE_Y x 16 chunk the neighbour is read from this chunk's data.
                // Otherwise the map resolves it in the adjacent chunk.
                if ((nearPosition.X >= 0) &&
                    (nearPosition.X < 16) &&
                    (nearPosition.Y >= 0) &&
                    (nearPosition.Y < Chunk.SIZE_Y) &&
                    (nearPosition.Z >= 0) &&
                    (nearPosition.Z < 16))
                {
                    near = chunkData.GetBlockData(nearPosition.X, nearPosition.Y, nearPosition.Z);
                }
                else
                {
                    var nearWorldPosition = worldPos + Vector3i.Directions[i];
                    near = Map.GetBlockData(nearWorldPosition.X, nearWorldPosition.Y,
                        nearWorldPosition.Z);
                }

                // A neighbour with Id 255 only sets bit 128. It adds no face and does not clear
                // aired.
                if (near.Id == 255)
                {
                    res = (byte) (res | 128);
                }
                else
                {
                    if (near.IsOpaque == false || near.IsTransparent)
                    {
                        aired = false;
                        // Once bit 32 is set, the first non-opaque or transparent neighbour ends
                        // the scan. The mask and vertex count built so far are returned as they
                        // are, bypassing the aired check at the end.
                        if ((res & 32) == 32) return res;
                    }

                    // The bottom face is drawn when the block below exists and either burns or is
                    // fully opaque. The count is set to 32 rather than added, which discards
                    // anything counted for earlier directions.
                    if (dir == Vector3i.Down)
                    {
                        var block = Map.GetBlock(hit);
                        if (block != null)
                            if (block.Material.CanBurn || block.IsFullyOpaque)
                            {
                                res |= cubeFace;
                                vertexCount = 32;
                            }
                    }
                    else
                    {
                        var material = Map.GetBlockMaterial(hit.X, hit.Y, hit.Z);
                        if (material.CanBurn)
                        {
                            // Up adds 8 vertices and the horizontal sides add 4 each. For example,
                            // burnable blocks above and on one side with no floor give 8 + 4 = 12.
                            vertexCount += dir == Vector3i.Up ? 8 : 4;
                            res |= cubeFace;
                        }
                    }
                }
            }

            return aired ? (byte) 0 : res;
        }

        public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory)
        {
            // Vertices is copied from the builder, so the builder has to be created first.
            BlockBuilder = blockBuilderFactory.CreateFireBuilder();
            Vertices = BlockBuilder.Vertices;
        }
    }
}
