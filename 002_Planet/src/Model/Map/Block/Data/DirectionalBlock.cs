/*
 * Gives blocks a horizontal facing that is stored in metadata and used to rotate the side each
 * face is checked against. GetMetadata encodes the placement direction as 2–5 and GetDirection
 * decodes it back. GetVisibleFaces reads the metadata, turns each local face through TransformFace
 * and culls it against the neighbour on that rotated side. Subclasses override GetDirection and
 * TransformFace, and GetVisibleFaces picks those overrides up.
 */
using System;
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Builder;
using Planet.Model.Map.Block.Material;
using Planet.Tools.Map;
using UnityEngine;
using BlockData = Planet.Model.Map.Block.BlockData;

namespace Planet.Model.Map.Block.Data
{
    public class DirectionalBlock : Block
    {
        public const CardinalDirections DefaultDirection = CardinalDirections.North;

        /// <summary>
        /// These are the direction codes as stored in metadata. Codes 2–5 match what GetMetadata
        /// writes; this class never writes 0 or 1.
        /// </summary>
        protected const int Down = 0;
        protected const int Up = 1;
        protected const int North = 2;
        protected const int South = 3;
        protected const int West = 4;
        protected const int East = 5;

        /// <summary>
        /// The row is the local face's enum value and the column is the direction's. Only four rows
        /// exist, so a face value of 4 or more reaching the lookup throws IndexOutOfRangeException.
        /// </summary>
        private static readonly CubeFace[][] ConvertRotation =
        {
            new[] { CubeFace.Front, CubeFace.Back, CubeFace.Right, CubeFace.Left, CubeFace.Top, CubeFace.Bottom },
            new[] { CubeFace.Back, CubeFace.Front, CubeFace.Left, CubeFace.Right, CubeFace.Bottom, CubeFace.Top },
            new[] { CubeFace.Right, CubeFace.Left, CubeFace.Back, CubeFace.Front, CubeFace.Right, CubeFace.Right },
            new[] { CubeFace.Left, CubeFace.Right, CubeFace.Front, CubeFace.Back, CubeFace.Left, CubeFace.Left }
        };

        public DirectionalBlock(byte id, BlockMaterial material)
            : base(id, material) { }

        /// <summary>
        /// Any code other than 2–5 decodes to North, including 0, 1 and values with extra bits set.
        /// </summary>
        public override CardinalDirections GetDirection(int direction)
        {
            switch (direction)
            {
                case North:
                    return CardinalDirections.North;
                case South:
                    return CardinalDirections.South;
                case West:
                    return CardinalDirections.West;
                case East:
                    return CardinalDirections.East;
                default:
                    return CardinalDirections.North;
            }
        }

        public override BlockMetadata GetMetadata(CardinalDirections direction, Vector3i cursorPos)
        {
            var result = new BlockMetadata();
            
            // The direction is flipped before encoding when IsPlacedRelativePlayer is true. Top,
            // Bottom and any other value fall through the switch and leave DataLo at 0, which
            // GetDirection reads as North. E.g. South with no flip gives DataLo 3, which decodes
            // back to South.
            if (IsPlacedRelativePlayer())
                direction = direction.Inverse();
            
            switch (direction)
            {
                case CardinalDirections.West:
                    result.DataLo = 4;
                    break;
                case CardinalDirections.East:
                    result.DataLo = 5;
                    break;
                case CardinalDirections.North:
                    result.DataLo = 2;
                    break;
                case CardinalDirections.South:
                    result.DataLo = 3;
                    break;
            }

            return result;
        }

        public override byte GetVisibleFaces(BlockData blockData, Vector3i worldPos, out int vertexCount,
            byte initResult = 0)
        {
            var visibleFaces = initResult;
            var localPos = Chunk.ToLocalPosition(worldPos);
            var chunkPos = Chunk.ToChunkPosition(worldPos);
            var chunk = Map.GetChunk(chunkPos);

            // This calls the virtual GetDirection, so a subclass's decoding of the metadata
            // applies here.
            var rotation = GetDirection((int)blockData.Metadata);

            vertexCount = 0;

            var values = Enum.GetValues(typeof(CubeFace));

            for (var i = 0; i < values.Length; i++)
            {
                // Bit i tracks the unrotated local face, while the neighbour is looked up on the
                // rotated face.
                var dirMask = (byte)(1 << i);

                // A face already set in initResult stays visible without a neighbour check but
                // still counts four vertices.
                if ((visibleFaces & dirMask) == dirMask)
                {
                    vertexCount += 4;
                    continue;
                }

                BlockData neighbourBlockData;

                var cubeFace = TransformFace((CubeFace)values.GetValue(i), rotation);

                var neighbourPosition = localPos + Vector3i.Directions[(int)cubeFace];

                // A neighbour inside the same 16×SIZE_Y×16 chunk is read from the chunk directly;
                // any other goes through Map with world coordinates.
                if (neighbourPosition.X >= 0 && neighbourPosition.X < 16 &&
                    neighbourPosition.Y >= 0 && neighbourPosition.Y < Chunk.SIZE_Y &&
                    neighbourPosition.Z >= 0 && neighbourPosition.Z < 16)
                {
                    neighbourBlockData = chunk.GetBlockData(neighbourPosition.X, neighbourPosition.Y,
                        neighbourPosition.Z);
                }
                else
                {
                    var pos = worldPos + Vector3i.Directions[(int)cubeFace];
                    neighbourBlockData = Map.GetBlockData(pos.X, pos.Y, pos.Z);
                }

                // A neighbour id of byte.MaxValue sets bit 128 instead of the face bit and adds no
                // vertices.
                if (neighbourBlockData.Id == byte.MaxValue)
                {
                    visibleFaces |= 128;
                    continue;
                }

                if (neighbourBlockData.IsOpaque && !neighbourBlockData.IsTransparent)
                    continue;

                // A face between two blocks with equal id and metadata is culled; a different id
                // or a different orientation shows it.
                if (neighbourBlockData.Id != blockData.Id || neighbourBlockData.Metadata != blockData.Metadata)
                {
                    visibleFaces |= dirMask;
                    vertexCount += 4;
                }
            }

            return visibleFaces;
        }

        public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory)
        {
            BlockBuilder = blockBuilderFactory.CreateDirectionalBlockBuilder();
            Vertices = BlockBuilder.Vertices;
        }

        public override CubeFace TransformFace(CubeFace localFace, CardinalDirections dir)
        {
            if (localFace == CubeFace.Top || localFace == CubeFace.Bottom || dir == 0)
                return localFace;
            return ConvertRotation[(int)localFace][(int)dir];
        }
    }
}
