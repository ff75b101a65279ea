/*
 * Describes a beacon whose three world textures are chosen by metadata and whose previews use two
 * item textures. RegisterTexture fills every rectangle and has to run before any face is
 * requested, because the fields start as empty rects. GetVisibleFaces reuses the base face test
 * and then adds a fixed number of vertices. Crash particles sample the central texture.
 */
namespace Planet.Model.Map.Block.Data
{
    using Atlas;
    using Builder;
    using Enums;
    using Material;
    using Tools;
    using Tools.Map;
    using UnityEngine;

    /// <summary>
    /// Beacon block class.
    /// </summary>
    public class BeaconBlock : Block
    {
        #region Instance Fields & Properties

        public override bool IsFullyOpaque => false;


        private Rect _bottomPartTexture;
        private Rect _centralPartTexture;
        private Rect _externalPartTexture;
        private Rect _itemSideTexture;
        private Rect _itemTopTexture;

        #endregion

        #region Constructors

        public BeaconBlock(byte id, BlockMaterial material) : base(id, material)
        {
        }

        #endregion

        #region Instance Methods

        public override Vector2 GetCrashParticleFace(byte metaData = 0)
        {
            // A draw from [0, 0.1) less ParticleFaceAdjustFactor is clamped between 0 and the
            // maximum offset. Any draw below the adjust factor clamps to 0, which puts the
            // particle at the face's corner.
            float x = MathU.Clamp((float) Block.Rnd.NextDouble() / 10 - ParticleFaceAdjustFactor, 0, MaxParticleFaceOffsetX);
            float y = MathU.Clamp((float) Block.Rnd.NextDouble() / 10 - ParticleFaceAdjustFactor, 0, MaxParticleFaceOffsetY);
            // Metadata 2 selects the central texture, so particles always sample it.
            var face = GetFace(CubeFace.Top, CardinalDirections.North, 2);
            return new Vector2(face.x + x, face.y + y);
        }

        public override Rect GetFace(CubeFace face, CardinalDirections dir = CardinalDirections.North, byte metadata = 0)
        {
            // Metadata picks the part. Value 1 is the base and 2 is the central piece. Value 4,
            // and every other value, is the outer frame.
            switch (metadata)
            {
                // The base texture is scaled by 0.75 by 0.75 on the top and bottom faces, and by
                // 0.75 by 3/16 on the sides.
                case 1:
                    // внешняя часть основания
                    return face == CubeFace.Top || face == CubeFace.Bottom ? EnhancedMath.Scale(_bottomPartTexture, 0.75f, 0.75f) : EnhancedMath.Scale(_bottomPartTexture, 0.75f, 3f / 16f);
                case 2:
                    // прожектор наверху
                    return _centralPartTexture;
                case 4:
                    // рама вокруг прожектора
                    return _externalPartTexture;
                default:
                    return _externalPartTexture;
            }
        }

        public override Rect GetPreviewFace(CubeFace face, byte metaData = 0)
        {
            if (face != CubeFace.Top)
            {
                // Every face except Top uses the side item texture in previews.
                return _itemSideTexture;
            }
            return _itemTopTexture;
        }

        public override byte GetVisibleFaces(BlockData blockData, Vector3i worldPos, out int vertexCount, byte initResult = 0)
        {
            var visibleFaces = base.GetVisibleFaces(blockData, worldPos, out vertexCount, initResult);
            if (vertexCount != 0)
            {
                // A fixed 44 vertices are added to the base count. When the base reports no
                // visible vertices, the count stays 0 and nothing is emitted.
                vertexCount = vertexCount + 44;
            }
            return visibleFaces;
        }

        public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory)
        {
            BlockBuilder = blockBuilderFactory.CreateBeaconBlockBuilder();
            // Uses the builder's vertex set with a z-fighting offset, as GlassBlock does.
            Vertices = BlockBuilder.DefaultVerticesWithZFightingOffset;
        }

        public override void RegisterTexture(IAtlasResources atlasResources)
        {
            _bottomPartTexture = atlasResources.GetBlockTextureRect("obsidian");
            _centralPartTexture = atlasResources.GetBlockTextureRect("beacon");
            _externalPartTexture = atlasResources.GetBlockTextureRect("glass");
            _itemTopTexture = atlasResources.GetBlockTextureRect("beacon_top_item");
            _itemSideTexture = atlasResources.GetBlockTextureRect("beacon_side_item");
        }

        #endregion
    }
}
