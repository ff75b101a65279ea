/*
 * Defines a cake eaten one slice per activation, with its metadata counting the slices taken.
 * OnBlockActivated increments the count and removes the cake when it reaches 7.
 * GetSelectedBoundingBox and GetFace shrink the box and the face textures along X by one eighth
 * per slice, and the Left face shows the inner texture once a slice is gone. The cake needs solid
 * ground to be placed, and it breaks when the block under it is removed.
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
    public class CakeBlock : Block
    {
        /// <summary>
        /// DefaultOffset is the 1/16 inset of the uneaten cake, and PieceSize is the width of one
        /// slice, 1/8.
        /// </summary>
        private const float DefaultOffset = 0.0625f;
        private const float PieceSize = 0.125f;
        private Rect _textureBotom;
        private Rect _textureInner;
        private Rect _textureSide;
        private Rect _textureTop;

        public override bool IsInteractive
        {
            get { return true; }
        }

        public CakeBlock(byte id) : base(id, BlockMaterial.Cake)
        {
            IsCube = false;
            IsTransparent = true;
            LightOpacity = 0;
        }

        public override Vector2 GetCrashParticleFace(byte metaData = 0)
        {
            // Picks a random point near the top-face texture origin. Each axis takes a random
            // value up to 0.1, subtracts ParticleFaceAdjustFactor, and clamps the result between
            // zero and the maximum offset.
            float offsetX = MathU.Clamp((float)Rnd.NextDouble() / 10f - ParticleFaceAdjustFactor, 0f, MaxParticleFaceOffsetX);
            float offsetY = MathU.Clamp((float)Rnd.NextDouble() / 10f - ParticleFaceAdjustFactor, 0f, MaxParticleFaceOffsetY);
            return new Vector2(GetFace(CubeFace.Top, CardinalDirections.North).x + offsetX,
                                 GetFace(CubeFace.Top, CardinalDirections.North).y + offsetY);
        }

        public override bool CanBePlaced(CardinalDirections side, Vector3i hitPosition)
        {
            // Looks at the cell below the one the cake would occupy; its material must be solid.
            Vector3i vector3I = hitPosition + (Vector3i)side + Vector3i.Down;
            return base.CanBePlaced(side, hitPosition) && Map.GetBlockMaterial(vector3I.X, vector3I.Y, vector3I.Z).IsSolid;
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
            Rect textureSide;
            switch (face)
            {
                case CubeFace.Top:
                    textureSide = _textureTop;
                    break;
                case CubeFace.Bottom:
                    textureSide = _textureBotom;
                    break;
                case CubeFace.Left:
                    // Once metadata is above 0, the Left face shows the inner texture instead of
                    // the side.
                    textureSide = metadata == 0 ? _textureSide : _textureInner;
                    break;
                default:
                    textureSide = _textureSide;
                    break;
            }
            // Faces up to Bottom in CubeFace order, plus Front and Back, are narrowed to match the
            // shorter box. Example: metadata 2 scales the width by 0.9375 - 0.25 = 0.6875, the
            // same as the box width 1 - 0.3125.
            if (metadata != 0 && (face <= CubeFace.Bottom || face == CubeFace.Front || face == CubeFace.Back))
            {
                textureSide = EnhancedMath.Scale(textureSide, 0.9375f - PieceSize * metadata, 1f);
            }
            return textureSide;
        }

        public override Bounds GetSelectedBoundingBox(Vector3i position, byte metadata)
        {
            var bounds = new Bounds();
            // Only min X moves with the slice count: metadata 3 gives min x = 0.0625 + 0.375 =
            // 0.4375. Height stays at 0.5, and Z stays inset by 1/16 on both sides.
            Vector3 min = new Vector3(DefaultOffset + metadata * PieceSize, 0f, DefaultOffset) + position;
            Vector3 max = new Vector3(1f, 0.5f, 0.9375f) + position;
            bounds.SetMinMax(min, max);
            return bounds;
        }

        public override byte GetVisibleFaces(BlockData blockData, Vector3i worldPos, out int vertexCount,
                                             byte initResult = 0)
        {
            // Five face bits (31) are always set, with 20 vertices, and the base method is not
            // called. The bottom bit 32 and four more vertices are added only when the block below
            // is not opaque or is transparent.
            var visibleFace = (byte)(initResult | 31);
            vertexCount = 20;
            BlockData blockDataBot = Map.GetBlockData(worldPos + Vector3i.Down);
            if (!blockDataBot.IsOpaque || blockDataBot.IsTransparent)
            {
                visibleFace |= 32;
                vertexCount += 4;
            }
            return visibleFace;
        }

        public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory)
        {
            BlockBuilder = blockBuilderFactory.CreateCakeBuilder();
            Vertices = BlockBuilder.Vertices;
        }

        public override bool IsPlacedRelativePlayer()
        {
            return false;
        }

        public override Vector3i? OnBlockActivated(IBlocksProcessService blockProcessService, Vector3i position, BlockData blockData)
        {
            // The old count is kept before the write so the increment uses it. Data loses the old
            // metadata bits and gains old + 1, so 2 becomes 3. When the updated metadata reads 7
            // the cake is broken. The position is returned in every case.
            byte metadata = blockData.Metadata;
            blockData.Data &= (byte)~blockData.Metadata;
            blockData.Data |= (byte)(metadata + 1);
            blockProcessService.PutBlockData(blockData.Id, blockData.Data, position);
            if (blockData.Metadata == 7)
            {
                this.BreakBlock(blockProcessService, position);
            }
            return new Vector3i?(position);
        }

        public override void OnNeighborBlockChange(IBlocksProcessService blockProcessService, Vector3i position,
                                                   Vector3i direction)
        {
            // Acts only when the changed block is directly below the cake (position + Up is the
            // cake) and that cell is now empty.
            if ((direction != Vector3i.Up) ||
                (Map.GetBlock(position.X, position.Y, position.Z) != null))
            {
                return;
            }
            BreakBlock(blockProcessService, position + Vector3i.Up);
        }

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            _textureSide = atlasResources.GetBlockTextureRect("cake_side");
            _textureTop = atlasResources.GetBlockTextureRect("cake_top");
            _textureBotom = atlasResources.GetBlockTextureRect("cake_bottom");
            _textureInner = atlasResources.GetBlockTextureRect("cake_inner");
        }
    }
}
