namespace Planet.Model.Map.Block.Data
{
    using Atlas;
    using Enums;
    using Tools;
    using UnityEngine;

    /// <summary>
    /// Блок двойной плиты из красного песчаника.
    /// </summary>
    public class DoubleRedSandstoneSlabBlock : RedSandstoneSlabBlock
    {
        /// <summary>
        /// Несоответствующие значения названий.
        /// </summary>
        private static readonly string[] BlockStepTypes =
        {
            LangResources.Blocks.DoubleRedSandstoneSlab,
            "not used",
            "not used",
            "not used",
            "not used",
            "not used",
            "not used",
            "not used",
            LangResources.Blocks.SmoothDoubleRedSandstoneSlab
        };

        /// <summary>
        /// Полученные значения названий.
        /// </summary>
        private readonly string[] _blockStepNames = new string[BlockStepTypes.Length];

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="DoubleRedSandstoneSlabBlock"/>.
        /// </summary>
        /// <param name="id">Id блока.</param>
        public DoubleRedSandstoneSlabBlock(byte id) : base(id)
        {
            // A double slab is a full opaque cube, so it blocks all light, unlike the half slab it
            // derives from.
            this.IsTransparent = false;

            // Full icon height, as the block is a whole cube.
            this.IconLocalYScale = 1f;

            this.LightOpacity = 15;
        }

        /// <inheritdoc />
        protected override string[] BlockStepNames
        {
            get
            {
                return this._blockStepNames;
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
            // Always a full cube, whatever the metadata.
            return Vector3.one;
        }

        /// <inheritdoc />
        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            // Side textures for metadata 0 and 8 are doubled in height to cover the full cube
            // instead of a half slab; other entries keep the base scale.
            base.RegisterTexture(atlasResources);
            this.SideTexture[0] = this.SideTexture[0].Scale(1f, 2f);
            this.SideTexture[8] = this.SideTexture[8].Scale(1f, 2f);
        }

        /// <inheritdoc />
        public override void UpdateLocalization()
        {
            for (var i = 0; i < this.SubBlocksCount; i++)
            {
                // Entries marked "not used" keep a null name, so metadata values 1 to 7 have no
                // localized name.
                if (!string.Equals(BlockStepTypes[i], "not used", System.StringComparison.InvariantCultureIgnoreCase))
                    this.BlockStepNames[i] = LangResources.Get(BlockStepTypes[i], "Blocks");
            }
        }
    }
}
