/*
 * Models a bed that spans two cells. Its metadata holds the facing in the low two bits and a head
 * flag in bit 8. GetMetadata produces a foot value and a head value. GetSecondBlockDirection turns
 * metadata into the offset to the partner cell; BreakBlock uses that offset to remove both cells,
 * and GetSelectedBoundingBox uses it to stretch one box over both. GetFace picks head or foot
 * textures, TransformFace rotates the side faces by the facing, and clicks are reported through
 * OnBlockClicked.
 */
namespace Planet.Model.Map.Block.Data
{
    using System;
    using Atlas;
    using Builder;
    using Enums;
    using Material;
    using Service.Map;
    using Tools;
    using Tools.Map;
    using UnityEngine;

    public class BedBlock : Block
    {
        #region Instance Fields & Properties

        public override bool IsInteractive => true;

        /// <summary>
        /// Two-entry arrays: index 0 holds the foot texture and index 1 the head texture.
        /// RegisterTexture fills them.
        /// </summary>
        private readonly Rect[] _left;
        private readonly Rect[] _right;
        private readonly Rect[] _up;
        
        private Rect _back;
        private Rect _down;

        private Rect _front;

        #endregion

        #region Events

        /// <summary>
        /// Raised with the clicked position when the bed is activated. Both events start with an
        /// empty delegate, so they can be invoked without a null check.
        /// </summary>
        public event Action<Vector3i> OnBlockClicked = delegate { };
        public event Action OnBroken = delegate { };

        #endregion

        #region Constructors

        public BedBlock(byte id) : base(id, BlockMaterial.Cloth)
        {
            _up = new Rect[2];
            _right = new Rect[2];
            _left = new Rect[2];
            IsCube = false;
        }

        #endregion

        #region Instance Methods

        /// <inheritdoc />
        public override void BreakBlock(IBlocksProcessService blockProcessService, Vector3i position, float? particlesLight = null, bool sendEvent = true)
        {
            // Metadata is read before the cell is removed, so the partner offset can still be
            // derived from it.
            var blockData = Map.GetBlockData(position);
            blockProcessService.RemoveBlockData(position, sendEvent, sendEvent);

            var offset = GetSecondBlockDirection(blockData.Metadata);
            // Rounding snaps the rotated float vector to whole cells. For example, metadata 8
            // (head, facing 0) gives forward (0,0,1), so the partner cell is at z+1.
            var secondBlockPos = position + Vector3i.Round(offset);
            blockProcessService.RemoveBlockData(secondBlockPos, sendEvent, sendEvent);

            // Raised once per break, after both cells have been removed.
            OnBroken();
        }

        /// <inheritdoc />
        public override Bounds[] GetCollisionBoundingBoxes(Vector3i position, byte metadata)
        {
            // Collision uses the same two-cell box as selection.
            return new[] {GetSelectedBoundingBox(position, metadata)};
        }

        /// <inheritdoc />
        public override Vector2 GetCrashParticleFace(byte metaData = 0)
        {
            var x = MathU.Clamp((float) Rnd.NextDouble() / 10 - ParticleFaceAdjustFactor, 0, MaxParticleFaceOffsetX);
            var y = MathU.Clamp((float) Rnd.NextDouble() / 10 - ParticleFaceAdjustFactor, 0, MaxParticleFaceOffsetY);
            return new Vector2(GetPreviewFace(CubeFace.Top, metaData).x + x, GetPreviewFace(CubeFace.Top, metaData).y + y);
        }

        public override CardinalDirections GetDirection(int direction)
        {
            // Only the low two bits count, so the head flag doesn't change the facing: 0 is South,
            // 1 West, 2 North and 3 East. Every masked value has its own case.
            switch (direction & 3)
            {
                case 2:
                    return CardinalDirections.North;
                case 0:
                    return CardinalDirections.South;
                case 3:
                    return CardinalDirections.East;
                case 1:
                    return CardinalDirections.West;
                default:
                    return CardinalDirections.North;
            }
        }

        public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North, byte metadata = 0)
        {
            // Bit 8 marks the head cell and selects index 1 of the side and top arrays. Front,
            // back and bottom textures are shared by both cells.
            var head = (metadata & 8) == 8;
            switch (face)
            {
                case CubeFace.Front:
                    return _front;
                case CubeFace.Back:
                    return _back;
                case CubeFace.Right:
                    return _right[head ? 1 : 0];
                case CubeFace.Left:
                    return _left[head ? 1 : 0];
                case CubeFace.Top:
                    return _up[head ? 1 : 0];
                case CubeFace.Bottom:
                    return _down;
                default:
                    return new Rect(0, 0, 0, 0);
            }
        }

        public override BlockMetadata GetMetadata(CardinalDirections direction, Vector3i cursorPos)
        {
            var data = new BlockMetadata();

            // These codes match GetDirection's decoding, so a placed bed reads back the facing it
            // was given.
            switch (direction)
            {
                case CardinalDirections.East:
                    data.DataLo = 3;
                    break;
                case CardinalDirections.West:
                    data.DataLo = 1;
                    break;
                case CardinalDirections.South:
                    data.DataLo = 0;
                    break;
                case CardinalDirections.North:
                    data.DataLo = 2;
                    break;
            }
            // The head cell gets the same facing with bit 8 set. For example, East gives DataLo 3
            // and DataHi 11.
            data.DataHi = (byte) (data.DataLo | 8);
            return data;
        }

        public Vector3 GetSecondBlockDirection(byte metaData)
        {
            // The head's offset points forward along the facing and the foot's points backward.
            // When both cells share the facing bits, each one reaches the other.
            var direction = IsBlockHeadOfBed(metaData) ? 1 : -1;
            // The facing bits times 90 degrees rotate forward about Y. For example, metadata 1
            // (foot, facing 1) rotates forward to (1,0,0), which is then negated to (-1,0,0).
            var offset = Quaternion.Euler(0, 90 * (metaData & 3), 0) * Vector3.forward * direction;
            return offset;
        }

        public override Bounds GetSelectedBoundingBox(Vector3i position, byte metadata)
        {
            var offset = GetSecondBlockDirection(metadata);
            // The box is stretched toward the partner cell, 9/16 high. A negative offset moves
            // the box's lower corner back so it covers both cells.
            var size = new Vector3(1f + Mathf.Abs(offset.x), 9f / 16f, 1f + Mathf.Abs(offset.z));
            // For an offset of (-1,0,0), the size is (2, 0.5625, 1) and the centre is position +
            // (0, 0.28125, 0.5), so the box spans x from position-1 to position+1.
            var center = (Vector3) position + new Vector3(Mathf.Min(offset.x, 0f), 0f, Mathf.Min(offset.z, 0f)) + size / 2;
            return new Bounds(center, size);
        }

        public override byte GetVisibleFaces(BlockData blockData, Vector3i worldPos, out int vertexCount, byte initResult = 0)
        {
            byte result = 0;

            var localPos = Chunk.ToLocalPosition(worldPos);
            var chunkPosition = Chunk.ToChunkPosition(worldPos);
            var chunk = Map.GetChunk(chunkPosition);

            for (var i = 0; i < Vector3i.Directions.Length; i++)
            {
                // Top and bottom are always marked visible without a neighbour check. Bit i
                // corresponds to the i-th declared CubeFace value and to the i-th entry of
                // Vector3i.Directions.
                if ((CubeFace) Enum.GetValues(typeof(CubeFace)).GetValue(i) == CubeFace.Top
                    || (CubeFace) Enum.GetValues(typeof(CubeFace)).GetValue(i) == CubeFace.Bottom)
                {
                    result |= (byte) (1 << i);
                    continue;
                }
                // The face is rotated by the bed's facing before a neighbour is chosen, so the
                // test looks at the cell that side of the bed touches.
                var localFace = TransformFace((CubeFace) Enum.GetValues(typeof(CubeFace)).GetValue(i), GetDirection(blockData.Data));
                var dr = Vector3i.Directions[(int) localFace];
                var p = localPos + dr;
                BlockData neighbourBlock;
                // Neighbours inside the chunk's 16 by SIZE_Y by 16 range are read from the chunk;
                // the rest are read through the map.
                if ((p.X >= 0) && (p.X < 16) && (p.Y >= 0) && (p.Y < Chunk.SIZE_Y) && (p.Z >= 0) && (p.Z < 16))
                {
                    neighbourBlock = chunk.GetBlockData(p);
                }
                else
                {
                    neighbourBlock = Map.GetBlockData(worldPos + dr);
                }

                // A neighbour with id 255 leaves this face's bit unset.
                if (neighbourBlock.Id == 255)
                {
                    continue;
                }
                if (neighbourBlock.IsOpaque && !neighbourBlock.IsTransparent)
                {
                    continue;
                }
                // Faces next to another block with the same id, such as the partner cell, stay
                // hidden. A face shows only when a neighbour with a different id is non-opaque or
                // transparent.
                if (neighbourBlock.Id != blockData.Id)
                {
                    result |= (byte) (1 << i);
                }
            }
            // The vertex count is fixed at 20, whichever face bits are set.
            vertexCount = 20;
            return result;
        }

        /// <inheritdoc />
        public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory)
        {
            BlockBuilder = blockBuilderFactory.CreateBedBuilder();
            Vertices = BlockBuilder.Vertices;
        }

        public bool IsBlockHeadOfBed(byte metaData)
        {
            // Any value with bit 8 set counts as the head, for example 9 or 11.
            return (metaData & 8) > 0;
        }

        public override Vector3i? OnBlockActivated(IBlocksProcessService blocksProcessService, Vector3i position, BlockData blockData)
        {
            OnBlockClicked(position);
            // Notifies listeners, then returns the clicked position.
            return position;
        }

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            _front = atlasResources.GetBlockTextureRect("bed_front");
            _back = atlasResources.GetBlockTextureRect("bed_back");

            _left[0] = atlasResources.GetBlockTextureRect("bed_side_0");
            _left[1] = atlasResources.GetBlockTextureRect("bed_side_1");
            // The right side reuses the left texture with xMin and xMax swapped, which gives a
            // mirrored rect without a separate atlas entry.
            _right[0] = Rect.MinMaxRect(_left[0].xMax, _left[0].yMin, _left[0].xMin, _left[0].yMax);
            _right[1] = Rect.MinMaxRect(_left[1].xMax, _left[1].yMin, _left[1].xMin, _left[1].yMax);

            _up[0] = atlasResources.GetBlockTextureRect("bed_top_0");
            _up[1] = atlasResources.GetBlockTextureRect("bed_top_1");

            // The underside uses the spruce wood texture.
            _down = atlasResources.GetBlockTextureRect("wood_spruce");
        }

        public override CubeFace TransformFace(CubeFace localFace, CardinalDirections dir)
        {
            // Top and bottom don't depend on the facing.
            if (localFace == CubeFace.Top || localFace == CubeFace.Bottom)
            {
                return localFace;
            }

            // Front starts at 0 degrees, Right at 90, Back at 180 and Left at 270. The facing then
            // adds West 270, South 180 or East 90, and the sum modulo 360 picks the face. For
            // example, Right facing East gives 90+90=180, which is Front.
            var val = 0;
            if (localFace == CubeFace.Right)
            {
                val = 90;
            }
            else if (localFace == CubeFace.Back)
            {
                val = 180;
            }
            else if (localFace == CubeFace.Left)
            {
                val = 270;
            }

            switch (dir)
            {
                case CardinalDirections.West:
                    val += 270;
                    break;
                case CardinalDirections.South:
                    val += 180;
                    break;
                case CardinalDirections.East:
                    val += 90;
                    break;
            }

            val = val % 360;

            if (val == 0)
            {
                return CubeFace.Back;
            }
            if (val == 90)
            {
                return CubeFace.Left;
            }
            if (val == 180)
            {
                return CubeFace.Front;
            }
            if (val == 270)
            {
                return CubeFace.Right;
            }

            // Every sum is a multiple of 90 below 360, so one of the four checks above always
            // matches.
            return CubeFace.Front;
        }

        #endregion
    }
}
