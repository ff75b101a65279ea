namespace Planet.Model.Map.Block.Data
{
    using UnityEngine;
    using Material;
    using Enums;
    using Atlas;

    /// <summary>
    /// Класс блока фермерская земля.
    /// </summary>
    public class FarmlandBlock : Block
    {
        /// <summary>
        /// Текстура блока.
        /// </summary>
        private Rect _dirt;

        /// <summary>
        /// Текстура блока сухой фермерской земли.
        /// </summary>
        private Rect _farmlandDry;

        /// <summary>
        /// Текстура блока увлажненной фермерской земли.
        /// </summary>
        private Rect _farmlandWet;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="FarmlandBlock"/>.
        /// </summary>
        /// <param name="id">Id блока.</param>
        public FarmlandBlock(byte id) : base(id, BlockMaterial.Dirt)
        {
        }

        /// <inheritdoc />
        public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North, byte metadata = 0)
        {
            // Metadata 2 shows the wet texture and 0 or 1 the dry one; IsValidMetadata allows no
            // higher value.
            if (face == CubeFace.Top && metadata > 1)
                return _farmlandWet;
            if (face == CubeFace.Top)
                return _farmlandDry;

            // Every face except the top uses plain dirt.
            return _dirt;
        }

        /// <inheritdoc />
        public override bool IsValidMetadata(short metadata)
        {
            // Only 0 to 2 are accepted; the short type also lets negative values through.
            return metadata <= 2;
        }

        /// <inheritdoc />
        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            _farmlandDry = atlasResources.GetBlockTextureRect("farmland_dry");
            _farmlandWet = atlasResources.GetBlockTextureRect("farmland_wet");
            _dirt = atlasResources.GetBlockTextureRect("dirt");
        }
    }
}
