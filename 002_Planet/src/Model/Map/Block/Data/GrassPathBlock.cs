/*
 * A block of Dirt material drawn with a path texture on top, a path side texture on the four sides
 * and a dirt texture underneath.
 */
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Material;

namespace Planet.Model.Map.Block.Data
{
    public class GrassPathBlock : Block
    {
        public GrassPathBlock(byte id) : base(id, BlockMaterial.Dirt)
        {
        }

        public override UnityEngine.Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North,
            byte metadata = 0)
        {
            // Only Top and Bottom are special cases; every other face returns the side texture.
            switch (face)
            {
                case CubeFace.Top:
                    return _grassTop;
                case CubeFace.Bottom:
                    return _grassBottom;
                default:
                    return _grassSide;
            }
        }

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            // The bottom reuses the plain dirt texture, while only the top and sides use path
            // textures.
            _grassBottom = atlasResources.GetBlockTextureRect("dirt");
            _grassSide = atlasResources.GetBlockTextureRect("grass_path");
            _grassTop = atlasResources.GetBlockTextureRect("grass_path_top");
        }

        private UnityEngine.Rect _grassBottom;
        private UnityEngine.Rect _grassSide;
        private UnityEngine.Rect _grassTop;
    }
}
