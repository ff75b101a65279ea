/*
 * Describes a red sandstone slab whose metadata uses value 8 to mark the upper slab, so indices 1
 * to 7 of the name table are placeholders. Textures sit in three dictionaries keyed by the two
 * enum values, which RegisterTexture fills. GetFace reduces any metadata to one of those keys
 * before the lookup. UpdateLocalization fills only the entries that are not placeholders, so
 * BlockStepNames holds real names at 0 and 8 and null elsewhere.
 */
using System;
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Material;
using Planet.Tools;

using UnityEngine;

namespace Planet.Model.Map.Block.Data
{
    public class RedSandstoneSlabBlock : SlabBlock
    {
        /// <summary>
        /// Nine entries so that index 8, the UpperRedSandstoneSlab value, holds the upper name;
        /// SubBlocksCount is therefore 9.
        /// </summary>
        private static readonly string[] BlockStepTypes =
        {
            LangResources.Blocks.RedSandstoneSlab, "not used", "not used", "not used", "not used", "not used", "not used",
            "not used", LangResources.Blocks.UpperRedSandstoneSlab
        };

        private readonly string[] _blockStepNames = new string[BlockStepTypes.Length];

        private readonly System.Collections.Generic.Dictionary<byte, Rect> _bottomTexture =
            new System.Collections.Generic.Dictionary<byte, Rect>();

        private readonly System.Collections.Generic.Dictionary<byte, Rect> _topTexture =
            new System.Collections.Generic.Dictionary<byte, Rect>();

        protected readonly System.Collections.Generic.Dictionary<byte, Rect> SideTexture =
            new System.Collections.Generic.Dictionary<byte, Rect>();

        public enum RedSandStoneSlabMetadata
        {
            RedSandstoneSlab = 0b000000,
            UpperRedSandstoneSlab = 0b001000
        }

        public RedSandstoneSlabBlock(byte id) : base(id, BlockMaterial.Stone)
        {
        }

        protected override string[] BlockStepNames => _blockStepNames;

        public override int SubBlocksCount => BlockStepTypes.Length;

        public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North,
            byte metadata = 0)
        {
            // Only the low four bits are kept. 0 and 8 pass through, and anything else, for
            // example 5 or 12, is treated as the upper slab.
            var meta = (byte) (metadata & 0b1111);

            switch (meta)
            {
                case (byte) RedSandStoneSlabMetadata.RedSandstoneSlab:
                case (byte) RedSandStoneSlabMetadata.UpperRedSandstoneSlab:
                    break;
                default:
                    meta = (byte) RedSandStoneSlabMetadata.UpperRedSandstoneSlab;
                    break;
            }

            switch (face)
            {
                case CubeFace.Bottom:
                    // These indexers throw KeyNotFoundException if RegisterTexture has not filled
                    // the dictionaries yet.
                    return _bottomTexture[meta];
                case CubeFace.Top:
                    return _topTexture[meta];
                default:
                    return SideTexture[meta];
            }
        }

        public override bool IsValidMetadata(short metadata)
        {
            // Only metadata 0 is accepted; 8 and every other value return false.
            return metadata == (short) RedSandStoneSlabMetadata.RedSandstoneSlab;
        }

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            _topTexture[(byte) RedSandStoneSlabMetadata.RedSandstoneSlab] =
                atlasResources.GetBlockTextureRect("red_sandstone_top");
            _bottomTexture[(byte) RedSandStoneSlabMetadata.RedSandstoneSlab] =
                atlasResources.GetBlockTextureRect("red_sandstone_side");
            // The side rect is the side atlas rect scaled by 0.5 on its second axis.
            SideTexture[(byte) RedSandStoneSlabMetadata.RedSandstoneSlab] =
                EnhancedMath.Scale(_bottomTexture[(byte) RedSandStoneSlabMetadata.RedSandstoneSlab], 1, 0.5f);

            // All three upper-slab entries use the missing_block atlas texture.
            _topTexture[(byte) RedSandStoneSlabMetadata.UpperRedSandstoneSlab] =
                atlasResources.GetBlockTextureRect("missing_block");
            _bottomTexture[(byte) RedSandStoneSlabMetadata.UpperRedSandstoneSlab] =
                atlasResources.GetBlockTextureRect("missing_block");
            SideTexture[(byte) RedSandStoneSlabMetadata.UpperRedSandstoneSlab] =
                EnhancedMath.Scale(_bottomTexture[(byte) RedSandStoneSlabMetadata.UpperRedSandstoneSlab], 1, 0.5f);
        }

        public override void UpdateLocalization()
        {
            for (int i = 0; i < SubBlocksCount; i++)
            {
                // Placeholders are skipped with a case-insensitive comparison, leaving their slots
                // null.
                if (!string.Equals(BlockStepTypes[i], "not used", StringComparison.InvariantCultureIgnoreCase))
                {
                    BlockStepNames[i] = LangResources.Get(BlockStepTypes[i], "Blocks");
                }
            }
        }
    }
}
