/*
 * Directional pumpkin block whose front shows either the jack or the plain face texture, chosen by
 * the constructor flag. It can only be placed where the cell under the target is a fully opaque
 * block.
 */
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Material;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Data
{
    public class PumpkinBlock : DirectionalBlock
    {
        private readonly bool _blockType;
        private Rect _pumpkinFace;
        private Rect _pumpkinSide;
        private Rect _pumpkinTop;

        public PumpkinBlock(byte id, bool blockType) : base(id, BlockMaterial.Gourd)
        {
            _blockType = blockType;
        }

        public override bool CanBePlaced(CardinalDirections side, Vector3i hitPosition)
        {
            // Despite its name, blockAbove is the cell below the target, which is hitPosition
            // moved one step toward side and then down. A null block there blocks placement.
            var blockPos = hitPosition + (Vector3i) side + Vector3i.Down;
            var blockAbove = Map.GetBlock(blockPos);
            return base.CanBePlaced(side, hitPosition) && blockAbove != null && blockAbove.IsFullyOpaque;
        }

        public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North, byte metadata = 0)
        {
            // TransformFace maps the face through the facing dir first, so only the transformed
            // Front gets the face texture. Bottom, like the other sides, gets the side texture.
            switch (face = TransformFace(face, dir))
            {
                case CubeFace.Top:
                    return _pumpkinTop;

                case CubeFace.Front:
                    return _pumpkinFace;

                default:
                    return _pumpkinSide;
            }
        }

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            // A true flag picks pumpkin_jack, a false one pumpkin_face.
            _pumpkinFace = atlasResources.GetBlockTextureRect(_blockType ? "pumpkin_jack" : "pumpkin_face");
            _pumpkinTop = atlasResources.GetBlockTextureRect("pumpkin_top");
            _pumpkinSide = atlasResources.GetBlockTextureRect("pumpkin_side");
        }
    }
}
