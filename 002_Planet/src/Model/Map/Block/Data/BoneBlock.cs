/*
 * Defines a block that shows one texture on its top and bottom faces and another on its four
 * sides. RegisterTexture fills both rectangles from the constant atlas names and has to run before
 * GetFace is called.
 */
namespace Planet.Model.Map.Block.Data
{
    using Atlas;
    using Builder;
    using Enums;
    using Material;
    using UnityEngine;

    /// <summary>
    /// Bone block.
    /// </summary>
    public class BoneBlock : Block
    {
        #region Static Fields & Constants

        private const string BoneSide = "bone_side";
        private const string BoneTop = "bone_top";

        #endregion

        #region Instance Fields & Properties

        private Rect _sideTextures;
        private Rect _topTexture;

        #endregion

        #region Constructors

        public BoneBlock(byte id, BlockMaterial material) : base(id, material)
        {
        }

        #endregion

        #region Instance Methods

        public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North, byte metadata = 0)
        {
            // Direction and metadata are ignored, so the block looks the same in every orientation
            // and state.
            if (face == CubeFace.Top || face == CubeFace.Bottom)
            {
                return _topTexture;
            }
            return _sideTextures;
        }

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            _topTexture = atlasResources.GetBlockTextureRect(BoneTop);
            // The names come from the constants above, so renaming an atlas entry means changing
            // only those constants.
            _sideTextures = atlasResources.GetBlockTextureRect(BoneSide);
        }

        #endregion
    }
}
