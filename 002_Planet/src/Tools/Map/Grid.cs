using System;

namespace Planet.Tools.Map
{
    /// <summary>
    /// A square of cells addressed by horizontal position. Positions from MinX to MaxX - 1 and
    /// from MinZ to MaxZ - 1 are held in GridArray[x - MinX][z - MinZ]; outside them Get gives
    /// default(T). The array and its bounds are one snapshot, swapped whole by Resize, so a worker
    /// thread's Get never pairs a new array with old bounds.
    /// </summary>
    public class Grid<T>
    {
        private Snapshot _snapshot;

        public Grid(Vector2i min, Vector2i max)
        {
            Resize(min, max);
        }

        public T[][] GridArray => _snapshot.Array;

        public int MinX => _snapshot.MinX;
        public int MinZ => _snapshot.MinZ;
        public int MaxX => _snapshot.MaxX;
        public int MaxZ => _snapshot.MaxZ;

        public bool Contains(int x, int z)
        {
            return _snapshot.Contains(x, z);
        }

        public bool Contains(Vector2i position)
        {
            return Contains(position.X, position.Z);
        }

        public T Get(int x, int z)
        {
            var s = _snapshot;
            return s.Contains(x, z) ? s.Array[x - s.MinX][z - s.MinZ] : default(T);
        }

        public T Get(Vector2i position)
        {
            return Get(position.X, position.Z);
        }

        public void Set(Vector2i position, T value)
        {
            var s = _snapshot;
            if (!s.Contains(position.X, position.Z))
            {
                throw new ArgumentOutOfRangeException("position", position + " is outside the grid");
            }
            s.Array[position.X - s.MinX][position.Z - s.MinZ] = value;
        }

        /// <summary>
        /// Moves the grid to the new range (max exclusive), keeping the cells both ranges share.
        /// </summary>
        public void Resize(Vector2i min, Vector2i max)
        {
            var old = _snapshot;
            var array = new T[Math.Max(0, max.X - min.X)][];
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = new T[Math.Max(0, max.Z - min.Z)];
                for (int j = 0; j < array[i].Length; j++)
                {
                    int x = min.X + i;
                    int z = min.Z + j;
                    if (old != null && old.Contains(x, z))
                    {
                        array[i][j] = old.Array[x - old.MinX][z - old.MinZ];
                    }
                }
            }
            _snapshot = new Snapshot(array, min, max);
        }

        public void Clear()
        {
            var array = _snapshot.Array;
            for (int i = 0; i < array.Length; i++)
            {
                Array.Clear(array[i], 0, array[i].Length);
            }
        }

        public override string ToString()
        {
            var s = _snapshot;
            return string.Format("Grid [({0}, {1}) - ({2}, {3})]", s.MinX, s.MinZ, s.MaxX, s.MaxZ);
        }

        /// <summary>
        /// The cells and the range they cover, never changed once made.
        /// </summary>
        private sealed class Snapshot
        {
            public readonly T[][] Array;
            public readonly int MinX;
            public readonly int MinZ;
            public readonly int MaxX;
            public readonly int MaxZ;

            public Snapshot(T[][] array, Vector2i min, Vector2i max)
            {
                Array = array;
                MinX = min.X;
                MinZ = min.Z;
                MaxX = max.X;
                MaxZ = max.Z;
            }

            public bool Contains(int x, int z)
            {
                return x >= MinX && x < MaxX && z >= MinZ && z < MaxZ;
            }
        }
    }
}
