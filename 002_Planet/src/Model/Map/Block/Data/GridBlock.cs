/*
 * Abstract base for transparent, non-cube blocks that hold a single face rectangle. That rectangle
 * is assigned from outside through SetFace. Direction always resolves to North, and the preview
 * face is GetFace(0).
 */
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Material;
using UnityEngine;

namespace Planet.Model.Map.Block.Data
{
    public abstract class GridBlock : Block
    {
        protected GridBlock(byte id, BlockMaterial material) : base(id, material)
        {
            IsCube = false;
            IsTransparent = true;
        }

        public override CardinalDirections GetDirection(int direction)
        {
            return CardinalDirections.North;
        }

        /// <summary>
        /// The metadata argument is ignored here, so the same face is returned for every value.
        /// </summary>
        public virtual Rect GetFace(int metaData)
        {
            return _face;
        }

        public override Rect GetPreviewFace(CubeFace face, byte metaData = 0)
        {
            return GetFace(0);
        }

        public void SetFace(Rect face)
        {
            _face = face;
        }

        private Rect _face;
    }
}
