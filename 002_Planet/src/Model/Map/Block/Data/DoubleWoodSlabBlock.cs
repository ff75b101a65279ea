/*
 * Full-height wooden slab with six wood variants, all of which carry localized names. Like the
 * stone double slab, it reuses the base slab logic while reporting a full cube, an opaque block
 * and side textures scaled vertically. It keeps its own names array, which the base class reaches
 * through BlockStepNames.
 */
namespace Planet.Model.Map.Block.Data
{
    using Atlas;
    using Enums;
    using Tools;
    using UnityEngine;

    /// <summary>
    /// Класс блока двойной деревянной плиты.
    /// </summary>
    public class DoubleWoodSlabBlock : WoodSlabBlock
    {
        /// <summary>
        /// Типы блоков плит.
        /// </summary>
        public static string[] BlockStepTypes =
        {
            LangResources.Blocks.DoubleOakWoodSlab,
            LangResources.Blocks.DoubleSpruceWoodSlab,
            LangResources.Blocks.DoubleBirchWoodSlab,
            LangResources.Blocks.DoubleJungleWoodSlab,
            LangResources.Blocks.DoubleAcaciaWoodSlab,
            LangResources.Blocks.DoubleDarkOakWoodSlab
        };

        /// <summary>
        /// Полученные значения названий.
        /// </summary>
        private readonly string[] _blockStepNames = new string[BlockStepTypes.Length];

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="DoubleWoodSlabBlock"/>.
        /// </summary>
        /// <param name="id">Id блока.</param>
        public DoubleWoodSlabBlock(byte id) : base(id)
        {
            // The block is opaque, its icon keeps full height and its light opacity is 15.
            IsTransparent = false;

            IconLocalYScale = 1f;

            LightOpacity = 15;
        }

        /// <inheritdoc />
        protected override string[] BlockStepNames
        {
            get
            {
                return _blockStepNames;
            }
        }

        /// <inheritdoc />
        public override int SubBlocksCount
        {
            get
            {
                // The names array is sized from BlockStepTypes once, at construction, so the two
                // lengths must stay equal for UpdateLocalization.
                return BlockStepTypes.Length;
            }
        }

        /// <inheritdoc />
        public override Vector3 GetSize(byte metaData)
        {
            return Vector3.one;
        }

        /// <inheritdoc />
        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            base.RegisterTexture(atlasResources);
            // Scales each side rect by 2 in y after the base call has filled them.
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
                // There are no placeholder entries here, so every variant gets a name.
                this.BlockStepNames[i] = LangResources.Get(BlockStepTypes[i], "Blocks");
            }
        }
    }
}
