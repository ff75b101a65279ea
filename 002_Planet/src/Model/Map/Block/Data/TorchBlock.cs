/*
 * Places a torch either on top of a supporting block or against the side of an opaque cube, and
 * encodes the attachment in metadata. GetMetadata writes a code from 1 to 5 on placement.
 * GetSelectedBoundingBox, GetParticleProperty and OnNeighborBlockChange all read the same codes to
 * size the selection box, offset the flame particle and find the supporting cell, so they must
 * stay in step. The torch has no collision boxes, and it breaks when its supporting cell becomes
 * empty.
 */
using Zenject;

using UnityEngine;
using Planet.Enums;
using Planet.Model.Map.Block.Builder;
using Planet.Model.Particles;
using Planet.Service.Map;
using Planet.Tools.Map;
using Planet.Model.Map.Block.Material;

namespace Planet.Model.Map.Block.Data
{
    public class TorchBlock : CrossBlock
    {
        public TorchBlock(byte id) : base(id, BlockMaterial.Circuits)
        {
        }

        public override bool CanBePlaced(CardinalDirections side, Vector3i hitPosition)
        {
            // Unlike sugar cane, this reads the clicked block itself, which serves as the support.
            var block = Map.GetBlock(hitPosition);
            var isAvailableSide = side != CardinalDirections.Top && side != CardinalDirections.Bottom;
            var isOpaque = block != null && block.Material.IsOpaque && block.IsCube;
            // Evaluates as (side face && opaque cube) || (top face && CanPlaceOn); a bottom face
            // is never accepted.
            return isAvailableSide && isOpaque || side == CardinalDirections.Top && CanPlaceOn(block);
        }

        /// <summary>
        /// Returning an empty array gives the torch no collision volume.
        /// </summary>
        public override Bounds[] GetCollisionBoundingBoxes(Vector3i position, byte metadata)
        {
            return new Bounds[0];
        }

        public override BlockMetadata GetMetadata(CardinalDirections direction, Vector3i cursorPos)
        {
            BlockMetadata metadata = new BlockMetadata();
            // The codes are East 1, West 2, North 3, South 4 and Top 5; any other direction leaves
            // DataLo as it was created.
            switch (direction)
            {
                case CardinalDirections.East:
                    metadata.DataLo = 1;
                    break;
                case CardinalDirections.West:
                    metadata.DataLo = 2;
                    break;
                case CardinalDirections.South:
                    metadata.DataLo = 4;
                    break;
                case CardinalDirections.North:
                    metadata.DataLo = 3;
                    break;
                case CardinalDirections.Top:
                    metadata.DataLo = 5;
                    break;
            }
            return metadata;
        }

        public override ParticleProperty GetParticleProperty(Vector3i pos)
        {
            var position = new Vector3();
            var metadata = Map.GetBlockData(pos.X, pos.Y, pos.Z).Metadata;
            int x = pos.X;
            var y = pos.Y;
            int z = pos.Z;
            // Wall torches shift the flame 0.19 toward their support. For example, a torch at (5,
            // 70, 8) with metadata 3 emits at (5, 70.1, 7.81).
            switch (metadata)
            {
                case 1:
                    position.Set(x - 0.19f, y + 0.1f, z);
                    break;
                case 2:
                    position.Set(x + 0.19f, y + 0.1f, z);
                    break;
                case 3:
                    position.Set(x, y + 0.1f, z - 0.19f);
                    break;
                case 4:
                    position.Set(x, y + 0.1f, z + 0.19f);
                    break;
                default:
                    position.Set(pos.X, y + 0.1f, pos.Z);
                    break;
            }
            return new ParticleProperty(position, 0, ParticleType.Torch);
        }

        public override Bounds GetSelectedBoundingBox(Vector3i position, byte metadata)
        {
            var boundingVolume = new Bounds();
            Vector3 min, max;
            switch (metadata)
            {
                // Standing torches, and any unknown code, get a post 0.35 wide and 0.7 high in the
                // centre of the cell. Wall codes get the same width from 0.1 to 0.8 high, pressed
                // against the support side.
                case 5: //top
                    min = new Vector3(0.325f, 0f, 0.325f);
                    max = new Vector3(0.675f, 0.7f, 0.675f);
                    break;
                case 3:
                    min = new Vector3(0.325f, 0.1f, 0.000f);
                    max = new Vector3(0.675f, 0.8f, 0.325f);
                    break;
                case 4:
                    min = new Vector3(0.325f, 0.1f, 0.675f);
                    max = new Vector3(0.675f, 0.8f, 1.000f);
                    break;
                case 2:
                    min = new Vector3(0.675f, 0.1f, 0.325f);
                    max = new Vector3(1.000f, 0.8f, 0.675f);
                    break;
                case 1:
                    min = new Vector3(0.000f, 0.1f, 0.325f);
                    max = new Vector3(0.325f, 0.8f, 0.675f);
                    break;
                default: 
                    min = new Vector3(0.325f, 0f, 0.325f);
                    max = new Vector3(0.675f, 0.7f, 0.675f);
                    break;
            }
            boundingVolume.SetMinMax(position + min, position + max);
            return boundingVolume;
        }

        public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory)
        {
            BlockBuilder = blockBuilderFactory.CreateTorchBuilder();
        }

        public override bool IsPlacedRelativePlayer() => false;

        public override void OnNeighborBlockChange(IBlocksProcessService blockProcessService, Vector3i position,
            Vector3i direction)
        {
            // A change reported with direction Down is ignored. After the shift, position
            // addresses the cell whose metadata is read and which may be broken below.
            if (direction == Vector3i.Down) return;
            position += direction;
            var meta = Map.GetBlockData(position).Metadata;
            bool isBreak;
            Vector3i tmpPos;
            // Each wall code looks one step toward the side its box touches; for example, metadata
            // 1 checks West. Standing torches check the block below.
            switch (meta)
            {
                case 1:
                {
                    tmpPos = position + (Vector3i) CardinalDirections.West;
                    isBreak = Map.GetBlock(tmpPos.X, tmpPos.Y, tmpPos.Z) == null;
                }
                    break;
                case 2:
                {
                    tmpPos = position + (Vector3i) CardinalDirections.East;
                    isBreak = Map.GetBlock(tmpPos.X, tmpPos.Y, tmpPos.Z) == null;
                }
                    break;
                case 4:
                {
                    tmpPos = position + (Vector3i) CardinalDirections.North;
                    isBreak = Map.GetBlock(tmpPos.X, tmpPos.Y, tmpPos.Z) == null;
                }
                    break;
                case 3:
                {
                    tmpPos = position + (Vector3i) CardinalDirections.South;
                    isBreak = Map.GetBlock(tmpPos.X, tmpPos.Y, tmpPos.Z) == null;
                }
                    break;
                default:
                {
                    tmpPos = position + Vector3i.Down;
                    isBreak = Map.GetBlock(tmpPos.X, tmpPos.Y, tmpPos.Z) == null;
                }
                    break;
            }
            // Only an empty support cell breaks the torch; a support that turns non-opaque leaves
            // it in place.
            if (isBreak)
                BreakBlock(blockProcessService, position, null, false);
        }

        /// <summary>
        /// Besides any fully opaque block, fences, glass, stained glass and cobblestone walls can
        /// carry a standing torch; a null block fails.
        /// </summary>
        private bool CanPlaceOn(Block block)
        {
            if (block == null) return false;

            if (block.IsFullyOpaque) return true;

            return block is FenceBlock 
                || block is GlassBlock 
                || block is CobbleStoneWallBlock 
                || block is StainedGlassBlock;
        }
    }
}
