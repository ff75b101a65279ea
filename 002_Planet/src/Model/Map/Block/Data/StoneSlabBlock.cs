/*
 * Describes the stone-family slabs, where metadata picks one of sixteen named variants and values
 * 8 to 15 are the Upper forms of 0 to 7. RegisterTexture resolves a top and a side rect per
 * variant and UpdateLocalization fills the names, both indexed by the same metadata. GetFace then
 * keeps the low three bits of metadata and clamps them to 6. As a result, upper slabs reuse the
 * textures of their lower counterpart, and only the first seven texture pairs are ever returned.
 */
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Material;
using Planet.Tools;
using UnityEngine;

namespace Planet.Model.Map.Block.Data
{
    public class StoneSlabBlock : SlabBlock
    {
        public enum StoneSlabMetadata
        {
            StoneSlab = 0,
            SandstoneSlab,
            StoneWoodenSlab,
            CobblestoneSlab,
            BricksSlab,
            StoneBrickSlab,
            NetherBrickSlab,
            QuartzSlab,
            UpperStoneSlab,
            UpperSandstoneSlab,
            UpperStoneWoodenSlab,
            UpperCobblestoneSlab,
            UpperBricksSlab,
            UpperStoneBrickSlab,
            UpperNetherBrickSlab,
            UpperQuartzSlab
        }

        protected override string[] BlockStepNames => _blockStepNames;
        public override int SubBlocksCount => BlockStepTypes.Length;

        /// <summary>
        /// This array is indexed by metadata in step with BlockStepTextures and BlockStepTypes; all
        /// three hold sixteen entries, so the loops over SubBlocksCount stay in range.
        /// </summary>
        private static readonly string[] BlockStepSideTextures = {
            "stoneslab_side", "sandstone_side", "wood", "cobble", "brick",
            "stone_brick", "nether_brick", "missing_block",
            "missing_block", "missing_block", "missing_block", "missing_block", "missing_block",
            "missing_block", "missing_block", "missing_block"
        };

        private static readonly string[] BlockStepTextures = {
            "stoneslab_top", "sandstone_top", "wood", "cobble", "brick", "stone_brick",
            "nether_brick", "missing_block",
            "missing_block", "missing_block", "missing_block", "missing_block", "missing_block",
            "missing_block", "missing_block", "missing_block"
        };

        private static readonly string[] BlockStepTypes =
        {
            LangResources.Blocks.StoneSlab,
            LangResources.Blocks.SandstoneSlab,
            LangResources.Blocks.StoneWoodenSlab,
            LangResources.Blocks.CobblestoneSlab,
            LangResources.Blocks.BricksSlab,
            LangResources.Blocks.StoneBrickSlab,
            LangResources.Blocks.NetherBrickSlab,
            LangResources.Blocks.QuartzSlab,
            LangResources.Blocks.UpperStoneSlab,
            LangResources.Blocks.UpperSandstoneSlab,
            LangResources.Blocks.UpperStoneWoodenSlab,
            LangResources.Blocks.UpperCobblestoneSlab,
            LangResources.Blocks.UpperBricksSlab,
            LangResources.Blocks.UpperStoneBrickSlab,
            LangResources.Blocks.UpperNetherBrickSlab,
            LangResources.Blocks.UpperQuartzSlab
        };

        private readonly string[] _blockStepNames = new string[BlockStepTypes.Length];

        /// <summary>
        /// Holds the side rects from the atlas after Scale(1f, 0.5f) is applied; the field is
        /// protected so subclasses can read them.
        /// </summary>
        protected readonly Rect[] SideTextures = new Rect[BlockStepSideTextures.Length];

        private readonly Rect[] _textures = new Rect[BlockStepTextures.Length];

        public StoneSlabBlock(byte id) : base(id, BlockMaterial.Stone)
        {
        }

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            for (int i = 0; i < SubBlocksCount; i++)
            {
                _textures[i] = atlasResources.GetBlockTextureRect(BlockStepTextures[i]);
                SideTextures[i] =
                    atlasResources.GetBlockTextureRect(BlockStepSideTextures[i]).Scale(1f, 0.5f);
            }
        }

        public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North,
            byte metadata = 0)
        {
            // Example: metadata 9 gives 9 & 7 = 1, which selects the sandstone textures; metadata
            // 7 stays 7 and is clamped to 6, which selects the nether brick textures.
            int textureNum = MathU.Clamp(metadata & 7, 0, (int) StoneSlabMetadata.NetherBrickSlab);

            switch (face)
            {
                case CubeFace.Top:
                    return _textures[textureNum];
                case CubeFace.Bottom:
                    // Only a raw metadata of exactly 1 takes the side rect for the bottom face;
                    // every other value, upper slabs included, uses the top rect.
                    return metadata == 1 ? SideTextures[textureNum].Scale(1f, 1f) : _textures[textureNum];
                default:
                    // The front, back, left and right faces all share the side rect.
                    return SideTextures[textureNum];
            }
        }

        public override void UpdateLocalization()
        {
            // Writes through the BlockStepNames property, which returns this instance's
            // _blockStepNames array.
            for (int i = 0; i < SubBlocksCount; ++i)
                BlockStepNames[i] = LangResources.Get(BlockStepTypes[i], "Blocks");
        }

        /// <summary>
        /// Accepts values at or below 6, so quartz and every upper variant count as invalid in this
        /// check.
        /// </summary>
        public override bool IsValidMetadata(short metadata) => metadata <= (byte)StoneSlabMetadata.NetherBrickSlab;
    }
}
