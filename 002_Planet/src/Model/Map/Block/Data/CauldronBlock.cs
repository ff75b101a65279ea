/*
 * Defines a cauldron: an open box with a floor and four walls 1/8 thick. Its metadata is taken
 * from the current sub-block at placement, and a value of 0 is treated as empty. When called with
 * direction None, GetFace returns the inside bottom and fluid surface textures. GetVisibleFaces
 * adds extra vertices for non-zero metadata. GetParticleProperty emits particles from a non-empty
 * cauldron whose top is not covered by an opaque block.
 */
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
    public class CauldronBlock : Block
    {
        public const int FullFillCauldronMetadata = 3;
        private const float ThicknessFace = 0.125f;
        private Rect _textureBottom;
        private Rect _textureFluid;
        private Rect _textureInternalBottom;
        private Rect _textureItem;
        private Rect _textureSide;
        private Rect _textureTop;

        public CauldronBlock(byte id, BlockMaterial material) : base(id, material)
        {
            IsTransparent = true;
            LightOpacity = 0;
            IsCube = false;
        }

        public override Bounds[] GetCollisionBoundingBoxes(Vector3i position, byte metadata)
        {
            // Five boxes make the hollow shape. The first is a floor slab 0.25 high over the whole
            // cell. The others are full-height walls ThicknessFace thick along z = 0, z = 1, x = 1
            // and x = 0, which leave the interior open.
            var entryFaceSouth = new Bounds();
            entryFaceSouth.SetMinMax(0.0f * Vector3.one + position,
                    new Vector3(1.0f, 0.25f, 1.0f) + position);

            var between = new Bounds();
            between.SetMinMax(0.0f * Vector3.one + position,
                new Vector3(1.0f, 1.0f, ThicknessFace) + position);

            var entryFaceNorth = new Bounds();
            entryFaceNorth.SetMinMax(new Vector3(0.0f, 0.0f, 1.0f - ThicknessFace) + position,
                Vector3.one + position);

            var entryFaceEast = new Bounds();
            entryFaceEast.SetMinMax(new Vector3(1.0f - ThicknessFace, 0.0f, 0.0f) + position,
                Vector3.one + position);

            var entryFaceWest = new Bounds();
            entryFaceWest.SetMinMax(0.0f * Vector3.one + position,
                new Vector3(ThicknessFace, 1.0f, 1.0f) + position);

            return new[] { entryFaceSouth, between, entryFaceNorth, entryFaceEast, entryFaceWest };
        }

        public override Vector2 GetCrashParticleFace(byte metaData = 0)
        {
            // Picks a random point offset from the side texture origin, with each axis clamped
            // between zero and its maximum.
            float offsetX = MathU.Clamp((float)Rnd.NextDouble() / 10f - ParticleFaceAdjustFactor, 0f, MaxParticleFaceOffsetX);
            float offsetY = MathU.Clamp((float)Rnd.NextDouble() / 10f - ParticleFaceAdjustFactor, 0f, MaxParticleFaceOffsetY);
            return new Vector2(_textureSide.x + offsetX, _textureSide.y + offsetY);
        }

        public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North, byte metadata = 0)
        {
            switch (face)
            {
                case CubeFace.Bottom:
                    // Direction None selects the interior: the inner bottom texture for Bottom and
                    // the fluid texture for Top. Any other direction gets the outer textures.
                    if (dir != CardinalDirections.None)
                    {
                        return _textureBottom;
                    }
                    return _textureInternalBottom;
                case CubeFace.Top:
                    if (dir != CardinalDirections.None)
                    {
                        return _textureTop;
                    }
                    return _textureFluid;
                default:
                    return _textureSide;
            }
        }

        public override BlockMetadata GetMetadata(CardinalDirections direction, Vector3i cursorPos, byte currentSubBlock)
        {
            // The clicked direction is ignored; the metadata is the currently selected sub-block.
            return new BlockMetadata
                   {
                       DataLo = currentSubBlock
                   };
        }

        public override ParticleProperty GetParticleProperty(Vector3i pos)
        {
            // No particle is made when the block above is opaque or the cauldron's metadata is 0.
            // Otherwise one is placed at the block's X and Z, 0.375 above its Y.
            if (Map.GetBlockData(pos.X, pos.Y + 1, pos.Z).IsOpaque || Map.GetBlockData(pos.X, pos.Y, pos.Z).Metadata == 0)
            {
                return null;
            }
            return new ParticleProperty(new Vector3(pos.X, pos.Y + 0.375f, pos.Z), 0, ParticleType.Cauldron);
        }

        public override Rect GetPreviewFace(CubeFace face, byte metaData = 0)
        {
            return _textureItem;
        }

        public override byte GetVisibleFaces(BlockData blockData, Vector3i worldPos, out int vertexCount, byte initResult = 0)
        {
            // Vertices are added only when the base pass reported some. Then 20 more are added for
            // metadata 0 and 24 otherwise, so a non-empty cauldron gets four extra.
            byte visibleFace = base.GetVisibleFaces(blockData, worldPos, out vertexCount, initResult);
            if (vertexCount != 0)
            {
                vertexCount += blockData.Metadata == 0 ? 20 : 24;
            }
            return visibleFace;
        }

        public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory)
        {
            BlockBuilder = blockBuilderFactory.CreateCauldronBuilder();
        }

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            _textureBottom = atlasResources.GetBlockTextureRect("cauldron_bottom");
            _textureSide = atlasResources.GetBlockTextureRect("cauldron_side");
            _textureTop = atlasResources.GetBlockTextureRect("cauldron_top");
            // The fluid rect is scaled to 0.875 of the fluid texture and shifted by 2 on each axis
            // before it is used as the surface.
            _textureFluid = EnhancedMath.Translate(EnhancedMath.Scale(atlasResources.GetBlockTextureRect("fluid"), 0.875f, 0.875f), 2f, 2f);
            _textureInternalBottom = atlasResources.GetBlockTextureRect("cauldron_inner");
            _textureItem = atlasResources.GetBlockTextureRect(TextureName);
        }
    }
}
