/*
 * A two-block-tall door made of a lower and an upper half that share one block id, with bit 8 of
 * the data marking the upper half. Placing a lower half makes DependentPut add the upper one.
 * Activation toggles bit 4 in both halves and plays a sound. Breaking either half removes both,
 * and an empty cell below the door breaks it. Bounding boxes come from the low metadata bits and
 * span both halves whichever half is asked.
 */
using Planet.Controller.Audio;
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
    public class DoorBlock : Block
    {
        private readonly IAudioController _audioController;
        /// <summary>
        /// Each side face has two entries: index 0 for the lower half and 1 for the upper half.
        /// </summary>
        private readonly Rect[] _back;
        private readonly Rect[] _forward;
        private readonly Rect[] _left;
        private readonly Rect[] _right;

        private Rect _down;

        private Rect _up;

        public override bool IsInteractive => true;

        public DoorBlock(byte id, BlockMaterial material, IAudioController audioController)
            : base(id, material)
        {
            _audioController = audioController;

            _forward = new Rect[2];
            _back = new Rect[2];
            _right = new Rect[2];
            _left = new Rect[2];

            IsCube = false;
            IsTransparent = true;
            LightOpacity = 0;
        }

        public override void BreakBlock(IBlocksProcessService blockProcessService, Vector3i position,
            float? particlesLight = null, bool sendEvent = true)
        {
            // The call does nothing unless this exact door instance is at the position.
            if (!ReferenceEquals(Map.GetBlock(position), this))
                return;

            var blockData = Map.GetBlockData(position);
            var isTop = (blockData.Data & 8) == 8;
            // The event flags go only with the lower half. Breaking the upper half with sendEvent
            // true removes it with false, false and then removes the lower half with true, true.
            blockProcessService.RemoveBlockData(position, !isTop && sendEvent, !isTop && sendEvent);
            // The partner half is one below an upper half and one above a lower half. It is
            // removed only if that cell still holds this door.
            var adjacentPos = isTop ? position + Vector3i.Down : position + Vector3i.Up;
            if (ReferenceEquals(Map.GetBlock(adjacentPos), this))
                blockProcessService.RemoveBlockData(adjacentPos, isTop && sendEvent, isTop && sendEvent);
        }

        public override bool CanBePlaced(CardinalDirections side, Vector3i hitPosition)
        {
            // The target cell is the one next to the clicked face. The cell above it must not hold
            // a destroyable, non-replaceable block, which leaves room for the upper half.
            var onPosition = hitPosition + (Vector3i)side;
            var abovePos = onPosition + Vector3i.Up;
            var aboveBlockData = Map.GetBlockData(abovePos.X, abovePos.Y, abovePos.Z);
            var aboveBlock = Map.GetBlock(aboveBlockData.Id);
            if (aboveBlockData.IsDestroyable && aboveBlock != null && !aboveBlock.IsReplaceable(aboveBlockData.Metadata))
                return false;

            var targetBlock = Map.GetBlock(onPosition.X, onPosition.Y, onPosition.Z);

            // The target cell may be empty or hold any material except Snow and Grass.
            bool materialCondition = targetBlock == null || (!ReferenceEquals(targetBlock.Material, BlockMaterial.Snow) &&
                                                             !ReferenceEquals(targetBlock.Material, BlockMaterial.Grass));

            var belowPos = onPosition + Vector3i.Down;
            var belowBlock = Map.GetBlock(belowPos.X, belowPos.Y, belowPos.Z);
            // The block underneath must exist, must not be transparent or Leaves, and must not
            // have either of two excluded ids.
            var targetIsSolid = belowBlock != null
                                && !belowBlock.IsTransparent
                                && !ReferenceEquals(belowBlock.Material, BlockMaterial.Leaves)
                                && belowBlock.Id != 44
                                && belowBlock.Id != 60;
            // Placement is accepted only through the top face of a block, and only when the base
            // rules also allow it.
            return targetIsSolid && materialCondition && base.CanBePlaced(side, hitPosition) &&
                   (side == CardinalDirections.Top);
        }

        public override void DependentPut(IBlocksProcessService blockProcessService, byte blockData, Vector3i blockPos)
        {
            // An upper half returns at once, so only a lower half places a partner.
            if ((blockData & 8) == 8)
                return;

            // The partner gets the same id one block up with bit 8 set; e.g. lower data 1 puts 9
            // above.
            blockProcessService.PutBlockData(Id, (byte)(blockData | 8), blockPos + Vector3i.Up, false, false);
            base.DependentPut(blockProcessService, blockData, blockPos);
        }

        public override Bounds[] GetCollisionBoundingBoxes(Vector3i position, byte metadata)
        {
            return new[] { GetSelectedBoundingBox(position, metadata) };
        }

        public override CardinalDirections GetDirection(int direction)
        {
            // Only the low two bits are used, so every value lands on one of the four cases: 0
            // West, 1 North, 2 East, 3 South.
            switch (direction & 3)
            {
                case 3: return CardinalDirections.South;
                case 1: return CardinalDirections.North;
                case 0: return CardinalDirections.West;
                case 2: return CardinalDirections.East;
                default: return CardinalDirections.North;
            }
        }

        public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North, byte metadata = 0)
        {
            // Bit 8 picks the upper-half texture for the four side faces; top and bottom use one
            // texture for both halves.
            var isTop = (metadata & 8) == 8;

            switch (face)
            {
                case CubeFace.Front:
                    return _forward[isTop ? 1 : 0];
                case CubeFace.Back:
                    return _back[isTop ? 1 : 0];
                case CubeFace.Right:
                    return _right[isTop ? 1 : 0];
                case CubeFace.Left:
                    return _left[isTop ? 1 : 0];
                case CubeFace.Top:
                    return _up;
                case CubeFace.Bottom:
                    return _down;
                default:
                    return new Rect(0f, 0f, 0f, 0f);
            }
        }

        public override BlockMetadata GetMetadata(CardinalDirections direction, Vector3i cursorPos)
        {
            var result = new BlockMetadata();

            Vector3i offset;

            // Each direction sets a code and an offset to a cell one row up and one step sideways
            // from cursorPos. Directions outside the four, such as Top, use code 2 with the South
            // offset.
            switch (direction)
            {
                case CardinalDirections.East:
                    result.DataLo = 2;
                    offset = new Vector3i(0, 1, -1);
                    break;
                case CardinalDirections.West:
                    result.DataLo = 0;
                    offset = new Vector3i(0, 1, 1);
                    break;
                case CardinalDirections.South:
                    result.DataLo = 3;
                    offset = new Vector3i(-1, 1, 0);
                    break;
                case CardinalDirections.North:
                    result.DataLo = 1;
                    offset = new Vector3i(1, 1, 0);
                    break;
                default:
                    result.DataLo = 2;
                    offset = new Vector3i(-1, 1, 0);
                    break;
            }

            var botBlockData = Map.GetBlockData((cursorPos + offset).X, (cursorPos + offset).Y, (cursorPos + offset).Z);
            // If that cell already holds this door with the same code, bit 16 is added. E.g. North
            // with cursorPos (10,64,5) checks (11,65,5), and a matching door there gives DataLo
            // 1|16 = 17.
            if (botBlockData.Id != 0 && botBlockData.Id == Id && botBlockData.Metadata == result.DataLo)
                result.DataLo |= 16;

            // DataHi is the upper half's value, the same bits plus 8; for the example above that
            // is 17|8 = 25.
            result.DataHi = (byte)(result.DataLo | 8);
            return result;
        }

        public override Bounds GetSelectedBoundingBox(Vector3i position, byte metadata)
        {
            // An upper half moves the minimum down one block, and the maximum always adds one
            // extra block of height, so either half yields the same two-block box. E.g. metadata 1
            // at (3,10,7) and metadata 9 at (3,11,7) both give (3,10,7) to (4,12,7.125).
            var minBound = (Vector3)position + GetOffset(metadata) +
                           new Vector3(0f, (metadata & 8) == 8 ? -1 : 0, 0f);
            var maxBound = minBound + GetSize(metadata) + Vector3.up;
            var selectedBoundingBox = new Bounds();
            selectedBoundingBox.SetMinMax(minBound, maxBound);
            return selectedBoundingBox;
        }

        public override byte GetVisibleFaces(BlockData blockData, Vector3i worldPos, out int vertexCount,
            byte initResult = 0)
        {
            // Bits 0–3 are always set and counted as 16 vertices, four faces of four each. Only
            // bits 4 and 5 are tested against neighbours, using the unrotated Directions entries.
            vertexCount = 16;
            var visibleFaces = (byte)(initResult | 0xF);
            var directions = Vector3i.Directions;
            var localPos = Chunk.ToLocalPosition(worldPos);
            var chunkPos = Chunk.ToChunkPosition(worldPos);
            var chunk = Map.GetChunk(chunkPos);

            const int West = 4;
            const int East = 5;
            for (var i = West; i <= East; i++)
            {
                var dirMask = (byte)(1 << i);

                // A bit already set by initResult is kept but adds no vertices here.
                if ((visibleFaces & dirMask) == dirMask)
                    continue;

                BlockData neighbourBlockData;

                var neighbourPosition = localPos + directions[i];

                if (neighbourPosition.X >= 0 && neighbourPosition.X < 16 &&
                    neighbourPosition.Y >= 0 && neighbourPosition.Y < Chunk.SIZE_Y &&
                    neighbourPosition.Z >= 0 && neighbourPosition.Z < 16)
                {
                    neighbourBlockData = chunk.GetBlockData(neighbourPosition.X, neighbourPosition.Y,
                        neighbourPosition.Z);
                }
                else
                {
                    var blockPos = worldPos + directions[i];
                    neighbourBlockData = Map.GetBlockData(blockPos.X, blockPos.Y, blockPos.Z);
                }

                // The face stays hidden when the neighbour id is byte.MaxValue, when the neighbour
                // is opaque and not transparent, or when it has this block's id, whatever its
                // metadata.
                if (neighbourBlockData.Id == byte.MaxValue || 
                    neighbourBlockData.IsOpaque && !neighbourBlockData.IsTransparent || 
                    neighbourBlockData.Id == blockData.Id) 
                    continue;

                visibleFaces |= dirMask;
                vertexCount += 4;
            }

            return visibleFaces;
        }

        public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory)
        {
            BlockBuilder = blockBuilderFactory.CreateDoorBlockBuilder();
        }

        public bool IsDoorOpen(int x, int y, int z)
        {
            // Open is read from bit 4 of the stored metadata, which is the bit OnBlockActivated
            // flips.
            return (Map.GetBlockData(x, y, z).Metadata & 4) != 0;
        }

        public override bool IsValidMetadata(short metadata)
        {
            return metadata <= 1;
        }

        public override Vector3i? OnBlockActivated(IBlocksProcessService blocksProcessService, Vector3i position,
            BlockData blockData)
        {
            var flag = (blockData.Data & 8) == 8;
            // XOR with 4 toggles the open bit, and the sound played afterwards follows its new
            // value. Whether this is the upper half was read just before, from the data as it was.
            blockData.Data = (byte)(blockData.Metadata ^ 4);
            blocksProcessService.PutBlockData(blockData.Id, blockData.Metadata, position, false, false);
            if ((byte)(blockData.Data & 4) > 0)
            {
                _audioController.PlayDoorOpen();
            }
            else
            {
                _audioController.PlayDoorClose();
            }
            
            var pos = position + (flag ? Vector3i.Down : Vector3i.Up);
            var otherHalfData = Map.GetBlockData(pos);
            // The partner is rewritten only when its open bit differs, so both halves end with the
            // same value and a partner that already matches is left alone.
            if ((blockData.Metadata & 4) != (otherHalfData.Metadata & 4))
            {
                otherHalfData.Data = (byte)(otherHalfData.Metadata ^ 4);
                blocksProcessService.PutBlockData(otherHalfData.Id, otherHalfData.Metadata, pos, false, false);
            }

            // The return value is the lower half's position whichever half was activated.
            return new Vector3i?(flag ? pos : position);
        }

        public override void OnNeighborBlockChange(IBlocksProcessService blockProcessService, Vector3i position,
            Vector3i direction)
        {
            // Only changes reported with direction Up are handled. When the cell at position is
            // empty, the door one above it is broken without events, and BreakBlock then removes
            // both halves.
            if (direction != Vector3i.Up)
                return;

            if (Map.GetBlock(position.X, position.Y, position.Z) == null)
                BreakBlock(blockProcessService, position + Vector3i.Up, null, false);
        }

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            var lowerPart = TextureName + "_lower";
            var upperPart = TextureName + "_upper";

            // The front faces use the back textures passed through Scale(-1, 1). The sides, top
            // and bottom take the lower texture scaled to 0.125 on one axis, which matches the
            // 0.125 door thickness in GetSize.
            _forward[0] = atlasResources.GetBlockTextureRect(lowerPart).Scale(-1f, 1f);
            _forward[1] = atlasResources.GetBlockTextureRect(upperPart).Scale(-1f, 1f);
            _back[0] = atlasResources.GetBlockTextureRect(lowerPart);
            _back[1] = atlasResources.GetBlockTextureRect(upperPart);
            _right[0] = atlasResources.GetBlockTextureRect(lowerPart).Scale(0.125f, 1f);
            _right[1] = atlasResources.GetBlockTextureRect(lowerPart).Scale(0.125f, 1f);
            _left[0] = atlasResources.GetBlockTextureRect(lowerPart).Scale(0.125f, 1f);
            _left[1] = atlasResources.GetBlockTextureRect(lowerPart).Scale(0.125f, 1f);
            _up = atlasResources.GetBlockTextureRect(lowerPart).Scale(1f, 0.125f);
            _down = atlasResources.GetBlockTextureRect(lowerPart).Scale(1f, 0.125f);
        }

        /// <summary>
        /// Bits 16 and 4 must both be set to change the offset from its default. The value 0.875 is
        /// 1 − 0.125, which puts the slab flush against the far side of the cell. Because metaData
        /// &amp; 7 includes bit 4, setting it moves the value into another case group: metadata 1
        /// gives offset (0,0,0), while 5 with bit 16 clear gives (0.875,0,0).
        /// </summary>
        private Vector3 GetOffset(byte metaData)
        {
            var isOpened = (metaData & 16) == 16;
            var isLeftHinge = (metaData & 4) == 4;
            var result = new Vector3();

            switch (metaData & 7)
            {
                case 3:
                case 4:
                    if (isLeftHinge & isOpened)
                        result.Set(0f, 0f, 0f);
                    else
                        result.Set(0f, 0f, 0.875f);
                    break;
                case 1:
                case 6:
                    if (isLeftHinge & isOpened)
                        result.Set(0f, 0f, 0.875f);
                    else
                        result.Set(0f, 0f, 0f);
                    break;
                case 2:
                case 7:
                    if (isLeftHinge & isOpened)
                        result.Set(0.875f, 0f, 0f);
                    else
                        result.Set(0f, 0f, 0f);
                    break;
                case 0:
                case 5:
                    if (isLeftHinge & isOpened)
                        result.Set(0f, 0f, 0f);
                    else
                        result.Set(0.875f, 0f, 0f);
                    break;
                default:
                    return Vector3.zero;
            }

            return result;
        }

        private Vector3 GetSize(byte metaData)
        {
            // Values 1, 3, 4 and 6 give a slab 0.125 thick along Z, and values 0, 2, 5 and 7 give
            // one 0.125 thick along X. Because bit 4 is part of the mask, toggling the open bit
            // turns the slab: metadata 1 gives (1,1,0.125) and 5 gives (0.125,1,1).
            switch (metaData & 7)
            {
                case 1:
                case 3:
                case 4:
                case 6:
                    return new Vector3(1f, 1f, 0.125f);
                case 0:
                case 2:
                case 5:
                case 7:
                    return new Vector3(0.125f, 1f, 1f);
            }

            return Vector3.one;
        }
    }
}
