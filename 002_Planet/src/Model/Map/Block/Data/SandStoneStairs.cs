/*
 * Sandstone stairs that replace the base stairs texture on the full flat face with a separate top
 * texture. They also supply half-size and quarter-size variants of that texture for the partial
 * top. Bit 0b100 of the metadata marks the stairs as upside down, which decides whether the flat
 * face is Top or Bottom.
 */
namespace Planet.Model.Map.Block.Data
{
    using Atlas;
    using Enums;
    using Material;
    using Tools;
    using UnityEngine;

    /// <inheritdoc />
    /// <summary>
    /// Model of SandStoneStairs.
    /// </summary>
    public class SandStoneStairs : StairsBlock
    {
        // Never-changing texture
        private Rect _topTexture;

        /// <summary>
        /// This field holds the top texture halved in x; the two fields below hold it quartered and
        /// halved in y. All three come from the same top texture and are chosen by GetTopFace.
        /// </summary>
        private Rect _topTextureScaleX;

        private Rect _topTextureScaleXY;
        private Rect _topTextureScaleY;

        public SandStoneStairs(byte id, BlockMaterial blockMaterial) : base(id, blockMaterial)
        {
        }

        public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North,
            byte metadata = 0)
        {
            var upsideDown = (metadata & 0b100) == 0b100;
            // Upright stairs have the flat face on Top, and upside-down stairs have it on Bottom.
            if ((upsideDown && face == CubeFace.Bottom) || (!upsideDown && face == CubeFace.Top))
            {
                return _topTexture;
            }
            return base.GetFace(face, dir, metadata);
        }

        public override Rect GetTopFace(CubeFace face, BlockData blockData, bool isScaleXY = false)
        {
            var upsideDown = (blockData.Metadata & 0b100) == 0b100;
            if ((upsideDown && face == CubeFace.Bottom) || (!upsideDown && face == CubeFace.Top))
            {
                if (isScaleXY)
                {
                    return _topTextureScaleXY;
                }
                // The low two bits of Data choose the variant: 0 or 1 use the x-halved texture,
                // and 2 or 3 the y-halved one.
                var metadata = blockData.Data & 0x03;
                if (metadata == 0 || metadata == 1)
                {
                    return _topTextureScaleX;
                }
                return _topTextureScaleY;
            }
            return base.GetTopFace(face, blockData, isScaleXY);
        }

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            // Base registration runs first so base.GetFace has its textures. The top name replaces
            // side with top, so a name like sandstone_side becomes sandstone_top.
            base.RegisterTexture(atlasResources);
            var textureName = TextureName.Replace("side", "top");
            _topTexture = atlasResources.GetBlockTextureRect(textureName);
            _topTextureScaleY = atlasResources.GetBlockTextureRect(textureName).Scale(1f, 0.5f);
            _topTextureScaleX = atlasResources.GetBlockTextureRect(textureName).Scale(0.5f, 1);
            _topTextureScaleXY = atlasResources.GetBlockTextureRect(textureName).Scale(0.5f, 0.5f);
        }
    }
}
