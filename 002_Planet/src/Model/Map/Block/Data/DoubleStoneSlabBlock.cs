/*
 * Full-height stone slab block with sixteen metadata variants; indices 10 to 14 are placeholders
 * that never get a localized name. It reuses the base slab logic but reports a full cube size,
 * opaque rendering and light opacity 15, and stretches its side textures vertically. It keeps its
 * own names array, which UpdateLocalization fills and the base class reaches through
 * BlockStepNames.
 */
namespace Planet.Model.Map.Block.Data
{
    using Atlas;
    using Enums;
    using Tools;
    using UnityEngine;

    /// <summary>
    /// Блок двойной плиты из камня.
    /// </summary>
    public class DoubleStoneSlabBlock : StoneSlabBlock
    {
        /// <summary>
        /// Несоответствующие значения названий.
        /// </summary>
        private static readonly string[] BlockStepTypes =
        {
            LangResources.Blocks.DoubleStoneSlab,
            LangResources.Blocks.DoubleSandstoneSlab,
            LangResources.Blocks.DoubleStoneWoodenSlab,
            LangResources.Blocks.DoubleCobblestoneSlab,
            LangResources.Blocks.DoubleBricksSlab,
            LangResources.Blocks.DoubleStoneBrickSlab,
            LangResources.Blocks.DoubleNetherBrickSlab,
            LangResources.Blocks.DoubleQuartzSlab,
            LangResources.Blocks.SmoothDoubleStoneSlab,
            LangResources.Blocks.SmoothDoubleSandstoneSlab,
            "not used",
            "not used",
            "not used",
            "not used",
            "not used",
            LangResources.Blocks.TileDoubleQuartzSlab
        };

        /// <summary>
        /// Полученные значения названий.
        /// </summary>
        private readonly string[] _blockStepNames = new string[BlockStepTypes.Length];

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="DoubleStoneSlabBlock"/>.
        /// </summary>
        /// <param name="id">Id блока.</param>
        public DoubleStoneSlabBlock(byte id) : base(id)
        {
            // Unlike a half slab, the block is opaque, its icon keeps full height and its light
            // opacity is set to 15.
            IsTransparent = false;

            IconLocalYScale = 1f;

            LightOpacity = 15;
        }

        /// <inheritdoc />
        protected override string[] BlockStepNames
        {
            get
            {
                // The base slab reads names through this property, so it sees the array filled by
                // this class's UpdateLocalization.
                return _blockStepNames;
            }
        }

        /// <inheritdoc />
        public override int SubBlocksCount
        {
            get
            {
                return BlockStepTypes.Length;
            }
        }

        /// <inheritdoc />
        public override Vector3 GetSize(byte metaData)
        {
            // Every variant fills the whole cell, whatever the metadata.
            return Vector3.one;
        }

        /// <inheritdoc />
        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            base.RegisterTexture(atlasResources);
            // This must run after the base call, which fills SideTextures; each side rect is then
            // scaled by 1 in x and 2 in y.
            for (int i = 0; i < SideTextures.Length; i++)
            {
                SideTextures[i] = SideTextures[i].Scale(1f, 2f);
            }
        }

        /// <inheritdoc />
        public override void UpdateLocalization()
        {
            for (int i = 0; i < this.SubBlocksCount; i++)
            {
                // Entries 10 to 14 hold "not used" and are skipped, so their names stay null.
                if (!string.Equals(BlockStepTypes[i], "not used", System.StringComparison.InvariantCultureIgnoreCase))
                    this.BlockStepNames[i] = LangResources.Get(BlockStepTypes[i], "Blocks");
            }
        }
    }
}
