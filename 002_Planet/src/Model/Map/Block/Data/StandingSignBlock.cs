/*
 * Models a sign that stands on top of a solid block and can hold a text title. It can be placed
 * only on a top face, has no collision boxes and a narrow selection box. Its faces use slices of
 * its own texture, plus a column slice of the tree_side texture. Activation writes the block back
 * through the block process service, adding a sign entity when text is given.
 */
using Planet.Enums;
using Planet.Model.Atlas;
using Planet.Model.Map.Block.Builder;
using Planet.Model.Map.Block.Material;
using Planet.Service.Map;
using Planet.Tools;
using Planet.Tools.Map;
using protocol;
using UnityEngine;

namespace Planet.Model.Map.Block.Data
{
    /// <summary>
    /// Sign standing on top of a solid block with ability to store some text.
    /// </summary>
    public class StandingSignBlock : Block {
        
        /// <summary>
        /// Texture slice for the post, returned whenever the direction passed to GetFace is Bottom.
        /// </summary>
        private Rect _columnTexture;
        
        private Rect _frontTexture;
        private Rect _sideTexture;
        private Rect _topTexture;

        public StandingSignBlock(byte id, BlockMaterial material) : base(id, material)
        {
            IsCube = false;
            IsTransparent = true;
            LightOpacity = 0;
        }

        public override bool CanBePlaced(CardinalDirections side, Vector3i hitPosition) 
        {
            // Only clicks on the top of a block place the sign, so sides and undersides are
            // refused.
            if (side != CardinalDirections.Top)
                return false;
            
            var block = Map.GetBlock(hitPosition.X, hitPosition.Y, hitPosition.Z);
            // Requires an existing solid block whose id is not 60, then defers to the base
            // placement rules.
            return block != null && block.IsSolid && block.Id != 60 &&
                   base.CanBePlaced(side, hitPosition);
        }

        public override UnityEngine.Bounds[] GetCollisionBoundingBoxes(Vector3i position, byte metadata)
        {
            // Returns an empty array, so the sign adds no collision boxes.
            return new UnityEngine.Bounds[0];
        }

        public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North, byte metadata = 0)
        {
            // The direction check runs before the face switch, so every face requested with Bottom
            // gets the column slice.
            if (dir == CardinalDirections.Bottom)
                return _columnTexture;
            switch (face) {
                case CubeFace.Front:
                case CubeFace.Back:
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
        /// This sign is always standing vertically
        /// </summary>
        /// <param name="direction"></param>
        /// <param name="cursorPos"></param>
        /// <returns></returns>
        public override BlockMetadata GetMetadata(CardinalDirections direction, Vector3i cursorPos)
        {
            // Every placement gets default metadata, so the player's facing is never stored in it.
            return new BlockMetadata();
        }
        
        public override UnityEngine.Bounds GetSelectedBoundingBox(Vector3i position, byte metadata)
        {
            var bounds = new UnityEngine.Bounds();
            // A box 0.5 wide on x and z, centered in the cell from 0.25 to 0.75, and a full block
            // tall.
            bounds.SetMinMax(new Vector3(0.25f, 0.0f, 0.25f) + (Vector3) position, new Vector3(0.75f, 1f, 0.75f) + (Vector3) position);
            return bounds;
        }

        public override byte GetVisibleFaces(BlockData blockData, Vector3i worldPos, out int vertexCount, byte initResult = 0)
        {
            // 47 sets bits 0, 1, 2, 3 and 5 before the base pass; bit 4 is left for the base
            // method to decide.
            var f = (byte)(initResult | 47);
            f = base.GetVisibleFaces(blockData, worldPos, out vertexCount, f);
            // Adds 16 vertices, four groups of four, on top of the count the base method computed.
            vertexCount += 4 * 4;
            return f;
        }
        
        public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory) {
            BlockBuilder = blockBuilderFactory.CreateStandingSignBuilder();
            Vertices = BlockBuilder.Vertices;
        }

        public override bool IsPlacedRelativePlayer()
        {
            return false;
        }

        /// <summary>
        /// Store text in the block
        /// </summary>
        /// <param name="blocksProcessService"></param>
        /// <param name="position"></param>
        /// <param name="blockData"></param>
        /// <param name="playerDirection"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        public override Vector3i? OnBlockActivated(IBlocksProcessService blocksProcessService, Vector3i position, BlockData blockData, CardinalDirections playerDirection, string text)
        {
            pBlockEntity tileData = null;
            // Blank or whitespace-only text leaves tileData null, so the block is rewritten
            // without a sign entity.
            if (!string.IsNullOrEmpty(text) && !string.IsNullOrEmpty(text.Trim()))
                tileData = new pBlockEntity() {
                    type = pBlockEntityType.SIGN,
                    sign = new pSign() {title = text}
                };
            blocksProcessService.PutBlockData(Id, blockData.Data, position, true, true, tileData);
            return null;
        }

        public override void OnNeighborBlockChange(IBlocksProcessService blockProcessService, Vector3i position, Vector3i direction)
        {
            // Acts only when the change is reported from above and no block remains at position;
            // then the block one above is broken.
            if (direction != Vector3i.Up || Map.GetBlock(position.X, position.Y, position.Z) != null)
                return;
            BreakBlock(blockProcessService, position + Vector3i.Up);
        }
        
        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            base.RegisterTexture(atlasResources);
            _frontTexture = atlasResources.GetBlockTextureRect(TextureName).Scale(1f, 0.5f);
            // The side and top slices are 0.083 of the texture wide or tall, and the front keeps
            // the full width at half height.
            _sideTexture = atlasResources.GetBlockTextureRect(TextureName).Scale(0.083f, 0.5f);
            _topTexture = atlasResources.GetBlockTextureRect(TextureName).Scale(1f, 0.083f);
            _columnTexture = atlasResources.GetBlockTextureRect("tree_side").Scale(0.083f, 0.083f);
        }
    }
}
