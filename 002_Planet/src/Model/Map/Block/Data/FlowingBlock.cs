/*
 * Draws a fluid whose top surface slopes toward lower levels. GetFlowingDirection compares this
 * block's level with those of same-id neighbours to get a horizontal flow vector.
 * GetFluidHeightCorrection averages the levels around each of the four top corners, and
 * SetBuildOffset then nudges the corners. GetVisibleFaces calls the FluidBlock face test and adds
 * the top face when any corner value is non-zero. Non-water fluids emit particles when the block
 * above is not opaque. Faces use the unit rectangle, while the preview uses the registered
 * texture.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Builder;
using Planet.Model.Map.Block.Material;
using Planet.Model.Particles;
using Planet.Tools;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Data
{
    public class FlowingBlock : FluidBlock
    {
        public FlowingBlock(byte id, BlockMaterial blockMaterial) : base(id, blockMaterial)
        {
        }

        public override Rect GetFace(
            CubeFace face,
            CardinalDirections dir = CardinalDirections.North,
            byte metadata = 0
        )
        {
            return _animatedLiquidRect;
        }

        public Vector3 GetFlowingDirection(Vector3i position, byte metaData = 0)
        {
            // Metadata above 7 makes the flow point straight down.
            if (metaData > 7)
                return Vector3.down;

            var vector2 = Vector2i.Zero;
            for (var index = 0; index < Vector2i.AllDirections.Length; ++index)
            {
                // Each horizontal neighbour with the same id is compared by its low three bits. A
                // higher value adds that direction and a lower value subtracts it. For example,
                // with own level 1, an east neighbour at 3 adds east and a west neighbour at 0
                // subtracts west, so the sum points east twice before normalising.
                var blockData = Map.GetBlockData(position + (Vector3i) Vector2i.AllDirections[index]);
                if (blockData.Id == Id)
                {
                    var num = blockData.Metadata & 7;
                    if (num > (int) metaData)
                        vector2 += Vector2i.AllDirections[index];
                    else if (num < (int) metaData)
                        vector2 -= Vector2i.AllDirections[index];
                }
            }

            // Unity's normalized returns a zero vector for a near-zero input, so a level surface
            // yields no flow.
            return new Vector3(vector2.X, 0.0f, vector2.Z).normalized;
        }

        public Dictionary<Vector2i, float> GetFluidHeightCorrection(Vector3i worldPos)
        {
            // Each of the four top corners starts at 0 and is overwritten by the loop.
            var res = new Dictionary<Vector2i, float>
            {
                {Vector2i.LeftBack, 0},
                {Vector2i.LeftForward, 0},
                {Vector2i.RightForward, 0},
                {Vector2i.RightBack, 0}
            };
            var keys = new List<Vector2i>(res.Keys);
            for (var i = 0; i < keys.Count; i++)
            {
                var key = keys[i];
                // X and z of the corner key are clamped into 0..1, so the sample origin is either
                // this block or the next block along that axis.
                var position = new Vector3i(worldPos.X + (int) key.X.Clamp01(),
                    worldPos.Y,
                    worldPos.Z + (int) key.Z.Clamp01());

                var j = 0;
                var theHeight = 0f;
                // For dir 0 to 3, subtracting (dir & 1) and ((dir >> 1) & 1) visits the four cells
                // that share this corner.
                for (var dir = 0; dir < Vector2i.Directions.Length; dir++)
                {
                    var x = position.X - (dir & 1);
                    var z = position.Z - ((dir >> 1) & 1);
                    var up = Map.GetBlockData(new Vector3i(x, position.Y + 1, z));
                    // Fluid above any of the sharing cells forces the corner value to 0 / 1 = 0
                    // and ends the sampling for that corner.
                    if (up.IsFluid)
                    {
                        j = 1;
                        theHeight = 0;
                        break;
                    }

                    var corner = Map.GetBlockData(new Vector3i(x, position.Y, z));
                    if (corner.IsFluid)
                    {
                        var cornerMetadata = corner.Metadata;
                        // A level of 0, or 8 and above, is weighted eleven times: ten extra shares
                        // here plus the usual one below. For example, one level-0 cell (1/9) and
                        // one air cell give (11/9 + 1) / 12 ≈ 0.185.
                        if (cornerMetadata >= 8 || cornerMetadata == 0)
                        {
                            theHeight += GetFluidHeightPercent(cornerMetadata) * 10;
                            j += 10;
                        }

                        theHeight += GetFluidHeightPercent(cornerMetadata);
                        j++;
                    }
                    else if (!corner.IsOpaque)
                    {
                        theHeight += 1;
                        j++;
                    }
                }

                res[key] = theHeight / j;
            }

            res = SetBuildOffset(res);
            return res;
        }

        public override ParticleProperty GetParticleProperty(Vector3i pos)
        {
            if (IsWater) return null;
            // No particle for water, or when the block directly above is opaque.
            if (Map.GetBlockData(pos.X, pos.Y + 1, pos.Z).IsOpaque) return null;
            var rand = new System.Random();
            // Next(-5, 6) returns -5 to 5, so x and z are jittered by -0.5 to 0.5 in steps of 0.1
            // around the block position.
            return new ParticleProperty(new Vector3(
                    pos.X + rand.Next(-5, 6) * 0.1f,
                    pos.Y + 0.5f,
                    pos.Z + rand.Next(-5, 6) * 0.1f),
                0, ParticleType.Lava
            );
        }

        public override Rect GetPreviewFace(CubeFace face, byte metaData = 0)
        {
            return _sourceTexture;
        }

        public override byte GetVisibleFaces(BlockData blockData, Vector3i worldPos, out int vertexCount,
            byte initResult = 0)
        {
            var faces = base.GetVisibleFaces(blockData, worldPos, out vertexCount, initResult);
            // If the base test already marked the top face (bit 16), it is returned unchanged.
            if ((faces & 16) != 0) return faces;

            var corners = GetFluidHeightCorrection(worldPos);
            var keys = Vector2i.DiagonalDirections;
            for (var i = 0; i < keys.Length; i++)
            {
                var key = keys[i];
                // The top face is added, with 4 vertices, as soon as one diagonal corner is not
                // approximately 0. A diagonal missing from the map also counts as raised.
                if (corners.ContainsKey(key) && corners[key].Approximately(0, 1e-06f)) continue;
                faces |= 16;
                vertexCount += 4;
                return faces;
            }

            return faces;
        }

        public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory)
        {
            BlockBuilder = blockBuilderFactory.CreateFlowingBuilder();
            Vertices = BlockBuilder.Vertices;
        }

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            _sourceTexture = atlasResources.GetBlockTextureRect(TextureName);
        }

        /// <summary>
        /// Levels 0 to 7 map to (level + 1) / 9; for example, level 3 gives 4/9 ≈ 0.444. Level 8
        /// and above give 0.
        /// </summary>
        private float GetFluidHeightPercent(int metaData = 0)
        {
            if (metaData >= 8) return 0;

            return (metaData + 1) / 9.0f;
        }

        /// <summary>
        /// If exactly one diagonal corner is non-zero, ZFightingOffset is added to the other three.
        /// With none, or with two or more, the map is returned unchanged. Every diagonal direction
        /// must be a key in the map.
        /// </summary>
        private Dictionary<Vector2i, float> SetBuildOffset(Dictionary<Vector2i, float> dictionary)
        {
            var index = -1;
            for (var i = 0; i < Vector2i.DiagonalDirections.Length; i++)
                if (!dictionary[Vector2i.DiagonalDirections[i]].Approximately(0, 1e-06f))
                {
                    if (index == -1)
                        index = i;
                    else
                        return dictionary;
                }

            if (index != -1)
                for (var i = 0; i < Vector2i.DiagonalDirections.Length; i++)
                {
                    if (i == index) continue;
                    dictionary[Vector2i.DiagonalDirections[i]] +=
                        global::Planet.Model.Map.Block.Builder.BlockBuilder.ZFightingOffset;
                }

            return dictionary;
        }

        private readonly Rect _animatedLiquidRect = new Rect(Vector2.zero, Vector2.one);
        private Rect _sourceTexture;
    }
}
