/*
 * Defines a thin coloured carpet, a full-width slab 1/16 high, in the sixteen colours named in
 * StainedGlassTypes. It must rest on a block and breaks when that block is removed.
 * GetVisibleFaces always adds the top face, and adds the bottom face when the cell below shows
 * through. The mesh vertices come from the fixed 1 by 1/16 by 1 size, not from the builder.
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
    public class CarpetBlock : ColoredBlock
    {
        /// <summary>
        /// These are face bits used by GetVisibleFaces: 32 for the face below and 16 for the face
        /// above.
        /// </summary>
        private const byte DownSideBit = 1 << 5;
        private const float MinHeight = 0.0625f;
        private const byte UpSideBit = 1 << 4;
        /// <summary>
        /// Carpet extent passed to Bounds2Vertices in InitBuilder.
        /// </summary>
        private readonly Vector3 _size = new Vector3(1, MinHeight, 1);
        private Rect _textureSide;
        private Rect _textureTop;

        public CarpetBlock(byte id, BlockMaterial material) : base(id, material)
        {
            // BlockKeys supplies the sixteen carpet names, and IconLocalYScale is set to the
            // carpet height.
            IconLocalYScale = MinHeight;
            BlockKeys = StainedGlassTypes;
            IsCube = false;
            IsTransparent = true;
            IsTranslucent = false;
            LightOpacity = 0;
        }

        /// <summary>
        /// Sixteen names, one per colour. The array is static, so it is initialised before any
        /// instance constructor runs, even though it is declared after the constructor that reads
        /// it.
        /// </summary>
        private static readonly string[] StainedGlassTypes = new[]
                                                             {
                                                                 LangResources.Blocks.CarpetWhite,
                                                                 LangResources.Blocks.CarpetOrange,
                                                                 LangResources.Blocks.CarpetMagenta,
                                                                 LangResources.Blocks.CarpetLightBlue,
                                                                 LangResources.Blocks.CarpetYellow,
                                                                 LangResources.Blocks.CarpetLime,
                                                                 LangResources.Blocks.CarpetPink,
                                                                 LangResources.Blocks.CarpetGray,
                                                                 LangResources.Blocks.CarpetLightGray,
                                                                 LangResources.Blocks.CarpetCyan,
                                                                 LangResources.Blocks.CarpetPurple,
                                                                 LangResources.Blocks.CarpetBlue,
                                                                 LangResources.Blocks.CarpetBrown,
                                                                 LangResources.Blocks.CarpetGreen,
                                                                 LangResources.Blocks.CarpetRed,
                                                                 LangResources.Blocks.CarpetBlack,
                                                             };

        public override bool CanBePlaced(CardinalDirections side, Vector3i hitPosition)
        {
            // The cell under the carpet's target cell must hold a block of any material, checked
            // before the base rules.
            Vector3i position = hitPosition + (Vector3i)side + Vector3i.Down;
            return Map.GetBlock(position) != null && base.CanBePlaced(side, hitPosition);
        }

        public override Bounds[] GetCollisionBoundingBoxes(Vector3i position, byte metadata)
        {
            return new Bounds[] { GetSelectedBoundingBox(position, metadata) };
        }

        public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North, byte metadata = 0)
        {
            return face != CubeFace.Top && face != CubeFace.Bottom ? _textureSide : _textureTop;
        }

        public override Rect GetPreviewFace(CubeFace face, byte metaData = 0)
        {
            return _textureTop;
        }

        public override Bounds GetSelectedBoundingBox(Vector3i position, byte metadata)
        {
            var bounds = new Bounds();
            // The box starts ZFightingOffset above the floor rather than at 0, and its top is the
            // 1/16 carpet height. Collision uses the same box.
            bounds.SetMinMax(new Vector3(0f, Planet.Model.Map.Block.Builder.BlockBuilder.ZFightingOffset, 0f) + position,
                             new Vector3(1f, MinHeight, 1f) + position);
            return bounds;
        }

        public override byte GetVisibleFaces(BlockData blockData, Vector3i worldPos, out int vertexCount,
                                             byte initResult = 0)
        {
            // Vertex counts rise only when a bit is newly set, so a face the base already reported
            // is not counted twice. For example, if the base returned the top bit, only the bottom
            // face can add 4.
            byte faceBitMask = base.GetVisibleFaces(blockData, worldPos, out vertexCount, initResult);
            BlockData blockDataBot = Map.GetBlockData(worldPos + Vector3i.Down);
            if (!blockDataBot.IsOpaque || blockDataBot.IsTransparent)
            {
                if ((faceBitMask & DownSideBit) == 0)
                {
                    faceBitMask |= DownSideBit;
                    vertexCount += 4;
                }
            }
            if ((faceBitMask & UpSideBit) != 0)
            {
                return faceBitMask;
            }
            // The top face is always drawn.
            faceBitMask |= UpSideBit;
            vertexCount += 4;
            return faceBitMask;
        }

        public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory)
        {
            BlockBuilder = blockBuilderFactory.CreateColoredBlockBuilder();
            // Vertices are generated from the carpet's own thin size instead of being taken from
            // the colored builder.
            Vertices = Planet.Model.Map.Block.Builder.BlockBuilder.Bounds2Vertices(_size);
        }

        public override void OnNeighborBlockChange(IBlocksProcessService blockProcessService, Vector3i position,
                                                   Vector3i direction)
        {
            // Breaks only when the changed block is directly below (position + Up is the carpet)
            // and has become empty.
            if (direction == Vector3i.Up && Map.GetBlock(position.X, position.Y, position.Z) == null)
            {
                BreakBlock(blockProcessService, position + direction, null, true);
            }
        }

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            _textureTop = atlasResources.GetBlockTextureRect(TextureName);
            // The side rect is the same texture cut down to a strip 1/16 as tall, matching the
            // carpet thickness.
            _textureSide = EnhancedMath.Scale(atlasResources.GetBlockTextureRect(TextureName), 1f, MinHeight);
        }
    }
}
