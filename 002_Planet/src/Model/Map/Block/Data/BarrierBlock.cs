/*
 * Defines a block that isn't fully opaque, is marked translucent and transparent with zero light
 * opacity, and has an empty selection box. Its InitBuilder assigns no builder.
 */
namespace Planet.Model.Map.Block.Data
{
    using Builder;
    using Material;
    using Tools.Map;
    using UnityEngine;

    /// <summary>
    /// Barrier block.
    /// </summary>
    public class BarrierBlock : Block
    {
        #region Instance Fields & Properties

        public override bool IsFullyOpaque => false;

        #endregion

        #region Constructors

        public BarrierBlock(byte id, BlockMaterial material) : base(id, material)
        {
            IsTranslucent = true;
            IsTransparent = true;
            // Zero, unlike IceBlock's 3.
            LightOpacity = 0;
        }

        #endregion

        #region Instance Methods

        /// <inheritdoc />
        public override Bounds GetSelectedBoundingBox(Vector3i position, byte metadata)
        {
            // A default Bounds has zero size at the origin, so there is nothing to select.
            return new Bounds();
        }

        /// <inheritdoc />
        public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory)
        {
        }

        #endregion
    }
}
