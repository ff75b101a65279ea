/*
 * Defines a small block attached to one face of a neighbouring block, which gives redstone power
 * while pressed. The metadata, with bit 8 cleared, holds an orientation code from 0 to 5, and bit
 * 8 itself is the pressed flag. GetMetadata writes the code when the button is placed,
 * GetDirection decodes it, and OnBlockActivated sets the flag. GetRedstoneStrength reads only the
 * flag. GetStrongPower and GetSelectedBoundingBox combine the flag with the orientation to pick
 * the powered side and the box thickness. OnNeighborBlockChange removes the button once the block
 * it is attached to disappears.
 */
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Builder;
using Planet.Model.Map.Block.Material;
using Planet.Service.Map;
using Planet.Tools;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Data
{
    public class ButtonBlock : AsymmetricBlock
    {
        private Rect _blockTexture;
        private Rect _iconTexture;

        public override bool IsInteractive
        {
            get { return true; }
        }

        /// <summary>
        /// The button is a non-cube mesh that lets light through. CanProvidePower marks it as a
        /// power source; its actual output comes from GetRedstoneStrength and GetStrongPower.
        /// </summary>
        public ButtonBlock(byte id, BlockMaterial material) : base(id, material)
        {
            IsCube = false;
            IsTransparent = true;
            LightOpacity = 0;
            CanProvidePower = true;
        }

        /// <summary>
        /// The supporting block at hitPosition must exist. Hanging a button from its underside
        /// (side Bottom) needs that block to be fully opaque, and every other side needs a normal
        /// cube.
        /// </summary>
        public override bool CanBePlaced(CardinalDirections side, Vector3i hitPosition)
        {
            Block block = Map.GetBlock(hitPosition);
            return block != null && (side == CardinalDirections.Bottom ? block.IsFullyOpaque : block.IsNormalCube);
        }

        /// <summary>
        /// Top and Bottom tilt the model by -90 and 90 degrees about X; the four horizontal
        /// directions use the base rotation.
        /// </summary>
        public override Quaternion DirectionToRotation(CardinalDirections direction, byte metadata = 0)
        {
            switch (direction)
            {
                case CardinalDirections.Top:
                    return Quaternion.Euler(-90f, 0f, 0f);
                case CardinalDirections.Bottom:
                    return Quaternion.Euler(90f, 0f, 0f);
                default:
                    return base.DirectionToRotation(direction, metadata);
            }
        }

        /// <summary>
        /// The button has no collision boxes, so nothing collides with it; the selection box from
        /// GetSelectedBoundingBox is separate.
        /// </summary>
        public override Bounds[] GetCollisionBoundingBoxes(Vector3i position, byte metadata)
        {
            return new Bounds[0];
        }

        /// <summary>
        /// Debris particles use the corner of the block texture (Rect.position), with no random
        /// offset.
        /// </summary>
        public override Vector2 GetCrashParticleFace(byte metaData = 0)
        {
            return _blockTexture.position;
        }

        /// <summary>
        /// This is the reverse of GetMetadata. Bit 8 is masked off first, so pressed and released
        /// buttons decode alike. Each code yields the side opposite the one it was stored for:
        /// placing on West stores 2, which decodes here as East. Any other code falls back to
        /// North.
        /// </summary>
        public override CardinalDirections GetDirection(int direction)
        {
            switch ((byte)(direction & ~8))
            {
                case 0:
                    return CardinalDirections.Top;
                case 1:
                    return CardinalDirections.West;
                case 2:
                    return CardinalDirections.East;
                case 3:
                    return CardinalDirections.South;
                case 4:
                    return CardinalDirections.North;
                case 5:
                    return CardinalDirections.Bottom;
                default:
                    return CardinalDirections.North;
            }
        }

        /// <summary>
        /// Each face samples a scaled-down piece of the block texture moved by fixed offsets. Front
        /// and Back share the same 0.375 by 0.25 piece, and faces not listed get the whole texture.
        /// </summary>
        public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North, byte metadata = 0)
        {
            switch (face)
            {
                case CubeFace.Bottom:
                    return EnhancedMath.Translate(EnhancedMath.Scale(_blockTexture, 0.375f, 0.125f), 10f, 8f);
                case CubeFace.Top:
                    return EnhancedMath.Translate(EnhancedMath.Scale(_blockTexture, 0.375f, 0.125f), 10f, 20f);
                case CubeFace.Right:
                    return EnhancedMath.Translate(EnhancedMath.Scale(_blockTexture, 0.125f, 0.25f), 22f, 12f);
                case CubeFace.Left:
                    return EnhancedMath.Translate(EnhancedMath.Scale(_blockTexture, 0.125f, 0.25f), 6f, 12f);
                case CubeFace.Front:
                case CubeFace.Back:
                    return EnhancedMath.Translate(EnhancedMath.Scale(_blockTexture, 0.375f, 0.25f), 10f, 12f);
                default:
                    return _blockTexture;
            }
        }

        /// <summary>
        /// Turns the clicked side into the orientation code that GetDirection and
        /// GetSelectedBoundingBox read back; the pressed bit starts clear. Any value not listed,
        /// such as None, gets 5, the same as Top.
        /// </summary>
        public override BlockMetadata GetMetadata(CardinalDirections direction, Vector3i cursorPos)
        {
            switch (direction)
            {
                case CardinalDirections.West:
                    return new BlockMetadata()
                               {
                                   DataLo = 2
                               };
                case CardinalDirections.East:
                    return new BlockMetadata()
                               {
                                   DataLo = 1
                               };
                case CardinalDirections.North:
                    return new BlockMetadata()
                               {
                                   DataLo = 3
                               };
                case CardinalDirections.South:
                    return new BlockMetadata()
                               {
                                   DataLo = 4
                               };
                case CardinalDirections.Bottom:
                    return new BlockMetadata()
                               {
                                   DataLo = 0
                               };
                case CardinalDirections.Top:
                    return new BlockMetadata()
                               {
                                   DataLo = 5
                               };
                default:
                    return new BlockMetadata()
                               {
                                   DataLo = 5
                               };
            }
        }

        public override Rect GetPreviewFace(CubeFace face, byte metaData = 0)
        {
            return _iconTexture;
        }

        /// <summary>
        /// Bit 8 is the pressed flag, and power is all or nothing: metadata 9 (code 1, pressed)
        /// gives 15, and metadata 1 gives 0.
        /// </summary>
        public override int GetRedstoneStrength(byte metadata = 0)
        {
            return (metadata & 8) == 8 ? 15 : 0;
        }

        /// <summary>
        /// Builds a 0.375 by 0.25 plate flush against the face chosen by the orientation code. It
        /// is 0.125 thick, or 0.0625 while pressed. Example: code 2 pressed spans x 0.9375 to 1,
        /// and released it spans 0.875 to 1. Code 0 sits at the top of the cell and code 5 on its
        /// floor. Codes outside 0 to 5 use the base box.
        /// </summary>
        public override Bounds GetSelectedBoundingBox(Vector3i position, byte metadata)
        {
            var redstoneStrength = GetRedstoneStrength(metadata) > 0;
            var bounds = new Bounds();
            switch (metadata & ~8)
            {
                case 0:
                    bounds.SetMinMax(new Vector3(0.3125f, (redstoneStrength ? 0.9375f : 0.875f), 0.375f) +
                                     position, new Vector3(0.6875f, 1f, 0.625f) + position);
                    return bounds;
                case 1:
                    bounds.SetMinMax(new Vector3(0f, 0.375f, 0.3125f) + position,
                                     new Vector3(redstoneStrength ? 0.0625f : 0.125f, 0.625f, 0.6875f) + position);
                    return bounds;
                case 2:
                    bounds.SetMinMax(new Vector3((redstoneStrength ? 0.9375f : 0.875f), 0.375f, 0.3125f) +
                                     position, new Vector3(1f, 0.625f, 0.6875f) + position);
                    return bounds;
                case 3:
                    bounds.SetMinMax(new Vector3(0.3125f, 0.375f, 0f) + position,
                                     new Vector3(0.6875f, 0.625f, redstoneStrength ? 0.0625f : 0.125f) + position);
                    return bounds;
                case 4:
                    bounds.SetMinMax(new Vector3(0.3125f, 0.375f, redstoneStrength ? 0.9375f : 0.875f) +
                                     position, new Vector3(0.6875f, 0.625f, 1f) + position);
                    return bounds;
                case 5:
                    bounds.SetMinMax(new Vector3(0.3125f, 0f, 0.375f) + position,
                                     new Vector3(0.6875f, redstoneStrength ? 0.0625f : 0.125f, 0.625f) + position);
                    return bounds;
                default:
                    return base.GetSelectedBoundingBox(position, metadata);
            }
        }

        /// <summary>
        /// Reads the button's own metadata from the map at position. A released button gives 0 in
        /// every direction. A pressed one gives 15 only toward current.Inverse() and 0 toward every
        /// other side.
        /// </summary>
        public override int GetStrongPower(Vector3i position, CardinalDirections direction)
        {
            var metadata = Map.GetBlockData(position).Metadata;
            int redstoneStrength = GetRedstoneStrength(metadata);

            if (redstoneStrength == 0)
            {
                return 0;
            }

            CardinalDirections current = GetDirection(metadata);

            if (current.Inverse() == direction)
            {
                return 15;
            }

            return 0;
        }

        /// <summary>
        /// Returns a fixed mask and 20 vertices without looking at neighbours. 62 has five bits
        /// set, matching five faces at four vertices each.
        /// </summary>
        public override byte GetVisibleFaces(BlockData blockData, Vector3i worldPos, out int vertexCount,
                                             byte initResult = 0)
        {
            vertexCount = 20;
            return 62;
        }

        /// <summary>
        /// Vertices is copied from the newly created button builder, so it is only set once this
        /// has run.
        /// </summary>
        public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory)
        {
            BlockBuilder = blockBuilderFactory.CreateButtonBuilder();
            Vertices = BlockBuilder.Vertices;
        }

        public override bool IsPlacedRelativePlayer()
        {
            return false;
        }

        /// <summary>
        /// A press is ignored, returning null, while bit 8 is already set. Otherwise bit 8 is ORed
        /// into Data and written back through the service, and the position is returned.
        /// </summary>
        public override Vector3i? OnBlockActivated(IBlocksProcessService blocksProcessService, Vector3i position,
                                                   BlockData blockData)
        {
            if (GetRedstoneStrength(blockData.Metadata) != 0)
            {
                return null;
            }

            blockData.Data = (byte)(blockData.Data | 8);
            blocksProcessService.PutBlockData(blockData.Id, blockData.Data, position);

            return position;
        }

        /// <summary>
        /// position is the neighbour that changed, and position + direction is this button, whose
        /// orientation is read from there. The button breaks only when that neighbour is now empty
        /// and is the block it rests against. For example, code 0 (top of its cell) breaks when
        /// direction is Down, meaning the removed block was directly above. Code 5 breaks when the
        /// block below goes.
        /// </summary>
        public override void OnNeighborBlockChange(IBlocksProcessService blockProcessService, Vector3i position,
                                                   Vector3i direction)
        {
            var neighboourPosition = position + direction;
            var data = Map.GetBlockData(neighboourPosition);
            var flag = (data.Metadata & ~8);
            var @break = false;

            if (Map.GetBlock(position) == null)
            {
                switch (flag)
                {
                    case 0:
                        @break = direction == Vector3i.Down;
                        break;
                    case 1:
                        @break = direction == Vector3i.Right;
                        break;
                    case 2:
                        @break = direction == Vector3i.Left;
                        break;
                    case 3:
                        @break = direction == Vector3i.Forward;
                        break;
                    case 4:
                        @break = direction == Vector3i.Back;
                        break;
                    case 5:
                        @break = direction == Vector3i.Up;
                        break;
                }
            }

            if (@break)
            {
                BreakBlock(blockProcessService, neighboourPosition);
            }
        }

        /// <summary>
        /// The icon uses a separate texture named TextureName plus "_button", while the world mesh
        /// uses TextureName itself. GetFace and GetPreviewFace return these rects, which stay at
        /// their defaults until this runs.
        /// </summary>
        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            _iconTexture = atlasResources.GetBlockTextureRect(TextureName + "_button");
            _blockTexture = atlasResources.GetBlockTextureRect(TextureName);
        }
    }
}
