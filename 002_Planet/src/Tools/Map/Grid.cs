using System;

namespace Planet.Tools.Map
{
    /// <summary>
    /// A square of cells addressed by horizontal position. Positions from MinX to MaxX - 1 and
    /// from MinZ to MaxZ - 1 are held in GridArray[x - MinX][z - MinZ]; outside them Get gives
    /// default(T).
    /// </summary>
    public class Grid<T>
    {
        public Grid(Vector2i min, Vector2i max)
        {
            Resize(min, max);
        }

        public T[][] GridArray { get; private set; }

        public int MinX { get; private set; }
        public int MinZ { get; private set; }
        public int MaxX { get; private set; }
        public int MaxZ { get; private set; }

        public bool Contains(int x, int z)
        {
            return x >= MinX && x < MaxX && z >= MinZ && z < MaxZ;
        }

        public bool Contains(Vector2i position)
        {
            return Contains(position.X, position.Z);
        }

        public T Get(int x, int z)
        {
            return Contains(x, z) ? GridArray[x - MinX][z - MinZ] : default(T);
        }

        public T Get(Vector2i position)
        {
            return Get(position.X, position.Z);
        }

        public void Set(Vector2i position, T value)
        {
            if (!Contains(position))
            {
                throw new ArgumentOutOfRangeException("position", position + " is outside the grid");
            }
            GridArray[position.X - MinX][position.Z - MinZ] = value;
        }

        /// <summary>
        /// Moves the grid to the new range (max exclusive), keeping the cells both ranges share.
        /// </summary>
        public void Resize(Vector2i min, Vector2i max)
        {
            var array = new T[Math.Max(0, max.X - min.X)][];
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = new T[Math.Max(0, max.Z - min.Z)];
                for (int j = 0; j < array[i].Length; j++)
                {
                    int x = min.X + i;
                    int z = min.Z + j;
                    if (GridArray != null && Contains(x, z))
                    {
                        array[i][j] = GridArray[x - MinX][z - MinZ];
                    }
                }
            }
            GridArray = array;
            MinX = min.X;
            MinZ = min.Z;
            MaxX = max.X;
            MaxZ = max.Z;
        }

        public void Clear()
        {
            for (int i = 0; i < GridArray.Length; i++)
            {
                Array.Clear(GridArray[i], 0, GridArray[i].Length);
            }
        }

        public override string ToString()
        {
            return string.Format("Grid [({0}, {1}) - ({2}, {3})]", MinX, MinZ, MaxX, MaxZ);
        }
    }
}
