/*
 * Defines a cactus column that can only stand on block id 12 or on another cactus, with
 * transparent material on all four horizontal sides. CanBePlaced checks these rules at placement,
 * and OnNeighborBlockChange breaks the cactus later when they stop holding. Its shape is a
 * full-height column inset 1/16 on each horizontal edge, used for both selection and collision.
 */
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Builder;
using Planet.Model.Map.Block.Material;
using Planet.Service.Map;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map.Block.Data
{
    public class CactusBlock : Block
    {
        private Rect _textureItem;
        private Rect _textureSide;
        private Rect _textureTop;

        public CactusBlock(byte id) : base(id, BlockMaterial.Cactus)
        {
            IsCube = false;
        }

        public override bool CanBePlaced(CardinalDirections side, Vector3i hitPosition)
        {
            // Besides the base rules, checks the cell the cactus would occupy: hitPosition moved
            // one step toward the clicked side.
            return base.CanBePlaced(side, hitPosition) && CanBlockStay(hitPosition + (Vector3i)side);
        }

        public override Bounds[] GetCollisionBoundingBoxes(Vector3i position, byte metadata)
        {
            return new[]
                   {
                       GetSelectedBoundingBox(position, metadata)
                   };
        }

        public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North, byte metadata = 0)
        {
            return face != CubeFace.Top && face != CubeFace.Bottom ? _textureSide : _textureTop;
        }

        public override Rect GetPreviewFace(CubeFace face, byte metaData = 0)
        {
            return _textureItem;
        }

        public override Bounds GetSelectedBoundingBox(Vector3i position, byte metadata)
        {
            var bounds = new Bounds();
            bounds.SetMinMax(new Vector3(0.0625f, 0f, 0.0625f) + position,
                             new Vector3(0.9375f, 1f, 0.9375f) + position);
            return bounds;
        }

        public override byte GetVisibleFaces(BlockData blockData, Vector3i worldPos, out int vertexCount,
                                             byte initResult = 0)
        {
            // Bits 1, 2, 4, 8 and 32 are forced on before the base pass. Afterwards, 223 clears
            // bit 32, the bit CarpetBlock names as the face below. The vertex count is then fixed
            // at 20, whatever the base returned.
            var visibleFace = (byte)(initResult | 47);
            visibleFace = base.GetVisibleFaces(blockData, worldPos, out vertexCount, visibleFace);
            visibleFace &= 223;
            vertexCount = 20;
            return visibleFace;
        }

        public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory)
        {
            BlockBuilder = blockBuilderFactory.CreateCactusBuilder();
            Vertices = BlockBuilder.Vertices;
        }

        public override void OnNeighborBlockChange(IBlocksProcessService blockProcessService, Vector3i position,
                                                   Vector3i direction)
        {
            // position is the changed neighbour, and position + direction is the cactus. A change
            // above the cactus (direction Down) is ignored. The cactus breaks when the block below
            // becomes empty or when a side neighbour's material is no longer transparent.
            if (direction == Vector3i.Down)
            {
                return;
            }

            if ((direction == Vector3i.Up && Map.GetBlock(position.X, position.Y, position.Z) == null) ||
                (direction != Vector3i.Up && !Map.GetBlockMaterial(position.X, position.Y, position.Z).IsTransparent))
            {
                BreakBlock(blockProcessService, position + direction, null, true);
            }
        }

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            _textureSide = atlasResources.GetBlockTextureRect("cactus_side");
            _textureTop = atlasResources.GetBlockTextureRect("cactus_top");
            _textureItem = atlasResources.GetBlockTextureRect(TextureName);
        }

        private bool CanBlockStay(Vector3i position)
        {
            // The block below must be id 12 or this same cactus id, and all four horizontal
            // neighbours must have transparent material. Diagonals and the cell above are not
            // checked.
            Block block = Map.GetBlock(position.X, position.Y - 1, position.Z);
            if (block == null || (block.Id != 12 && block.Id != Id))
            {
                return false;
            }

            return Map.GetBlockMaterial(position.X - 1, position.Y, position.Z).IsTransparent
                && Map.GetBlockMaterial(position.X + 1, position.Y, position.Z).IsTransparent
                && Map.GetBlockMaterial(position.X, position.Y, position.Z - 1).IsTransparent
                && Map.GetBlockMaterial(position.X, position.Y, position.Z + 1).IsTransparent;
        }
    }
}
