/*
 * Gives the TNT block three textures: one for the top, one for the bottom and a shared one for all
 * four sides. RegisterTexture looks them up once from the atlas, and GetFace hands them out.
 */
using Zenject;

using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Service.Map;
using Planet.Tools.Map;
using UnityEngine;
using Planet.Model.Map.Block.Material;
using Planet.Model.Particles;

namespace Planet.Model.Map.Block.Data
{
    public class TNTBlock : Block
    {
        /// <summary>
        /// These rects keep their default value until RegisterTexture runs, so GetFace returns zero
        /// rects before that.
        /// </summary>
        private Rect _textureBottom;

        private Rect _textureSide;

        private Rect _textureTop;

        public TNTBlock(byte id) : base(id, BlockMaterial.TNT) { }

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            _textureTop = atlasResources.GetBlockTextureRect("tnt_top");
            _textureSide = atlasResources.GetBlockTextureRect("tnt_side");
            _textureBottom = atlasResources.GetBlockTextureRect("tnt_bottom");
        }

        public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North,
            byte metadata = 0)
        {
            switch (face)
            {
                case CubeFace.Bottom:
                    return _textureBottom;
                case CubeFace.Top:
                    return _textureTop;
                default:
                    return _textureSide;
            }
        }
    }
}
