/*
 * Models a thin trapdoor whose metadata packs a facing in its low two bits and a flat or upright
 * state in bit 0x4. GetMetadata writes the facing plus bit 0x8 on placement, and OnBlockActivated
 * flips 0x4. GetSelectedBoundingBox turns the metadata into a slab 0.1875 thick, either flat at
 * the top of the cell or standing against one side. GetTransformFace rotates model faces to the
 * direction they point in the world, and GetVisibleFaces uses that to pick the neighbour that can
 * hide each face. The collision boxes reuse the selection box.
 */
using Zenject;

using Planet.Service.Map;
using Planet.Tools;
using Planet.Tools.Map;
using UnityEngine;
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Builder;
using Planet.Model.Map.Block.Material;

namespace Planet.Model.Map.Block.Data
{
    public class TrapDoorBlock : DirectionalBlock
    {
        private Rect _bottom;

        private Rect _side;

        private Rect _top;

        /// <summary>
        /// The height of 0.1875 matches IconLocalYScale and the slab thickness in
        /// GetSelectedBoundingBox; InitBuilder builds Vertices from this size.
        /// </summary>
        protected override Vector3 DefaultSize => new Vector3(1f, 0.1875f, 1f);

        public override bool IsInteractive => true;

        public TrapDoorBlock(byte id, BlockMaterial material) : base(id, material)
        {
            IsCube = false;
            IconLocalYScale = 0.1875f;
            IsTransparent = true;
            LightOpacity = 0;
        }

        public Vector3i GetAlphaCoords(CubeFace face, byte metaData)
        {
            // In upright states (bit 0x4 set), values 4 and 6 zero the left and right faces, while
            // 5 and 7 zero the front and back faces. In flat states, the top and bottom faces are
            // zeroed. All other faces get their Vector3i.Directions entry.
            switch (metaData & 7)
            {
                case 4:
                case 6:
                    if (face == CubeFace.Right || face == CubeFace.Left)
                        return Vector3i.Zero;
                    break;
                case 5:
                case 7:
                    if (face == CubeFace.Front || face == CubeFace.Back)
                        return Vector3i.Zero;
                    break;
            }
            if ((metaData & 4) == 0)
            {
                if (face == CubeFace.Top || face == CubeFace.Bottom)
                    return Vector3i.Zero;
            }
            return Vector3i.Directions[(int) face];
        }

        public override Bounds[] GetCollisionBoundingBoxes(Vector3i position, byte metadata)
        {
            // Colliders follow the current flat or upright selection box, so toggling bit 0x4 also
            // changes what blocks movement.
            return new[] {GetSelectedBoundingBox(position, metadata)};
        }

        public override CardinalDirections GetDirection(int direction)
        {
            // Only the low two bits matter, so 9 (North plus 0x8) and 13 both still give North.
            switch (direction & 3)
            {
                case 1:
                    return CardinalDirections.North;
                case 3:
                    return CardinalDirections.South;
                case 2:
                    return CardinalDirections.East;
                case 0:
                    return CardinalDirections.West;
            }
            return CardinalDirections.North;
        }

        public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North,
            byte metadata = 0)
        {
            switch (face)
            {
                case CubeFace.Front:
                case CubeFace.Back:
                case CubeFace.Right:
                case CubeFace.Left:
                    return _side;
                case CubeFace.Top:
                    return _top;
                case CubeFace.Bottom:
                    return _bottom;
            }

            // This line is reached only for a value outside the six listed faces.
            return new Rect(0, 0, 0, 0);
        }

        public override BlockMetadata GetMetadata(CardinalDirections direction, Vector3i cursorPos)
        {
            var metadata = new BlockMetadata();
            switch (direction)
            {
                case CardinalDirections.East:
                    metadata.DataLo = 2;
                    break;
                case CardinalDirections.West:
                    metadata.DataLo = 0;
                    break;
                case CardinalDirections.South:
                    metadata.DataLo = 3;
                    break;
                case CardinalDirections.North:
                    metadata.DataLo = 1;
                    break;
                default:
                    metadata.DataLo = 2;
                    break;
            }
            // Bit 0x8 is set on every placed trapdoor; for example, North yields 1 | 8 = 9. Bit
            // 0x4 starts clear, so a new trapdoor lies flat.
            metadata.DataLo |= 8;
            return metadata;
        }

        public override Bounds GetSelectedBoundingBox(Vector3i position, byte metadata)
        {
            var boundingVolume = new Bounds();
            Vector3 min, max;
            // Example: 9 has bit 0x4 clear and gets the flat box from y 0.8125 to 1. After
            // activation, 13 has the bit set, 13 & 3 = 1, and it gets the box from z 0 to 0.1875.
            if ((metadata & 4) == 4)
                switch (metadata & 3)
                {
                    case 3:
                        {
                            min = new Vector3(0f, 0f, 0.8125f);
                            max = Vector3.one;
                        }
                        break;
                    case 1:
                        {
                            min = Vector3.zero;
                            max = new Vector3(1f, 1f, 0.1875f);
                        }
                        break;
                    case 0:
                        {
                            min = new Vector3(0.8125f, 0f, 0f);
                            max = Vector3.one;
                        }
                        break;
                    case 2:
                        {
                            min = Vector3.zero;
                            max = new Vector3(0.1875f, 1f, 1f);
                        }
                        break;
                    default:
                        return base.GetSelectedBoundingBox(position, metadata);
                }
            else
            {
                min = new Vector3(0, 0.8125f, 0);
                max = Vector3.one;
            }
            boundingVolume.SetMinMax(min + position, max + position);
            return boundingVolume;
        }

        public CubeFace GetTransformFace(CubeFace face, BlockData blockData)
        {
            var direction = GetDirection(blockData.Data);
            var visFace = TransformFace(face, direction);
            // In upright states, the front, top, back and bottom faces are remapped by hand,
            // overriding TransformFace. Left and right faces, and every face in the flat state,
            // keep the rotated result.
            if ((blockData.Data & 4) == 4)
                switch (blockData.Data & 7)
                {
                    case 5:
                    case 7:
                        switch (face)
                        {
                            case CubeFace.Front:
                                return CubeFace.Bottom;
                            case CubeFace.Top:
                                return CubeFace.Front;
                            case CubeFace.Back:
                                return CubeFace.Top;
                            case CubeFace.Bottom:
                                return CubeFace.Back;
                        }
                        break;
                    case 4:
                    case 6:
                        switch (face)
                        {
                            case CubeFace.Front:
                                return CubeFace.Bottom;
                            case CubeFace.Top:
                                return CubeFace.Left;
                            case CubeFace.Back:
                                return CubeFace.Top;
                            case CubeFace.Bottom:
                                return CubeFace.Right;
                        }
                        break;
                }
            return visFace;
        }

        public override byte GetVisibleFaces(BlockData blockData, Vector3i worldPos, out int vertexCount,
            byte initResult = 0)
        {
            // Bits 0x10 and 0x20 are preset, so those two faces are never tested. vertexCount
            // starts at 8 to cover them, and each further visible face adds 4.
            var result = (byte) (initResult | 0x30);
            Vector3i localPos = Chunk.ToLocalPosition(worldPos);
            Vector2i chunkPos = Chunk.ToChunkPosition(worldPos);
            var chunk = Map.GetChunk(chunkPos);
            vertexCount = 8;
            var values = System.Enum.GetValues(typeof(CubeFace));
            for (int i = 0; i < values.Length; ++i)
            {
                var flag = (byte) (1 << i);
                if ((result & flag) == flag) continue;

                BlockData neighborBlockData;
                // The face bit uses the model face i, while the neighbour is looked up in the
                // direction that face points after GetTransformFace.
                var face = GetTransformFace((CubeFace) i, blockData);
                var neighborLocPos = localPos + Vector3i.Directions[(int) face];
                // The chunk is read directly when the neighbour lies inside it (16 by Chunk.SIZE_Y
                // by 16); otherwise the map resolves the neighbour by world position.
                if (neighborLocPos.X >= 0 && neighborLocPos.X < 16 &&
                    neighborLocPos.Y >= 0 && neighborLocPos.Y < Chunk.SIZE_Y &&
                    neighborLocPos.Z >= 0 && neighborLocPos.Z < 16)
                {
                    neighborBlockData = chunk.GetBlockData(neighborLocPos.X, neighborLocPos.Y, neighborLocPos.Z);
                }
                else
                {
                    var neighborWorldPos = worldPos + Vector3i.Directions[(int) face];
                    neighborBlockData = Map.GetBlockData(neighborWorldPos.X, neighborWorldPos.Y, neighborWorldPos.Z);
                }

                // A neighbour with id 0xFF sets flag 0x80 instead of the face bit and adds no
                // vertices.
                if (neighborBlockData.Id == 0xFF)
                {
                    result |= 0x80;
                    continue;
                }
                // Opaque, non-transparent neighbours and identical trapdoors (same id and data)
                // hide the face; any other neighbour exposes it. For example, two exposed tested
                // faces leave vertexCount at 16.
                if (neighborBlockData.IsOpaque && !neighborBlockData.IsTransparent) continue;

                if (neighborBlockData.Id == blockData.Id && neighborBlockData.Data == blockData.Data) continue;

                result |= flag;
                vertexCount += 4;
            }
            return result;
        }

        public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory)
        {
            BlockBuilder = blockBuilderFactory.CreateTrapBlockBuilder();
            // Vertices must be set after the builder is created, since Bounds2Vertices is called
            // on it.
            Vertices = BlockBuilder.Bounds2Vertices(DefaultSize);
        }

        public override bool IsPlacedRelativePlayer() => false;

        public override Vector3i? OnBlockActivated(IBlocksProcessService blocksProcessService, Vector3i position,
            BlockData blockData)
        {
            // Flips only bit 0x4, so the facing and bit 0x8 are kept: 9 becomes 13, and 13 becomes
            // 9 again.
            blockData.Data = (byte)(blockData.Data ^ 0x4);
            blocksProcessService.PutBlockData(blockData.Id, blockData.Data, position, false, false, null);
            return position;
        }

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            var tex = "wood";
            // Id 167 loads trapdoor_iron and any other id loads trapdoor_wood. Top and bottom
            // share that rect, and the sides use it after Scale(0.1875f, 0.1f).
            if (Id == 167) tex = "iron";
            _top = atlasResources.GetBlockTextureRect("trapdoor_" + tex);
            _bottom = atlasResources.GetBlockTextureRect("trapdoor_" + tex);
            _side = atlasResources.GetBlockTextureRect("trapdoor_" + tex).Scale(0.1875f, 0.1f);
        }
    }
}
