/*
 * Implements vines that cling to the vertical sides of solid cubes, with one metadata bit for each
 * supporting side. Bits 1, 2, 4 and 8 are the sides and bit 16 records a solid cube above, all set
 * by GetMetadata at placement. GetVisibleFaces maps those bits to mesh faces. BreakBlock and
 * OnNeighborBlockChange clear a side bit when its support disappears, rewrite the vine, and break
 * it once no bits remain, so a column can come apart downward. Every vine is tinted with the
 * default foliage color from the biome color service.
 */
using Planet.Enums;
using EnhancedMath = Planet.Tools.EnhancedMath;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Builder;
using Planet.Model.Map.Block.Material;
using Planet.Service.Map;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Data
{
    public class VinesBlock : Block
    {
        private readonly IBiomeColorService _biomeColorService;
        private Rect _texture;

        /// <summary>
        /// The default size is one cell wide and tall and 1/16 thick.
        /// </summary>
        protected override Vector3 DefaultSize => new(1f, 1f, 1f / 16);

        public VinesBlock(byte id, IBiomeColorService biomeColorService)
            : base(id, BlockMaterial.Vines)
        {
            IsCube = false;
            IsTransparent = true;
            LightOpacity = 0;
            _biomeColorService = biomeColorService;
        }

        /// <summary>
        /// Before this vine breaks, the vine directly below (if there is one) is checked again.
        /// Each side bit it carries is tested against the block at its position minus that bit's
        /// offset, and the bit is cleared when that block is not a solid cube. Bit 16 is not tested
        /// here, so a vine below that has bit 16 set always survives this step.
        /// </summary>
        public override void BreakBlock(IBlocksProcessService blockProcessService, Vector3i position, float? particlesLight = null, bool sendEvent = true)
        {
            var neighbourPosition = position + Vector3i.Down;

            var blockData = Map.GetBlockData(neighbourPosition.X, neighbourPosition.Y, neighbourPosition.Z);
            var block = Map.GetBlock(blockData.Id);
            var metadata = blockData.Metadata;

            var newMetaData = metadata;

            if (block != null && block.Id == Id)
            {
                // The loop visits i = 1, 2, 4 and 8, the four side bits.
                for (var i = 1; i < 16; i <<= 1)
                {
                    if ((metadata & i) == i)
                    {
                        Vector3i offset = Vector3i.Zero;
                        switch (i)
                        {
                            case 1:
                                offset = Vector3i.Back;
                                break;
                            case 2:
                                offset = Vector3i.Right;
                                break;
                            case 4:
                                offset = Vector3i.Forward;
                                break;
                            case 8:
                                offset = Vector3i.Left;
                                break;
                        }

                        // The support for a side bit lies at the vine's position minus that bit's
                        // offset; for example, bit 4 maps to Forward, so its support is one step
                        // back.
                        var newPosition = neighbourPosition - offset;
                        block = Map.GetBlock(newPosition.X, newPosition.Y, newPosition.Z);

                        if (block is not { IsCube: true, IsSolid: true })
                        {
                            newMetaData ^= (byte)i;
                        }
                    }
                }

                // The lower vine is broken through this same override, so it checks the vine below
                // it in turn, and the breaking cascades down the column.
                if (newMetaData == 0)
                {
                    BreakBlock(blockProcessService, neighbourPosition, null, false);
                }
                else if (newMetaData != metadata)
                {
                    // The block data is written again only when a bit actually changed, which
                    // avoids a needless update.
                    blockProcessService.PutBlockData(
                        Id,
                        newMetaData,
                        neighbourPosition,
                        false,
                        false,
                        null);
                }
            }

            base.BreakBlock(blockProcessService, position, particlesLight, sendEvent);
        }

        /// <summary>
        /// The target must be a non-transparent cube other than id 44, and top and bottom faces are
        /// refused.
        /// </summary>
        public override bool CanBePlaced(CardinalDirections side, Vector3i hitPosition)
        {
            var isCorrectSide = side != CardinalDirections.Bottom && side != CardinalDirections.Top;
            var targetBlock = Map.GetBlock(hitPosition.X, hitPosition.Y, hitPosition.Z);
            var isCorrectTargetBlock = targetBlock is { IsCube: true, IsTransparent: false, Id: not 44 };

            return isCorrectSide && isCorrectTargetBlock && base.CanBePlaced(side, hitPosition);
        }

        public override Vector3i GetAlphaCoords(CubeFace face)
        {
            return Vector3i.Zero;
        }

        public override Bounds[] GetCollisionBoundingBoxes(Vector3i position, byte metadata)
        {
            return new Bounds[0];
        }

        /// <summary>
        /// The color is the same for every metadata value.
        /// </summary>
        public override Color GetColor(byte metadata)
        {
            return _biomeColorService.GetDefaultFoliageColor();
        }

        /// <summary>
        /// Only single-bit values map to a direction, so combined values such as 5 (1 | 4) give
        /// None.
        /// </summary>
        public override CardinalDirections GetDirection(int direction)
        {
            return direction switch
            {
                4 => CardinalDirections.South,
                1 => CardinalDirections.North,
                2 => CardinalDirections.West,
                8 => CardinalDirections.East,
                _ => CardinalDirections.None,
            };
        }

        /// <summary>
        /// The bottom face gets an empty rect; every other face uses the vine texture.
        /// </summary>
        public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North, byte metadata = 0)
        {
            if (face == CubeFace.Bottom)
            {
                return new();
            }

            return _texture;
        }

        /// <summary>
        /// Bit 16 is set when a solid cube sits one level above the cell one step from cursorPos
        /// along direction. Then exactly one side bit is added: East 2, West 8, South 1, North 4.
        /// Top and bottom add no side bit.
        /// </summary>
        public override BlockMetadata GetMetadata(CardinalDirections direction, Vector3i cursorPos)
        {
            BlockMetadata metadata = new();
            var blockPos = cursorPos + (Vector3i)direction + Vector3i.Up;
            var block = Map.GetBlock(blockPos.X, blockPos.Y, blockPos.Z);

            if (block is { IsCube: true, IsSolid: true })
            {
                metadata.DataLo |= 16;
            }

            switch (direction)
            {
                case CardinalDirections.East:
                    metadata.DataLo |= 2;
                    break;
                case CardinalDirections.West:
                    metadata.DataLo |= 8;
                    break;
                case CardinalDirections.South:
                    metadata.DataLo |= 1;
                    break;
                case CardinalDirections.North:
                    metadata.DataLo |= 4;
                    break;
            }

            return metadata;
        }

        public override Rect GetPreviewFace(CubeFace face, byte metaData = 0)
        {
            return _texture;
        }

        public override Bounds GetSelectedBoundingBox(Vector3i position, byte metadata)
        {
            Bounds boundingBox = new Bounds();
            // Bit 16 is masked off first so that a vine with a block above still resolves. Only
            // single-side vines get a thin 1/16 box; vines attached to several sides fall through
            // to the base box.
            switch (GetDirection(metadata & (~0x10)))
            {
                case CardinalDirections.East:
                    var min_0 = new Vector3(0.9375f, 0f, 0f);
                    var max_0 = Vector3.one;
                    boundingBox.SetMinMax(min_0 + position, max_0 + position);
                    break;
                case CardinalDirections.West:
                    var min_1 = Vector3.zero;
                    var max_1 = new Vector3(0.0625f, 1f, 1f);
                    boundingBox.SetMinMax(min_1 + position, max_1 + position);
                    break;
                case CardinalDirections.South:
                    var min_2 = Vector3.zero;
                    var max_2 = new Vector3(1f, 1f, 0.0625f);
                    boundingBox.SetMinMax(min_2 + position, max_2 + position);
                    break;
                case CardinalDirections.North:
                    var min_3 = new Vector3(0f, 0f, 0.9375f);
                    var max_3 = Vector3.one;
                    boundingBox.SetMinMax(min_3 + position, max_3 + position);
                    break;
                default:
                    return base.GetSelectedBoundingBox(position, metadata);
            }

            return boundingBox;
        }

        /// <summary>
        /// Incoming bits are kept, and each metadata bit adds one face and 4 vertices. The side
        /// bits map 1 to 1, 2 to 8, 4 to 2 and 8 to 4, while bit 16 stays 16. For example, metadata
        /// 3 gives mask 9 and 8 vertices when initResult is 0. vertexCount counts only the faces
        /// added from metadata.
        /// </summary>
        public override byte GetVisibleFaces(
            BlockData blockData,
            Vector3i worldPos,
            out int vertexCount,
            byte initResult = 0)
        {
            var metadata = blockData.Metadata;
            vertexCount = 0;

            if ((metadata & 1) == 1)
            {
                initResult |= 1;
                vertexCount += 4;
            }

            if ((metadata & 2) == 2)
            {
                initResult |= 8;
                vertexCount += 4;
            }

            if ((metadata & 4) == 4)
            {
                initResult |= 2;
                vertexCount += 4;
            }

            if ((metadata & 8) == 8)
            {
                initResult |= 4;
                vertexCount += 4;
            }

            if ((metadata & 16) == 16)
            {
                initResult |= 16;
                vertexCount += 4;
            }

            // 223 is 0xDF, which clears bit 32 whether it came from initResult or not.
            initResult &= 223;

            return initResult;
        }

        public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory)
        {
            BlockBuilder = blockBuilderFactory.CreateVinesBuilder();
            Vertices = BlockBuilder.Vertices;
        }

        public override bool IsPlacedRelativePlayer()
        {
            return false;
        }

        /// <summary>
        /// position is the changed cell and position + direction is the vine. A change from below
        /// the vine (direction Up) is ignored.
        /// </summary>
        public override void OnNeighborBlockChange(IBlocksProcessService blockProcessService, Vector3i position, Vector3i direction)
        {
            if (direction == Vector3i.Up)
            {
                return;
            }

            var neighbourPosition = position + direction;
            var abovePosition = neighbourPosition + Vector3i.Up;

            var metadata = Map.GetBlockData(neighbourPosition).Metadata;
            var block = Map.GetBlock(position.X, position.Y, position.Z);
            var blockData = Map.GetBlockData(abovePosition);
            var newMetaData = metadata;

            // The vine reacts only when the changed cell is now empty.
            if (block == null)
            {
                // Each direction maps to the bit of the side that lay toward the changed cell.
                // Down maps to bit 16, because in that case the changed cell is the one above the
                // vine.
                var index = 0;
                if (direction == Vector3i.Forward)
                {
                    index = 4;
                }
                else if (direction == Vector3i.Back)
                {
                    index = 1;
                }
                else if (direction == Vector3i.Left)
                {
                    index = 8;
                }
                else if (direction == Vector3i.Right)
                {
                    index = 2;
                }
                else if (direction == Vector3i.Down)
                {
                    index = 16;
                }

                if (index != 0 && (metadata & index) == index)
                {
                    // A side bit is kept when the block above the vine is a vine carrying the same
                    // bit, so a vine can hang from one above it. Bit 16 is always cleared. For
                    // example, metadata 4 with air above drops to 0 and the vine breaks.
                    if (direction == Vector3i.Down || blockData.Id != Id || (blockData.Id == Id && (blockData.Metadata & index) == 0))
                    {
                        newMetaData = (byte)(metadata ^ index);
                    }
                }

                if (newMetaData == 0)
                {
                    BreakBlock(blockProcessService, neighbourPosition, null, false);
                }
                else if (newMetaData != metadata)
                {
                    blockProcessService.PutBlockData(Id, newMetaData, neighbourPosition, false, false, null);
                }
            }
        }

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            _texture = atlasResources.GetBlockTextureRect(TextureName);
        }
    }
}
