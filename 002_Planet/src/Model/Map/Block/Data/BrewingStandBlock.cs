/*
 * Models a brewing stand whose parts are selected by metadata bits 8 and 16 in GetFace. Selection
 * uses a thin slab over the cell floor, and collision adds a narrow central column. Particles
 * appear only when the cell above isn't opaque. GetVisibleFaces always sets bit 16, starts from 28
 * vertices and adds 16 for each open face. RegisterTexture has to run before any face is
 * requested.
 */
namespace Planet.Model.Map.Block.Data
{
    using Atlas;
    using Builder;
    using Enums;
    using Material;
    using Model.Particles;
    using Tools;
    using Tools.Map;
    using UnityEngine;

    /// <summary>
    /// Класс стенда варки.
    /// </summary>
    public class BrewingStandBlock : Block
    {
        #region Instance Fields & Properties

        public override bool CanBeOpen => true;

        private Rect _textureBottom;
        private Rect _textureItem;
        private Rect _textureSide;

        #endregion

        #region Constructors

        public BrewingStandBlock(byte id, BlockMaterial material) : base(id, material)
        {
            IsCube = false;
            IsTransparent = true;
            LightOpacity = 0;
        }

        #endregion

        #region Instance Methods

        public override Bounds[] GetCollisionBoundingBoxes(Vector3i position, byte metadata)
        {
            // This vector is used as an offset from the cell corner. The column's centre is
            // position + (0.5, 0.4375, 0.5), so a 0.125-wide, 0.875-tall box spans y from 0 to
            // 0.875 in the middle of the cell.
            var size = new Vector3(0.5f, 0.4375f, 0.5f);
            var pedestalBox = new Bounds((Vector3) position + size, new Vector3(0.125f, 0.875f, 0.125f));
            return new[] {GetSelectedBoundingBox(position, metadata), pedestalBox};
        }

        public override Vector2 GetCrashParticleFace(byte metaData = 0)
        {
            var x = MathU.Clamp((float) Block.Rnd.NextDouble() / 10 - ParticleFaceAdjustFactor, 0, MaxParticleFaceOffsetX);
            var y = MathU.Clamp((float) Block.Rnd.NextDouble() / 10 - ParticleFaceAdjustFactor, 0, MaxParticleFaceOffsetY);
            // Metadata 8 selects the scaled stone texture, so particles sample it.
            return new Vector2(GetFace(CubeFace.Bottom, CardinalDirections.North, 8).x + x, GetFace(CubeFace.Bottom, CardinalDirections.North, 8).y + y);
        }

        public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North, byte metadata = 0)
        {
            // Only bits 8 and 16 choose the part. Value 8 is the stone part, 16 a narrow strip of
            // the side texture, and 24 the side pieces; 0 falls to the plain stone texture.
            switch (metadata & 24)
            {
                case 8:
                    // 0.375 is 6/16 and 0.125 is 2/16, so top and bottom get a square patch and
                    // the sides a thin strip.
                    return face == CubeFace.Top || face == CubeFace.Bottom ? EnhancedMath.Scale(_textureBottom, 0.375f, 0.375f) : EnhancedMath.Scale(_textureBottom, 0.375f, 0.125f);
                case 16:
                    // The side texture is scaled to 2/16 wide, and to 2/16 or 14/16 high depending
                    // on the face, then moved by Translate with 14 on x.
                    return face == CubeFace.Top || face == CubeFace.Bottom ? EnhancedMath.Translate(EnhancedMath.Scale(_textureSide, 0.125f, 0.125f), 14f, 0f) : EnhancedMath.Translate(EnhancedMath.Scale(_textureSide, 0.125f, 0.875f), 14f, 0f);
                case 24:
                    switch (face)
                    {
                        case CubeFace.Front:
                            // Bits 1, 2 and 4 choose a positive or negative 0.5 horizontal factor
                            // for Front, Back and Right. Left, Top and Bottom always use -0.5.
                            return EnhancedMath.Scale(_textureSide, (byte) (metadata & 1) == 1 ? 0.5f : -0.5f, 1f);
                        case CubeFace.Back:
                            return EnhancedMath.Scale(_textureSide, (byte) (metadata & 2) == 2 ? 0.5f : -0.5f, 1f);
                        case CubeFace.Right:
                            return EnhancedMath.Scale(_textureSide, (byte) (metadata & 4) == 4 ? 0.5f : -0.5f, 1f);
                        default:
                            return EnhancedMath.Scale(_textureSide, -0.5f, 1f);
                    }
                default:
                    return _textureBottom;
            }
        }

        public override ParticleProperty GetParticleProperty(Vector3i pos)
        {
            // An opaque block above suppresses particles, and null is returned to signal none.
            if (Map.GetBlockData(pos.X, pos.Y + 1, pos.Z).IsOpaque)
            {
                return null;
            }

            // Particles start 0.375 above the cell floor at the cell's x and z corner.
            var position = new Vector3(pos.X, pos.Y + 0.375f, pos.Z);
            return new ParticleProperty(position, 0, ParticleType.BrewingStand);
        }

        public override Rect GetPreviewFace(CubeFace face, byte metaData = 0)
        {
            return _textureItem;
        }

        public override Bounds GetSelectedBoundingBox(Vector3i position, byte metadata)
        {
            // A full-width slab 1/8 high, centred at 1/16, so it covers y from 0 to 0.125.
            var center = (Vector3) position + new Vector3(0.5f, 0.0625f, 0.5f);
            var size = new Vector3(1, 0.125f, 1);
            return new Bounds(center, size);
        }

        public override byte GetVisibleFaces(BlockData blockData, Vector3i worldPos, out int vertexCount, byte initResult = 0)
        {
            // Bit 16 is set whatever the neighbours are, and any bits passed in initResult are
            // kept.
            var result = (byte) (initResult | 16);
            vertexCount = 28;
            var localPos = Chunk.ToLocalPosition(worldPos);
            var chunkPosition = Chunk.ToChunkPosition(worldPos);
            var chunk = Map.GetChunk(chunkPosition);

            for (var i = 0; i < Vector3i.Directions.Length; i++)
            {
                var direction = (byte) (1 << i);
                BlockData neighbourBlock;

                var globalPosition = localPos + Vector3i.Directions[i];
                // In-chunk neighbours are read from the chunk; positions outside its 16 by SIZE_Y
                // by 16 range are read through the map.
                if (globalPosition.X >= 0 && globalPosition.X < 16 &&
                    globalPosition.Y >= 0 && globalPosition.Y < Chunk.SIZE_Y &&
                    globalPosition.Z >= 0 && globalPosition.Z < 16)
                {
                    neighbourBlock = chunk.GetBlockData(globalPosition.X, globalPosition.Y, globalPosition.Z);
                }
                else
                {
                    var neighbourPosition = worldPos + Vector3i.Directions[i];
                    neighbourBlock = Map.GetBlockData(neighbourPosition.X, neighbourPosition.Y, neighbourPosition.Z);
                }

                // Id 255 sets bit 128 instead of the face bit and adds no vertices.
                if (neighbourBlock.Id == 255)
                {
                    result |= 128;
                    continue;
                }
                // Each face next to a non-opaque or transparent block is shown and costs 16
                // vertices. For example, four open neighbours give 28 + 64 = 92.
                if (!neighbourBlock.IsOpaque || neighbourBlock.IsTransparent)
                {
                    result |= direction;
                    vertexCount = vertexCount + 16;
                    continue;
                }
            }
            return result;
        }

        /// <inheritdoc />
        public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory)
        {
            BlockBuilder = blockBuilderFactory.CreateBrewingStandBlockBuilder();
            Vertices = BlockBuilder.Vertices;
        }

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            // Stone serves the base parts; the item texture is used only for previews.
            _textureBottom = atlasResources.GetBlockTextureRect("stone");
            _textureSide = atlasResources.GetBlockTextureRect("brewing_stand_block");
            _textureItem = atlasResources.GetBlockTextureRect("brewing_stand");
        }

        #endregion
    }
}
