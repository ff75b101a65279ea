using System;
using Planet.Model.Map;
using protocol;
using UnityEngine;

namespace Planet.Tools.Map
{
    /// <summary>
    /// Integer horizontal position on the map (X and Z), used for chunk positions and horizontal
    /// offsets.
    /// </summary>
    [Serializable]
    public struct Vector2i : IEquatable<Vector2i>
    {
        public static readonly Vector2i Zero = new Vector2i(0, 0);
        public static readonly Vector2i One = new Vector2i(1, 1);
        private static readonly Vector2i Forward = new Vector2i(0, 1);
        private static readonly Vector2i Back = new Vector2i(0, -1);
        private static readonly Vector2i Right = new Vector2i(1, 0);
        private static readonly Vector2i Left = new Vector2i(-1, 0);
        public static readonly Vector2i LeftBack = new Vector2i(-1, -1);
        public static readonly Vector2i LeftForward = new Vector2i(-1, 1);
        public static readonly Vector2i RightForward = new Vector2i(1, 1);
        public static readonly Vector2i RightBack = new Vector2i(1, -1);

        /// <summary>
        /// The four side neighbours, in the order of Vector3i.HorizontalDirections.
        /// </summary>
        public static readonly Vector2i[] Directions = { Forward, Back, Right, Left };

        /// <summary>
        /// The four corner neighbours.
        /// </summary>
        public static readonly Vector2i[] DiagonalDirections = { LeftBack, LeftForward, RightForward, RightBack };

        /// <summary>
        /// The eight neighbours: the sides first, then the corners.
        /// </summary>
        public static readonly Vector2i[] AllDirections =
        {
            Forward, Back, Right, Left, LeftBack, LeftForward, RightForward, RightBack
        };

        public readonly int X;
        public readonly int Z;

        public Vector2i(int x, int z)
        {
            X = x;
            Z = z;
        }

        /// <summary>
        /// The world position of a block given by its position inside this chunk.
        /// </summary>
        public Vector3i ToWorldPosition(Vector3i localPosition)
        {
            return Chunk.ToWorldPosition(this, localPosition);
        }

        public int SqrMagnitude => X * X + Z * Z;

        public static int DistanceSquared(Vector2i a, Vector2i b)
        {
            int dx = a.X - b.X;
            int dz = a.Z - b.Z;
            return dx * dx + dz * dz;
        }

        public static int ManhattanDistance(Vector2i a, Vector2i b)
        {
            return Math.Abs(a.X - b.X) + Math.Abs(a.Z - b.Z);
        }

        public static Vector2i operator +(Vector2i a, Vector2i b)
        {
            return new Vector2i(a.X + b.X, a.Z + b.Z);
        }

        public static Vector2i operator -(Vector2i a, Vector2i b)
        {
            return new Vector2i(a.X - b.X, a.Z - b.Z);
        }


        public static Vector2i operator *(Vector2i a, int scale)
        {
            return new Vector2i(a.X * scale, a.Z * scale);
        }

        public static bool operator ==(Vector2i a, Vector2i b)
        {
            return a.X == b.X && a.Z == b.Z;
        }

        public static bool operator !=(Vector2i a, Vector2i b)
        {
            return !(a == b);
        }

        /// <summary>
        /// A chunk position from the server.
        /// </summary>
        public static implicit operator Vector2i(pChunkPosition chunkPosition)
        {
            return new Vector2i(chunkPosition.x, chunkPosition.z);
        }

        /// <summary>
        /// X and Z become the vector's x and y.
        /// </summary>
        public static implicit operator Vector2(Vector2i v)
        {
            return new Vector2(v.X, v.Z);
        }

        public bool Equals(Vector2i other)
        {
            return this == other;
        }

        public override bool Equals(object obj)
        {
            return obj is Vector2i && Equals((Vector2i)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return X * 397 ^ Z;
            }
        }

        public override string ToString()
        {
            return string.Format("({0}, {1})", X, Z);
        }
    }
}
