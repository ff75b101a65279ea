/*
 * Models a thin plate that needs a non-empty block beneath it and gives redstone power when bit 0
 * of its metadata is set. Placement, power queries and neighbor updates all read the live map.
 * Rendering uses two rects cut from one atlas entry, scaled to the plate's footprint and
 * thickness. GetVisibleFaces decides which faces the mesh includes, and the mesh itself is built
 * by the pressure plate builder. Collision boxes are empty, but a player collision still reports
 * whether the plate is currently unpowered.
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
    public class PressurePlateBlock : Block
    {
        /// <summary>
        /// Plate height in block units: 0.0625 is one sixteenth of a block.
        /// </summary>
        private const float ThicknessBlock = 0.0625f;
        private Rect _textureSide;
        private Rect _textureTop;

        public PressurePlateBlock(byte id, BlockMaterial material) : base(id, material)
        {
            IsTransparent = true;
            LightOpacity = 0;
            IconLocalYScale = ThicknessBlock;
            CanProvidePower = true;
        }

        protected override Vector3 DefaultSize => new Vector3(0.875f, ThicknessBlock, 0.875f);

        public override bool IsFullyOpaque => false;

        public override bool IsInteractive => true;

        public override bool CanBePlaced(CardinalDirections side, Vector3i hitPosition)
        {
            // Target cell is hitPosition moved one step toward side; the cell below it must not be
            // empty, or placement fails.
            var blockPos = hitPosition + (Vector3i)side + Vector3i.Down;
            return !Map.GetBlockData(blockPos).IsEmpty && base.CanBePlaced(side, hitPosition);
        }

        public override Bounds[] GetCollisionBoundingBoxes(Vector3i position, byte metadata)
        {
            return new Bounds[0];
        }

        public override CardinalDirections GetDirection(int direction)
        {
            return CardinalDirections.Bottom;
        }

        public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North,
            byte metadata = 0)
        {
            switch (face)
            {
                case CubeFace.Top:
                case CubeFace.Bottom:
                    return _textureTop;
                default:
                    // When bit 0 is set, the side texture is scaled by 0.5 on its second axis;
                    // otherwise the full side rect is used.
                    return (metadata & 1) == 1 ? EnhancedMath.Scale(_textureSide, 1, 0.5f) : _textureSide;
            }
        }

        public override int GetRedstoneStrength(byte metadata = 0)
        {
            // Only bit 0 counts: metadata 1 or 3 gives strength 15, and metadata 0 or 2 gives 0.
            return (metadata & 1) == 1 ? 15 : 0;
        }

        public override Bounds GetSelectedBoundingBox(Vector3i position, byte metadata)
        {
            var aabb = new Bounds();
            // The box is inset one sixteenth on each horizontal side. Relative to the block
            // corner, x and z run from 0.0625 to 0.9375 and y from 0 to 0.0625.
            aabb.SetMinMax(new Vector3(ThicknessBlock, 0, ThicknessBlock) + (Vector3)position,
                new Vector3(0.9375f, ThicknessBlock, 0.9375f) + (Vector3)position);
            return aabb;
        }

        public override int GetStrongPower(Vector3i position, CardinalDirections direction)
        {
            // Strong power leaves only through Top, using the metadata stored at this position;
            // every other direction gets 0.
            return direction == CardinalDirections.Top ? GetRedstoneStrength(Map.GetBlockData(position).Metadata) : 0;
        }

        public override byte GetVisibleFaces(BlockData blockData, Vector3i worldPos, out int vertexCount,
            byte initResult = 0)
        {
            // The low five face bits are always set, giving 5 faces × 4 vertices = 20. The sixth
            // bit and 4 more vertices are added when the block below is not opaque or is
            // transparent, raising the count to 24.
            var aVisibleFaces = (byte) (initResult | 0b00011111);

            vertexCount = 5 * 4;

            var boundingBlock = Map.GetBlockData(worldPos + Vector3i.Down);
            if (!boundingBlock.IsOpaque || boundingBlock.IsTransparent)
            {
                aVisibleFaces |= 0b00100000;
                vertexCount += 4;
            }

            return aVisibleFaces;
        }
        
        public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory)
        {
            BlockBuilder = blockBuilderFactory.CreatePressurePlateBuilder();
            Vertices = BlockBuilder.Vertices;
        }

        public override void OnNeighborBlockChange(IBlocksProcessService blockProcessService, Vector3i position,
            Vector3i direction)
        {
            // Changes reported from any direction other than Vector3i.Up are ignored.
            if (direction != Vector3i.Up)
            {
                return;
            }

            if (Map.GetBlock(position) == null)
            {
                BreakBlock(blockProcessService, position + Vector3i.Up);
            }
        }

        public override bool OnPlayerCollidedWithBlock(IBlocksProcessService blockProcessService, Vector3i position,
            BlockData blockData)
        {
            // True only while metadata bit 0 is clear, that is, while the strength is 0.
            return GetRedstoneStrength(blockData.Metadata) == 0;
        }

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            // The top rect uses the footprint scales x and z (0.875 each); the side rect uses x
            // and the thickness y.
            _textureTop = EnhancedMath.Scale(atlasResources.GetBlockTextureRect(TextureName), DefaultSize.x, DefaultSize.z);
            _textureSide = EnhancedMath.Scale(atlasResources.GetBlockTextureRect(TextureName), DefaultSize.x, DefaultSize.y);
        }
    }
}
