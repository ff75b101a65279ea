namespace Planet.Tools.Map
{
    /// <summary>
    /// A box of integer positions; Min and Max are both inside.
    /// </summary>
    public struct Bounds3i
    {
        public readonly Vector3i Min;
        public readonly Vector3i Max;

        public Bounds3i(Vector3i min, Vector3i max)
        {
            Min = min;
            Max = max;
        }

        /// <summary>
        /// The cube reaching radius positions from the centre on each side.
        /// </summary>
        public Bounds3i(Vector3i center, int radius)
            : this(new Vector3i(center.X - radius, center.Y - radius, center.Z - radius),
                new Vector3i(center.X + radius, center.Y + radius, center.Z + radius))
        {
        }

        public bool Contains(Vector3i position)
        {
            return position.X >= Min.X && position.X <= Max.X &&
                   position.Y >= Min.Y && position.Y <= Max.Y &&
                   position.Z >= Min.Z && position.Z <= Max.Z;
        }

        public override string ToString()
        {
            return string.Format("[{0} - {1}]", Min, Max);
        }
    }
}
