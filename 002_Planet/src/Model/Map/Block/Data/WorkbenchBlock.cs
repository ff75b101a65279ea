/*
 * Defines the workbench, a wooden block that can be opened and that shows three textures: one for
 * front and back, one for top and bottom, and one for the sides.
 */
using Planet.Enums;
using Planet.Model.Map.Block.Material;
using UnityEngine;

namespace Planet.Model.Map.Block.Data
{
    public class WorkbenchBlock : Block
    {
        private Rect _textureFront;
        private Rect _textureSide;
        private Rect _textureTop;

        public override bool CanBeOpen => true;

        public WorkbenchBlock(byte id) : base(id, BlockMaterial.Wood)
        {
        }

        /// <summary>
        /// The face is first mapped through TransformFace with the given direction, so the texture
        /// follows the block's facing; metadata does not change the result.
        /// </summary>
        public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North, byte metadata = 0)
        {
            face = TransformFace(face, dir);

            switch (face)
            {
                case CubeFace.Back:
                case CubeFace.Front:
                    return _textureFront;

                case CubeFace.Top:
                case CubeFace.Bottom:
                    return _textureTop;

                default:
                    return _textureSide;
            }
        }

        /// <summary>
        /// Must run before GetFace returns usable rects, because the three fields keep their
        /// default values until then.
        /// </summary>
        public override void RegisterTexture(Atlas.IAtlasResources atlasResources)
        {
            _textureTop = atlasResources.GetBlockTextureRect("workbench_top");
            _textureSide = atlasResources.GetBlockTextureRect("workbench_side");
            _textureFront = atlasResources.GetBlockTextureRect("workbench_front");
        }
    }
}
