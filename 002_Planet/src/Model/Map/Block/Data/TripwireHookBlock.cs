/*
 * Defines a tripwire hook that hangs on the side of a block and acts as a redstone power source.
 * GetMetadata turns the side it was placed on into a two-bit orientation. GetDirection,
 * GetSelectedBoundingBox and GetStrongPower decode that orientation from the low two bits. Bit 8
 * of the metadata is the active flag, which switches the output between 0 and 15. GetFace cuts
 * sub-rectangles out of the wood and hook atlas rects that RegisterTexture stores.
 * OnNeighborBlockChange breaks the hook when the block it hangs on becomes empty.
 */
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
    public class TripwireHookBlock : AsymmetricBlock
    {
        /// <summary>
        /// Atlas rect of the "wood" texture, used for the plank part of the model and for crash
        /// particles; it is only filled once RegisterTexture has run.
        /// </summary>
        private Rect _baseTexture;
        private Rect _tripwireHookTexture;

        public override bool IsInteractive => true;

        /// <summary>
        /// Marks the hook as a transparent non-cube that blocks no light and can supply redstone
        /// power.
        /// </summary>
        public TripwireHookBlock(byte id, BlockMaterial material)
            : base(id, material)
        {
            IsCube = false;
            IsTransparent = true;
            LightOpacity = 0;
            CanProvidePower = true;
        }

        /// <summary>
        /// Top and bottom faces are rejected, and the clicked block must exist and be a solid cube
        /// whose material blocks movement; only then are the base class rules consulted.
        /// </summary>
        public override bool CanBePlaced(CardinalDirections side, Vector3i hitPosition)
        {
            if (side == CardinalDirections.Bottom || side == CardinalDirections.Top)
            {
                return false;
            }

            var targetBlock = Map.GetBlock(hitPosition);
            var b = targetBlock != null && targetBlock.IsSolid && targetBlock.IsCube && targetBlock.Material.BlocksMovement;

            return b && base.CanBePlaced(side, hitPosition);
        }

        /// <summary>
        /// No collision boxes, so entities pass through the hook.
        /// </summary>
        public override Bounds[] GetCollisionBoundingBoxes(Vector3i position, byte metadata)
        {
            return new Bounds[0];
        }

        public override Vector2 GetCrashParticleFace(byte metaData = 0)
        {
            return _baseTexture.position;
        }

        /// <summary>
        /// Only the low two bits are read, so the active flag is ignored; for example metadata 9
        /// gives 9 &amp; 3 = 1, which is East. The default branch cannot be reached because the
        /// mask yields only 0 to 3.
        /// </summary>
        public override CardinalDirections GetDirection(int direction)
        {
            switch (direction & 3)
            {
                case 0:
                    return CardinalDirections.South;
                case 1:
                    return CardinalDirections.East;
                case 2:
                    return CardinalDirections.North;
                case 3:
                    return CardinalDirections.West;
                default:
                    return CardinalDirections.North;
            }
        }

        /// <summary>
        /// Here dir selects a part of the model rather than a world heading. North gives the wooden
        /// base pieces, Top and Bottom give hook pieces, and any other value gives a small strip of
        /// the hook texture. Each piece scales a full texture rect by fractions and then translates
        /// it.
        /// </summary>
        public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North, byte metadata = 0)
        {
            switch (dir)
            {
                case CardinalDirections.North:
                    return face switch
                    {
                        CubeFace.Top => EnhancedMath.Translate(EnhancedMath.Scale(_baseTexture, 0.25f, 0.125f), 12f, 24f),
                        CubeFace.Bottom => EnhancedMath.Translate(EnhancedMath.Scale(_baseTexture, 0.25f, 0.125f), 12f, 4f),
                        CubeFace.Right => EnhancedMath.Translate(EnhancedMath.Scale(_baseTexture, 0.125f, 0.5f), 20f, 8f),
                        CubeFace.Left => EnhancedMath.Translate(EnhancedMath.Scale(_baseTexture, 0.125f, 0.5f), 8f, 8f),
                        _ => EnhancedMath.Translate(EnhancedMath.Scale(_baseTexture, 0.25f, 0.5f), 12f, 8f),
                    };
                case CardinalDirections.Top:
                    return face switch
                    {
                        CubeFace.Right or CubeFace.Left or CubeFace.Top or CubeFace.Bottom => EnhancedMath.Translate(EnhancedMath.Scale(_tripwireHookTexture, 0.125f, 0.3125f), 14f, 0f),
                        _ => EnhancedMath.Translate(EnhancedMath.Scale(_tripwireHookTexture, 0.125f, 0.125f), 14f, 10f),
                    };
                case CardinalDirections.Bottom:
                    return face switch
                    {
                        CubeFace.Top or CubeFace.Bottom => EnhancedMath.Translate(EnhancedMath.Scale(_tripwireHookTexture, 0.375f, 0.375f), 10f, 14f),
                        _ => EnhancedMath.Translate(EnhancedMath.Scale(_tripwireHookTexture, 0.375f, 0.0625f), 10f, 14f),
                    };
                default:
                    return EnhancedMath.Translate(EnhancedMath.Scale(_tripwireHookTexture, 0.125f, 0.0625f), 14f, 16f);
            }
        }

        /// <summary>
        /// The stored value decodes to the side opposite the one clicked: East gives 3 (West),
        /// North gives 0 (South), West gives 1 (East), and South or any other side gives 2 (North).
        /// </summary>
        public override BlockMetadata GetMetadata(CardinalDirections direction, Vector3i cursorPos)
        {
            switch (direction)
            {
                case CardinalDirections.East:
                    return new()
                    {
                        DataLo = 3
                    };
                case CardinalDirections.North:
                    return new()
                    {
                        DataLo = 0
                    };
                case CardinalDirections.West:
                    return new()
                    {
                        DataLo = 1
                    };
                default:
                    return new()
                    {
                        DataLo = 2
                    };
            }
        }

        /// <summary>
        /// Every face of the preview shows the whole hook texture.
        /// </summary>
        public override Rect GetPreviewFace(CubeFace face, byte metaData = 0)
        {
            return _tripwireHookTexture;
        }

        /// <summary>
        /// Only bit 8 matters: metadata 10 yields 15 and metadata 2 yields 0.
        /// </summary>
        public override int GetRedstoneStrength(byte metadata = 0)
        {
            if ((metadata & 8) != 8)
            {
                return 0;
            }

            return 15;
        }

        /// <summary>
        /// Each orientation gives a box 0.375 by 0.625 by 0.375 set against one side of the cell,
        /// from height 0.0625 to 0.6875. The default branch is unreachable after masking with 3.
        /// </summary>
        public override Bounds GetSelectedBoundingBox(Vector3i position, byte metadata)
        {
            Bounds boundingBox = new Bounds();
            switch (metadata & 3)
            {
                case 0:
                    var min_0 = new Vector3(0.3125f, 0.0625f, 0f);
                    var max_0 = new Vector3(0.6875f, 0.6875f, 0.375f);
                    boundingBox.SetMinMax(min_0 + position, max_0 + position);
                    break;
                case 1:
                    var min_2 = new Vector3(0.625f, 0.0625f, 0.3125f);
                    var max_2 = new Vector3(1f, 0.6875f, 0.6875f);
                    boundingBox.SetMinMax(min_2 + position, max_2 + position);
                    break;
                case 2:
                    var min_1 = new Vector3(0.3125f, 0.0625f, 0.625f);
                    var max_1 = new Vector3(0.6875f, 0.6875f, 1f);
                    boundingBox.SetMinMax(min_1 + position, max_1 + position);
                    break;
                case 3:
                    var min_3 = new Vector3(0f, 0.0625f, 0.3125f);
                    var max_3 = new Vector3(0.375f, 0.6875f, 0.6875f);
                    boundingBox.SetMinMax(min_3 + position, max_3 + position);
                    break;
                default:
                    return base.GetSelectedBoundingBox(position, metadata);
            }

            return boundingBox;
        }

        /// <summary>
        /// Reads the hook's stored metadata from the map rather than taking it as a parameter. It
        /// returns 15 only when the hook is active and the queried direction equals the Inverse()
        /// of its decoded orientation; every other direction gets 0.
        /// </summary>
        public override int GetStrongPower(Vector3i position, CardinalDirections direction)
        {
            var metadata = Map.GetBlockData(position).Metadata;
            if (GetRedstoneStrength(metadata) == 0)
            {
                return 0;
            }

            if (GetDirection((int)metadata).Inverse() != direction)
            {
                return 0;
            }

            return 15;
        }

        /// <summary>
        /// Returns the fixed mask 0x3E (0x3E &amp; 0xFE) and a fixed count of 80 vertices, whatever
        /// the block data or neighbours are.
        /// </summary>
        public override byte GetVisibleFaces(
            BlockData blockData,
            Vector3i worldPos,
            out int vertexCount,
            byte initResult = 0)
        {
            vertexCount = 80;
            return 0x3E & 0xFE;
        }

        /// <summary>
        /// The vertex set comes from the tripwire builder, so the builder must be assigned first.
        /// </summary>
        public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory)
        {
            BlockBuilder = blockBuilderFactory.CreateTripwireHookBuilder();
            Vertices = BlockBuilder.Vertices;
        }

        public override bool IsPlacedRelativePlayer()
        {
            return false;
        }

        /// <summary>
        /// position is the cell that changed and position + direction is the hook. The hook breaks
        /// without an event only when the changed cell is now empty and it lies on the side given
        /// by the inverse of the hook's decoded orientation.
        /// </summary>
        public override void OnNeighborBlockChange(IBlocksProcessService blockProcessService, Vector3i position, Vector3i direction)
        {
            var neighbourPosition = position + direction;
            var metadata = Map.GetBlockData(neighbourPosition).Metadata;
            var dir = GetDirection(metadata);
            var block = Map.GetBlock(position);
            if (block == null && (Vector3i)dir.Inverse() == direction)
            {
                BreakBlock(blockProcessService, neighbourPosition, null, false);
            }
        }

        /// <summary>
        /// Must run before GetFace, GetPreviewFace or GetCrashParticleFace, because those read the
        /// rects set here.
        /// </summary>
        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            _tripwireHookTexture = atlasResources.GetBlockTextureRect(TextureName);
            _baseTexture = atlasResources.GetBlockTextureRect("wood");
        }
    }
}
