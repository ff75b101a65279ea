/*
 * Serves one block id as three variants chosen by metadata: 0 is dirt, 1 is coarse dirt, 2 is
 * podzol, and any other value falls back to dirt. RegisterTexture fills the atlas rectangles and
 * UpdateLocalization fills the names. Until they run, GetFace returns zero-size Rects and GetName
 * returns null.
 */
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Material;
using UnityEngine;

namespace Planet.Model.Map.Block.Data
{
    public class DirtBlock : Block
    {
        private string _coarseString;
        private Rect _coarseTexture;
        private string _dirtString;
        private Rect _dirtTexture;

        private Rect _podzolSideTexture;
        private string _podzolString;
        private Rect _podzolTexture;

        /// <summary>
        /// This count matches the three metadata values 0–2 that GetFace and GetName handle.
        /// </summary>
        public override int SubBlocksCount => 3;

        public DirtBlock(byte id)
            : base(id, BlockMaterial.Dirt) { }

        public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North, byte metadata = 0)
        {
            // Plain and coarse dirt use one texture on every face, so the face and direction
            // arguments matter only for podzol.
            switch (metadata)
            {
                case 0:
                    return _dirtTexture;
                case 1:
                    return _coarseTexture;
                case 2:
                    // Podzol keeps a dirt underside, its own top and a separate side texture.
                    switch (face)
                    {
                        case CubeFace.Bottom:
                            return _dirtTexture;
                        case CubeFace.Top:
                            return _podzolTexture;
                        default:
                            return _podzolSideTexture;
                    }
            }

            return _dirtTexture;
        }

        public override string GetName(byte metadata = 0)
        {
            switch (metadata)
            {
                case 0:
                    return _dirtString;
                case 1:
                    return _coarseString;
                case 2:
                    return _podzolString;
            }

            return _dirtString;
        }

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            // Only four textures are loaded, because podzol's bottom reuses the dirt rectangle.
            _dirtTexture = atlasResources.GetBlockTextureRect("dirt");
            _coarseTexture = atlasResources.GetBlockTextureRect("coarse_dirt");
            _podzolTexture = atlasResources.GetBlockTextureRect("podzol_top");
            _podzolSideTexture = atlasResources.GetBlockTextureRect("podzol_side");
        }

        public override void UpdateLocalization()
        {
            _dirtString = LangResources.Get(LangResources.Blocks.Dirt, "Blocks");
            _coarseString = LangResources.Get(LangResources.Blocks.CoarseDirt, "Blocks");
            _podzolString = LangResources.Get(LangResources.Blocks.Podzol, "Blocks");
        }
    }
}
