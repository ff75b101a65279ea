/*
 * Implements wooden slabs whose metadata indexes parallel tables of textures and localization
 * keys. The low three bits choose the wood for textures, while bit 8 marks the upper variants,
 * which exist only as names. RegisterTexture fills the top and side rects and UpdateLocalization
 * fills the display names, so both must run before faces or names are read.
 */
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Material;
using Planet.Tools;
using UnityEngine;

namespace Planet.Model.Map.Block.Data
{
    public class WoodSlabBlock : SlabBlock
    {
        /// <summary>
        /// This table must be as long as BlockStepTypes, because RegisterTexture indexes both with
        /// the same counter. Only the first four entries are real textures.
        /// </summary>
        private static readonly string[] BlockStepTextures =
        {
            "wood",
            "wood_spruce",
            "wood_birch",
            "wood_jungle",
            "missing_block",
            "missing_block",
            "missing_block",
            "missing_block",
            "missing_block",
            "missing_block",
            "missing_block",
            "missing_block",
            "missing_block",
            "missing_block",
        };

        /// <summary>
        /// The index equals the metadata value, as in WoodSlabMetadata. Entries 6 and 7 are "not
        /// used" placeholders, and the length of 14 sets SubBlocksCount and the sizes of the arrays
        /// below.
        /// </summary>
        public static string[] BlockStepTypes =
        {
            LangResources.Blocks.OakWoodSlab,
            LangResources.Blocks.SpruceWoodSlab,
            LangResources.Blocks.BirchWoodSlab,
            LangResources.Blocks.JungleWoodSlab,
            LangResources.Blocks.AcaciaWoodSlab,
            LangResources.Blocks.DarkOakWoodSlab,
            "not used",
            "not used",
            LangResources.Blocks.UpperOakWoodSlab,
            LangResources.Blocks.UpperSpruceWoodSlab,
            LangResources.Blocks.UpperBirchWoodSlab,
            LangResources.Blocks.UpperJungleWoodSlab,
            LangResources.Blocks.UpperAcaciaWoodSlab,
            LangResources.Blocks.UpperDarkOakWoodSlab
        };

        protected override string[] BlockStepNames { get => _blockStepNames; }

        public override int SubBlocksCount => BlockStepTypes.Length;

        private readonly string[] _blockStepNames = new string[BlockStepTypes.Length];
        private readonly Rect[] _textures = new Rect[BlockStepTypes.Length];
        protected readonly Rect[] SideTextures = new Rect[BlockStepTypes.Length];

        public enum WoodSlabMetadata
        {
            OakWoodSlab = 0,
            SpruceWoodSlab = 1,
            BirchWoodSlab = 2,
            JungleWoodSlab = 3,
            AcaciaWoodSlab = 4,
            DarkOakWoodSlab = 5,
            UpperOakWoodSlab = 8,
            UpperSpruceWoodSlab = 9,
            UpperBirchWoodSlab = 10,
            UpperJungleWoodSlab = 11,
            UpperAcaciaWoodSlab = 12,
            UpperDarkOakWoodSlab = 13,
        }

        public WoodSlabBlock(byte id) 
                        : base(id, BlockMaterial.Wood)
        {
        }

        /// <summary>
        /// Masking with 7 drops the upper bit, and the clamp sends wood indices 4 to 7 to 3. For
        /// example, metadata 12 gives 12 &amp; 7 = 4, which is clamped to the jungle texture.
        /// </summary>
        public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North, byte metadata = 0)
        {
            var index = Mathf.Clamp(metadata & 7, 0, 3);

            if (face == CubeFace.Top || face == CubeFace.Bottom)
            {
                return _textures[index];
            }

            return SideTextures[index];
        }

        public override bool IsValidMetadata(short metadata)
        {
            // Only 0 to 3 pass, even though the enum also defines 4, 5 and 8 to 13.
            return metadata <= 3;
        }

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            for (var i = 0; i < BlockStepTypes.Length; i++)
            {
                _textures[i] = atlasResources.GetBlockTextureRect(BlockStepTextures[i]);
                // Side faces use the lower half of the top texture.
                SideTextures[i] = EnhancedMath.Scale(_textures[i], 1f, 0.5f);
            }
        }

        public override void UpdateLocalization()
        {
            for (int i = 0; i < SubBlocksCount; i++)
            {
                // Placeholder entries are skipped, so their names stay null.
                if (!string.Equals(BlockStepTypes[i], "not used", System.StringComparison.InvariantCultureIgnoreCase))
                {
                    BlockStepNames[i] = LangResources.Get(BlockStepTypes[i], "Blocks");
                }
            }
        }
    }
}
