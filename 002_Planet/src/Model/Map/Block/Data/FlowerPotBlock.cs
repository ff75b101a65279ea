/*
 * A transparent, non-cube pot whose metadata selects the plant shown inside. The metadata is taken
 * straight from the currently selected sub-block. GetPlantBlockByMetadata turns that value into a
 * plant block, and GetPlantFace turns it into the texture rectangle and variant the builder should
 * draw. The pot's own side, top and inner rectangles are cut from the "flower_pot" texture in
 * RegisterTexture, so that call must happen before any face is requested. The pot can only sit on
 * top of a solid cube and breaks like FlowerBlock when the cell it checks becomes empty.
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
    public class FlowerPotBlock : Block
    {
        public FlowerPotBlock(byte id, BlockMaterial material) : base(id, material)
        {
            IsTransparent = true;
            LightOpacity = 0;
            IsCube = false;
        }

        public override bool CanBePlaced(CardinalDirections side, Vector3i hitPosition)
        {
            var block = Map.GetBlock(hitPosition);
            // All conditions must hold: the click is on the Top side, the base check passes, and
            // the hit block exists, is a cube and is solid.
            return side == CardinalDirections.Top && base.CanBePlaced(side, hitPosition) && block != null &&
                   block.IsCube &&
                   block.IsSolid;
        }

        public override Bounds[] GetCollisionBoundingBoxes(Vector3i position, byte metadata)
        {
            // Collision uses the same small box as selection.
            return new[] {GetSelectedBoundingBox(position, metadata)};
        }

        public override Vector2 GetCrashParticleFace(byte metaData = 0)
        {
            return _sideTexture.min;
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
                    return _sideTexture;
                case CubeFace.Top:
                    return _topTexture;
                case CubeFace.Bottom:
                    return _internalTexture;
                default:
                    return _sideTexture;
            }
        }

        public override BlockMetadata GetMetadata(CardinalDirections direction, Vector3i cursorPos,
            byte currentSubBlock)
        {
            // The selected sub-block index becomes the pot's metadata, so what the pot holds is
            // fixed at placement.
            return new BlockMetadata {DataLo = currentSubBlock};
        }

        public Block GetPlantBlockByMetadata(byte metaData)
        {
            // Metadata is mapped to a block id. Values 3–6, 12 and 13 all give 6. Value 0 and any
            // value not listed fall back to 38, the same result as value 1.
            var blockId = 38;
            switch (metaData)
            {
                case 3:
                case 4:
                case 5:
                case 6:
                case 12:
                case 13:
                    blockId = 6;
                    break;
                case 7:
                    blockId = 40;
                    break;
                case 8:
                    blockId = 39;
                    break;
                case 10:
                    blockId = 32;
                    break;
                case 11:
                    blockId = 31;
                    break;
                case 9:
                    blockId = 81;
                    break;
                case 1:
                    blockId = 38;
                    break;
                case 2:
                    blockId = 37;
                    break;
                default:
                    blockId = 38;
                    break;
            }

            return Map.GetBlock(blockId);
        }

        public Rect GetPlantFace(CubeFace face, byte metaData)
        {
            byte plantMetaData;
            switch (metaData)
            {
                // Value 9 draws a narrowed slice of the plant's faces. The top face is scaled to a
                // quarter in both axes and translated by (12, 12). The side faces are scaled to a
                // quarter width at full height and translated by (6, 0).
                case 9:
                    var result = GetPlantBlockByMetadata(metaData).GetFace(face);

                    return face == CubeFace.Top
                        ? result.Scale(0.25f, 0.25f).Translate(12, 12)
                        : result.Scale(0.25f, 1.0f).Translate(6, 0);

                // For other values a variant number is passed to the plant's GetFace: 4 gives 1, 5
                // and 11 give 2, 6 gives 3, and everything else gives 0.
                case 4:
                    plantMetaData = 1;
                    break;
                case 5:
                case 11:
                    plantMetaData = 2;
                    break;
                case 6:
                    plantMetaData = 3;
                    break;
                default:
                    plantMetaData = 0;
                    break;
            }

            return GetPlantBlockByMetadata(metaData).GetFace(face, CardinalDirections.North, plantMetaData);
        }

        public override Rect GetPreviewFace(CubeFace face, byte metaData = 0)
        {
            return _itemTexture;
        }

        public override Bounds GetSelectedBoundingBox(Vector3i position, byte metadata)
        {
            var bb = new Bounds();
            // A 0.375-wide, 0.375-tall box centred in the cell, running from 0.3125 to 0.6875 on x
            // and z.
            bb.SetMinMax(position + new Vector3(0.3125f, 0, 0.3125f), position + new Vector3(0.6875f, 0.375f, 0.6875f));
            return bb;
        }

        public override byte GetVisibleFaces(BlockData blockData, Vector3i worldPos, out int vertexCount,
            byte initResult = 0)
        {
            // The value 63 sets all six face bits. For metadata 9, AND-ing with 223 clears bit 32,
            // leaving 31.
            byte faces = 63; // 111111
            if (blockData.Metadata == 9)
                faces &= 223;

            // An empty pot (metadata 0) or metadata 9 uses 40 vertices; every other value uses 48.
            vertexCount = blockData.Metadata == 0 || blockData.Metadata == 9
                ? 40
                : 48;
            return faces;
        }

        public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory)
        {
            BlockBuilder = blockBuilderFactory.CreateFlowerPotBuilder();
        }

        public override void OnNeighborBlockChange(
            IBlocksProcessService blockProcessService,
            Vector3i position,
            Vector3i direction
        )
        {
            // Only changes from the up direction matter. If no block is found at the given
            // position, the block one cell above it is broken.
            if (direction != Vector3i.Up) return;
            if (Map.GetBlock(position.X, position.Y, position.Z) == null)
                BreakBlock(blockProcessService, position + Vector3i.Up);
        }

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            var rect = atlasResources.GetBlockTextureRect("flower_pot");
            // Side and top are 0.375-scaled pieces of the pot texture at different offsets, and
            // the inner bottom is a 0.25-scaled piece. The inventory icon uses the block's own
            // TextureName instead.
            _sideTexture = rect.Scale(0.375f, 0.375f).Translate(10, 0);
            _topTexture = rect.Scale(0.375f, 0.375f).Translate(10, 12);
            _internalTexture = rect.Scale(0.25f, 0.25f).Translate(12, 24);
            _itemTexture = atlasResources.GetBlockTextureRect(TextureName);
        }

        private Rect _internalTexture;
        private Rect _itemTexture;
        private Rect _sideTexture;
        private Rect _topTexture;
    }
}
