/*
 * Defines a directional block type whose mesh comes from the factory's asymmetric builder and
 * which turns a cardinal direction into a rotation about the Y axis. Subclasses can override both
 * the rotation and a per-position mesh offset.
 */
namespace Planet.Model.Map.Block.Data
{
    using Builder;
    using Enums;
    using Material;
    using Tools.Map;
    using UnityEngine;

    /// <summary>
    /// Раздельные левая и правая части зеркальны друг другу и не эквивалентны через поворот.
    /// </summary>
    public class AsymmetricBlock : DirectionalBlock
    {
        #region Constructors

        public AsymmetricBlock(byte id, BlockMaterial material) : base(id, material)
        {
        }

        #endregion

        #region Instance Methods

        public virtual Quaternion DirectionToRotation(CardinalDirections direction, byte metadata = 0)
        {
            // Only the yaw changes: East turns 90 degrees, West -90 and South 180. North and any
            // other value fall to the identity rotation. The metadata argument isn't used here.
            switch (direction)
            {
                case CardinalDirections.East:
                    return Quaternion.Euler(0, 90, 0);
                case CardinalDirections.West:
                    return Quaternion.Euler(0, -90, 0);
                case CardinalDirections.South:
                    return Quaternion.Euler(0, 180, 0);
                default:
                    return Quaternion.Euler(0, 0, 0);
            }
        }

        public virtual Vector3 GetOffset(byte metaData, Vector3i position)
        {
            // There is no shift by default; a subclass can return an offset derived from metadata
            // and position.
            return Vector3.zero;
        }

        /// <inheritdoc />
        public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory)
        {
            BlockBuilder = blockBuilderFactory.CreateAsymmetricBuilder();
            // Vertices are computed from the builder's bounds, so the builder has to be assigned
            // first.
            Vertices = BlockBuilder.Bounds2Vertices(DefaultSize);
        }

        #endregion
    }
}
