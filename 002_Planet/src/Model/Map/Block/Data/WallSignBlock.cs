/*
 * Implements a sign fixed to the side of a solid cube, with its facing stored as metadata values 2
 * to 5. GetMetadata writes the facing, GetDirection decodes it, and GetOffset and
 * GetSelectedBoundingBox use it to place a thin, half-height panel against the supporting block.
 * Activating the sign rewrites the block with an optional sign entity holding the entered text.
 * OnNeighborBlockChange breaks the sign when the block it hangs on becomes empty.
 */
using protocol;
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Builder;
using Planet.Model.Map.Block.Material;
using Planet.Service.Map;
using Planet.Tools;
using Planet.Tools.Map;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

namespace Planet.Model.Map.Block.Data
{
    public class WallSignBlock : AsymmetricBlock
    {
        private Rect _frontTexture;
        private Rect _sideTexture;
        private Rect _topTexture;

        /// <summary>
        /// The panel measures 1 by 0.5 by 0.083. InitBuilder turns this size into vertices, and the
        /// 0.083 depth matches the scale used for the side and top textures.
        /// </summary>
        protected override Vector3 DefaultSize => new(1f, 0.5f, 0.083f);

        public WallSignBlock(byte id, BlockMaterial material)
            : base(id, material)
        {
            IsCube = false;
            IsTransparent = true;
            LightOpacity = 0;
        }

        /// <summary>
        /// Only side faces of a solid cube other than id 60 are accepted.
        /// </summary>
        public override bool CanBePlaced(CardinalDirections side, Vector3i hitPosition)
        {
            var isCorrectSide = side != CardinalDirections.Bottom && side != CardinalDirections.Top;
            var targetBlock = Map.GetBlock(hitPosition.X, hitPosition.Y, hitPosition.Z);
            var isCorrectTargetBlock = targetBlock is { IsSolid: true, Id: not 60, IsCube: true };

            return isCorrectSide && isCorrectTargetBlock && base.CanBePlaced(side, hitPosition);
        }

        public override Bounds[] GetCollisionBoundingBoxes(Vector3i position, byte metadata)
        {
            return new Bounds[0];
        }

        /// <summary>
        /// Any value outside 2 to 5, including 0, decodes as North, the same as 2.
        /// </summary>
        public override CardinalDirections GetDirection(int direction)
        {
            switch (direction)
            {
                case 2:
                    return CardinalDirections.North;
                case 3:
                    return CardinalDirections.South;
                case 4:
                    return CardinalDirections.East;
                case 5:
                    return CardinalDirections.West;
                default:
                    return CardinalDirections.North;
            }
        }

        /// <summary>
        /// Front and back use the half-height texture, left and right use a 0.083-wide strip, and
        /// top and bottom use a 0.083-tall strip.
        /// </summary>
        public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North, byte metadata = 0)
        {
            switch (face)
            {
                case CubeFace.Back:
                case CubeFace.Front:
                    return _frontTexture;
                case CubeFace.Right:
                case CubeFace.Left:
                    return _sideTexture;
                case CubeFace.Top:
                case CubeFace.Bottom:
                    return _topTexture;
                default:
                    return base.GetFace(face, dir, metadata);
            }
        }

        /// <summary>
        /// The stored facing is the opposite of the clicked side: South gives 2 (North), North
        /// gives 3 (South), West gives 4 (East) and East gives 5 (West). Top and bottom leave
        /// DataLo at its default, but CanBePlaced rejects those sides.
        /// </summary>
        public override BlockMetadata GetMetadata(CardinalDirections direction, Vector3i cursorPos)
        {
            BlockMetadata metadata = new();

            switch (direction)
            {
                case CardinalDirections.South:
                    metadata.DataLo = 2;
                    break;
                case CardinalDirections.North:
                    metadata.DataLo = 3;
                    break;
                case CardinalDirections.West:
                    metadata.DataLo = 4;
                    break;
                case CardinalDirections.East:
                    metadata.DataLo = 5;
                    break;
            }

            return metadata;
        }

        /// <summary>
        /// A y of 0.25 lifts the half-height panel to the middle of the cell, matching the 0.25 to
        /// 0.75 selection box. The values 0.897 and 0.103 equal 1 - 0.103 and push the panel
        /// against the supporting side.
        /// </summary>
        public override Vector3 GetOffset(byte metaData, Vector3i position)
        {
            switch (GetDirection(metaData))
            {
                case CardinalDirections.North:
                    return new Vector3(0f, 0.25f, 0.897f);
                case CardinalDirections.South:
                    return new Vector3(1f, 0.25f, 0.103f);
                case CardinalDirections.West:
                    return new Vector3(0.103f, 0.25f, 0f);
                case CardinalDirections.East:
                    return new Vector3(0.897f, 0.25f, 1f);
                default:
                    return base.GetOffset(metaData, position);
            }
        }

        /// <summary>
        /// Each box is 1/8 thick, spans the full width and covers heights 0.25 to 0.75, against the
        /// side the sign hangs on.
        /// </summary>
        public override Bounds GetSelectedBoundingBox(Vector3i position, byte metadata)
        {
            Bounds boundingBox = new Bounds();

            switch (GetDirection(metadata))
            {
                case CardinalDirections.North:
                    var min_0 = new Vector3(0f, 0.25f, 0.875f);
                    var max_0 = new Vector3(1f, 0.75f, 1f);
                    boundingBox.SetMinMax(min_0 + position, max_0 + position);
                    break;
                case CardinalDirections.South:
                    var min_1 = new Vector3(0f, 0.25f, 0f);
                    var max_1 = new Vector3(1f, 0.75f, 0.125f);
                    boundingBox.SetMinMax(min_1 + position, max_1 + position);
                    break;
                case CardinalDirections.West:
                    var min_2 = new Vector3(0f, 0.25f, 0f);
                    var max_2 = new Vector3(0.125f, 0.75f, 1f);
                    boundingBox.SetMinMax(min_2 + position, max_2 + position);
                    break;
                case CardinalDirections.East:
                    var min_3 = new Vector3(0.875f, 0.25f, 0f);
                    var max_3 = new Vector3(1f, 0.75f, 1f);
                    boundingBox.SetMinMax(min_3 + position, max_3 + position);
                    break;
                default:
                    return base.GetSelectedBoundingBox(position, metadata);
            }

            return boundingBox;
        }

        public override byte GetVisibleFaces(
            BlockData blockData,
            Vector3i worldPos,
            out int vertexCount,
            byte initResult = 0)
        {
            // 51 is 0b110011, which sets bits 1, 2, 16 and 32 in the mask before the base
            // implementation runs. The base call also supplies vertexCount.
            var bit = (byte)(initResult | 51);

            bit = base.GetVisibleFaces(blockData, worldPos, out vertexCount, bit);
            return bit;
        }

        public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory)
        {
            BlockBuilder = blockBuilderFactory.CreateWallSignBuilder();
            // The vertices come from DefaultSize through Bounds2Vertices, not from the builder.
            Vertices = Planet.Model.Map.Block.Builder.BlockBuilder.Bounds2Vertices(DefaultSize);
        }

        public override bool IsPlacedRelativePlayer()
        {
            return false;
        }

        /// <summary>
        /// Text that is empty or only whitespace, such as "  ", produces no entity. In every case
        /// the block is written back with its current data, both flags set, and whatever entity was
        /// built; null is returned.
        /// </summary>
        public override Vector3i? OnBlockActivated(IBlocksProcessService blocksProcessService, Vector3i position, BlockData blockData, CardinalDirections playerDirection, string text)
        {
            pBlockEntity entity = null;

            if (!string.IsNullOrEmpty(text) && !string.IsNullOrEmpty(text.Trim()))
            {
                entity = new pBlockEntity
                {
                    type = pBlockEntityType.SIGN,
                    sign = new pSign
                    {
                        title = text
                    }
                };
            }

            blocksProcessService.PutBlockData(Id, blockData.Data, position, true, true, entity);
            return null;
        }

        public override void OnNeighborBlockChange(
            IBlocksProcessService blockProcessService,
            Vector3i position,
            Vector3i direction)
        {
            if (direction == Vector3i.Up || direction == Vector3i.Down)
            {
                return;
            }

            // Horizontal changes only. position is moved onto the sign, and the cell one step
            // along the decoded facing is treated as its support; if that cell is empty, the sign
            // breaks without an event.
            position += direction;
            var metadata = Map.GetBlockData(position).Metadata;
            var dir = GetDirection(metadata);

            Vector3i neighbourPosition = position + (Vector3i)dir;
            var block = Map.GetBlock(neighbourPosition.X, neighbourPosition.Y, neighbourPosition.Z);

            if (block == null)
            {
                BreakBlock(blockProcessService, position, null, false);
            }
        }

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            base.RegisterTexture(atlasResources);

            // All three rects are scaled from the same texture rect, so they only change together.
            _frontTexture = EnhancedMath.Scale(atlasResources.GetBlockTextureRect(TextureName), 1f, 0.5f);
            _sideTexture = EnhancedMath.Scale(atlasResources.GetBlockTextureRect(TextureName), 0.083f, 0.5f);
            _topTexture = EnhancedMath.Scale(atlasResources.GetBlockTextureRect(TextureName), 1f, 0.083f);
        }
    }
}
