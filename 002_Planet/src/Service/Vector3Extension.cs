using UnityEngine;

namespace Planet
{
    /// <summary>
    /// Distance and equality tests on positions. The squared forms skip the square root, which is
    /// enough for comparing distances.
    /// </summary>
    public static class Vector3Extension
    {
        /// <summary>
        /// Equal within 0.00001 on every axis, so float noise does not count as a move.
        /// </summary>
        public static bool EqualTo(this Vector3 lhs, Vector3 rhs)
        {
            return lhs.EqualToWithPrecision(rhs, 0.00001f);
        }

        public static bool EqualToWithPrecision(this Vector3 lhs, Vector3 rhs, float precision)
        {
            return Mathf.Abs(lhs.x - rhs.x) < precision && Mathf.Abs(lhs.y - rhs.y) < precision && Mathf.Abs(lhs.z - rhs.z) < precision;
        }

        /// <summary>
        /// Squared distance in the horizontal x-z plane; height is ignored.
        /// </summary>
        public static float SquareDistanceInProjectionTo(this Vector3 lhs, Vector3 rhs)
        {
            var dx = lhs.x - rhs.x;
            var dz = lhs.z - rhs.z;
            return dx * dx + dz * dz;
        }

        public static float SquareDistanceTo(this Vector3 lhs, Vector3 rhs)
        {
            return (lhs - rhs).sqrMagnitude;
        }
    }
}
