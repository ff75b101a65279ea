using System.Collections.Generic;

namespace Planet.Tools.Map
{
    /// <summary>
    /// A rectangle of horizontal integer positions (chunk positions); Min and Max are both inside.
    /// </summary>
    public struct Bounds2i
    {
        public readonly Vector2i Min;
        public readonly Vector2i Max;

        public Bounds2i(Vector2i min, Vector2i max)
        {
            Min = min;
            Max = max;
        }

        /// <summary>
        /// The square reaching radius positions from the centre on each side.
        /// </summary>
        public Bounds2i(Vector2i center, int radius)
            : this(new Vector2i(center.X - radius, center.Z - radius), new Vector2i(center.X + radius, center.Z + radius))
        {
        }

        public bool Contains(Vector2i position)
        {
            return position.X >= Min.X && position.X <= Max.X && position.Z >= Min.Z && position.Z <= Max.Z;
        }

        /// <summary>
        /// Adds every position inside the bounds to the list, row by row.
        /// </summary>
        public void GetVectorsIntoList(ref List<Vector2i> list)
        {
            if (list == null)
            {
                list = new List<Vector2i>();
            }
            for (int x = Min.X; x <= Max.X; x++)
            {
                for (int z = Min.Z; z <= Max.Z; z++)
                {
                    list.Add(new Vector2i(x, z));
                }
            }
        }

        public override string ToString()
        {
            return string.Format("[{0} - {1}]", Min, Max);
        }
    }
}
