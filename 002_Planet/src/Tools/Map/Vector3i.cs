using System;
using Planet.Enums;
using Planet.Model.Map;
using UnityEngine;

namespace Planet.Tools.Map
{
    /// <summary>
    /// Integer block position on the map. The block at (x, y, z) fills the unity box from (x, y, z)
    /// to (x + 1, y + 1, z + 1), so a unity position maps to the block by flooring each axis.
    /// </summary>
    [Serializable]
    public struct Vector3i : IEquatable<Vector3i>
    {
        public static readonly Vector3i Zero = new Vector3i(0, 0, 0);
        public static readonly Vector3i Up = new Vector3i(0, 1, 0);
        public static readonly Vector3i Down = new Vector3i(0, -1, 0);
        public static readonly Vector3i Right = new Vector3i(1, 0, 0);
        public static readonly Vector3i Left = new Vector3i(-1, 0, 0);
        public static readonly Vector3i Forward = new Vector3i(0, 0, 1);
        public static readonly Vector3i Back = new Vector3i(0, 0, -1);

        /// <summary>
        /// The six face neighbours, indexed like CubeFace: Front, Back, Right, Left, Top, Bottom.
        /// </summary>
        public static readonly Vector3i[] Directions = { Forward, Back, Right, Left, Up, Down };

        public static readonly Vector3i[] HorizontalDirections = { Forward, Back, Right, Left };

        public static readonly Vector3i[] VerticalDirections = { Up, Down };

        /// <summary>
        /// The eight positions around a block on its own level, the centre excluded.
        /// </summary>
        public static readonly Vector3i[] DirectionsAround =
        {
            Forward, Back, Right, Left,
            new Vector3i(1, 0, 1), new Vector3i(1, 0, -1), new Vector3i(-1, 0, 1), new Vector3i(-1, 0, -1)
        };

        /// <summary>
        /// The twenty neighbours that share only an edge or a corner with a block.
        /// </summary>
        public static readonly Vector3i[] DiagonalDirections = CreateDiagonalDirections();

        public readonly int X;
        public readonly int Y;
        public readonly int Z;

        public Vector3i(int x, int y, int z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Vector2i ToChunkPosition()
        {
            return Chunk.ToChunkPosition(this);
        }

        public Vector3i ToChunkletPosition()
        {
            return Chunklet.ToChunkletPosition(this);
        }

        public static Vector3i Unity2MapPosition(Vector3 position)
        {
            return new Vector3i(Mathf.FloorToInt(position.x), Mathf.FloorToInt(position.y), Mathf.FloorToInt(position.z));
        }

        public static Vector3 Map2UnityPosition(Vector3i position)
        {
            return new Vector3(position.X, position.Y, position.Z);
        }

        public static Vector3i Round(Vector3 v)
        {
            return new Vector3i(Mathf.RoundToInt(v.x), Mathf.RoundToInt(v.y), Mathf.RoundToInt(v.z));
        }

        public static int DistanceSquared(Vector3i a, Vector3i b)
        {
            Vector3i d = a - b;
            return d.X * d.X + d.Y * d.Y + d.Z * d.Z;
        }

        /// <summary>
        /// This position inside its chunk packed into one block index, as the protocol sends it.
        /// </summary>
        public int PackPos()
        {
            return Model.Network.Protobuf.Elements.TDLBlockParser.PackPos(this);
        }

        public int DistanceSquared(Vector3i other)
        {
            return DistanceSquared(this, other);
        }

        public static float Distance(Vector3i a, Vector3i b)
        {
            return (float)Math.Sqrt(DistanceSquared(a, b));
        }

        public static int ManhattanDistance(Vector3i a, Vector3i b)
        {
            return Math.Abs(a.X - b.X) + Math.Abs(a.Y - b.Y) + Math.Abs(a.Z - b.Z);
        }

        public static Vector3i operator +(Vector3i a, Vector3i b)
        {
            return new Vector3i(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        public static Vector3i operator -(Vector3i a, Vector3i b)
        {
            return new Vector3i(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        public static Vector3i operator *(Vector3i a, int scale)
        {
            return new Vector3i(a.X * scale, a.Y * scale, a.Z * scale);
        }

        public static Vector3i operator *(Vector3i a, Vector3i b)
        {
            return new Vector3i(a.X * b.X, a.Y * b.Y, a.Z * b.Z);
        }

        public static bool operator ==(Vector3i a, Vector3i b)
        {
            return a.X == b.X && a.Y == b.Y && a.Z == b.Z;
        }

        public static bool operator !=(Vector3i a, Vector3i b)
        {
            return !(a == b);
        }

        /// <summary>
        /// A unity position gives the block that holds it.
        /// </summary>
        public static explicit operator Vector3i(Vector3 v)
        {
            return Unity2MapPosition(v);
        }

        public static implicit operator Vector3(Vector3i v)
        {
            return new Vector3(v.X, v.Y, v.Z);
        }

        /// <summary>
        /// The horizontal part (X, Z).
        /// </summary>
        public static explicit operator Vector2i(Vector3i v)
        {
            return new Vector2i(v.X, v.Z);
        }

        /// <summary>
        /// A horizontal position (X, Z) at height 0.
        /// </summary>
        public static explicit operator Vector3i(Vector2i v)
        {
            return new Vector3i(v.X, 0, v.Z);
        }

        /// <summary>
        /// East +X, West -X, Top +Y, Bottom -Y, North +Z, South -Z; None is zero.
        /// </summary>
        public static implicit operator Vector3i(CardinalDirections direction)
        {
            switch (direction)
            {
                case CardinalDirections.North: return Forward;
                case CardinalDirections.South: return Back;
                case CardinalDirections.East: return Right;
                case CardinalDirections.West: return Left;
                case CardinalDirections.Top: return Up;
                case CardinalDirections.Bottom: return Down;
                default: return Zero;
            }
        }

        public bool Equals(Vector3i other)
        {
            return this == other;
        }

        public override bool Equals(object obj)
        {
            return obj is Vector3i && Equals((Vector3i)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hash = X;
                hash = hash * 397 ^ Y;
                hash = hash * 397 ^ Z;
                return hash;
            }
        }

        public override string ToString()
        {
            return string.Format("({0}, {1}, {2})", X, Y, Z);
        }

        private static Vector3i[] CreateDiagonalDirections()
        {
            var result = new Vector3i[20];
            int index = 0;
            for (int x = -1; x <= 1; x++)
            {
                for (int y = -1; y <= 1; y++)
                {
                    for (int z = -1; z <= 1; z++)
                    {
                        int axes = (x != 0 ? 1 : 0) + (y != 0 ? 1 : 0) + (z != 0 ? 1 : 0);
                        if (axes >= 2)
                        {
                            result[index++] = new Vector3i(x, y, z);
                        }
                    }
                }
            }
            return result;
        }
    }
}
