/*
 * A sandstone block with three subtypes that serves either the plain or the red variant, depending
 * on the id passed to the constructor. The variant flag prefixes texture names with red_ and
 * localization keys with RED_. Metadata picks the side texture and name, while the top, and the
 * bottom of non-zero subtypes, use one shared top texture.
 */
namespace Planet.Model.Map.Block.Data
{
    using Atlas;
    using Enums;
    using JetBrains.Annotations;
    using Material;
    using UnityEngine;

    /// <inheritdoc />
    /// <summary>
    /// Model of digging block.
    /// </summary>
    public class SandStoneBlock : Block
    {
        /// <summary>
        /// Localization keys in subtype order. Their count sizes the per-instance name and texture
        /// arrays.
        /// </summary>
        [NotNull]
        private static readonly string[] SandstoneTypes =
        {
            LangResources.Blocks.SandStone,
            LangResources.Blocks.ChiseledSandstone,
            LangResources.Blocks.SmoothSandStone
        };

        /// <summary>
        /// Side texture names, parallel to SandstoneTypes and indexed the same way.
        /// </summary>
        [NotNull]
        private static readonly string[] TextureNames = 
        {
            "sandstone_side",
            "sandstone_chieseled",
            "sandstone_smooth",
        };

        // Is a red sand stone
        private readonly bool _isRedSandStone;
        /// <summary>
        /// These are per-instance, unlike SandBlock's static names, because red and plain instances
        /// hold different names.
        /// </summary>
        [NotNull] private readonly string[] _sandstoneNames = new string[SandstoneTypes.Length];
        [NotNull] private readonly Rect[] _sideTextures = new Rect[SandstoneTypes.Length];
        private Rect _topTexture;

        public SandStoneBlock(byte id) : base(id, BlockMaterial.Stone)
        {
            // Determine ID to populate correct name.
            _isRedSandStone = id == 179;
        }

        public override int SubBlocksCount
        {
            get { return SandstoneTypes.Length; }
        }

        /// <summary>
        /// Gets visual texture.
        /// </summary>
        /// <param name="face">
        /// Block face.
        /// </param>
        /// <param name="dir">
        /// Block direction.
        /// </param> 
        /// <param name="metadata">
        /// Additional block value.
        /// </param>
        /// <returns>
        /// Texture position.
        /// </returns>
        public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North,
            byte metadata = 0)
        {
            // For side faces, metadata wraps into 0 to 2 (for example, 4 becomes 1), while GetName
            // falls back to 0 instead.
            var subType = metadata%_sideTextures.Length;
            switch (face)
            {
                case CubeFace.Top:
                    return _topTexture;
                case CubeFace.Bottom:
                    // The bottom shows the top texture for every subtype except 0, which uses its
                    // side texture.
                    return metadata == 0 ? _sideTextures[0] : _topTexture;
                default:
                    return _sideTextures[subType];
            }
        }

        public override string GetName(byte metadata = 0)
        {
            if (!IsValidMetadata(metadata))
            {
                return _sandstoneNames[0];
            }

            return _sandstoneNames[metadata];
        }

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            for (var i = 0; i < TextureNames.Length; i++)
            {
                // With the red flag set, for example, sandstone_side is looked up as
                // red_sandstone_side.
                _sideTextures[i] = atlasResources.GetBlockTextureRect(_isRedSandStone ? "red_" + TextureNames[i] : TextureNames[i]);
            }
            
            _topTexture = atlasResources.GetBlockTextureRect(_isRedSandStone ? "red_sandstone_top" : "sandstone_top");
        }

        public override void UpdateLocalization()
        {
            for (var i = 0; i < SandstoneTypes.Length; i++)
            {
                // Red names use the plain key with RED_ prepended.
                _sandstoneNames[i] = LangResources.Get(_isRedSandStone ? "RED_" + SandstoneTypes[i] : SandstoneTypes[i], "Blocks");
            }
        }
    }
}
