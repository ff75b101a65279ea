/*
 * A sand block with two subtypes chosen by metadata. Indices 0 and 1 select both the localized
 * name and the atlas texture from parallel arrays. Metadata rejected by IsValidMetadata falls back
 * to subtype 0. RegisterTexture and UpdateLocalization fill the lookups that GetFace and GetName
 * read.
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
    /// Model of Digging block.
    /// </summary>
    public class SandBlock : Block
    {
        /// <summary>
        /// Localization keys in subtype order. Their count sets SubBlocksCount and the sizes of the
        /// name and texture arrays.
        /// </summary>
        [NotNull]
        private static readonly string[] SandTypes =
        {
            LangResources.Blocks.Sand,
            LangResources.Blocks.RedSand
        };
        /// <summary>
        /// This array is static, so a single UpdateLocalization call fills names shared by every
        /// SandBlock instance.
        /// </summary>
        [NotNull]
        private static readonly string[] SandNames = new string[SandTypes.Length];

        /// <summary>
        /// These atlas names run parallel to SandTypes. RegisterTexture writes _textures using this
        /// array's length, so the two must stay the same length.
        /// </summary>
        [NotNull]
        private static readonly string[] TextureNames = 
        {
            "sand",
            "red_sand",
        };
        
        [NotNull] private readonly Rect[] _textures = new Rect[SandTypes.Length];

        public SandBlock(byte id) : base(id, BlockMaterial.Sand)
        {
        }

        public override int SubBlocksCount
        {
            get { return SandTypes.Length; }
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
            if (!IsValidMetadata(metadata))
            {
                return _textures[0];
            }

            // Face and direction are ignored, so every face of a subtype uses one texture.
            return _textures[metadata];
        }

        public override string GetName(byte metadata = 0)
        {
            if (!IsValidMetadata(metadata))
            {
                return SandNames[0];
            }

            return SandNames[metadata];
        }

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            for (var i = 0; i < TextureNames.Length; i++)
            {
                _textures[i] = atlasResources.GetBlockTextureRect(TextureNames[i]);
            }
        }

        public override void UpdateLocalization()
        {
            for (var i = 0; i < SandTypes.Length; i++)
            {
                SandNames[i] = LangResources.Get(SandTypes[i], "Blocks");
            }
        }
    }
}
