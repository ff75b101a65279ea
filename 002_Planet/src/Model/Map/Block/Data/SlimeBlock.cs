/*
 * A slime block: a translucent cube that is never fully opaque, drawn by its own builder, with
 * extra vertices added beyond the usual face quads.
 */
namespace Planet.Model.Map.Block.Data
{
    using Builder;
    using Material;
    using Tools.Map;

    /// <inheritdoc />
    /// <summary>
    /// Model of a slime block.
    /// </summary>
    public class SlimeBlock : Block
    {
        /// <inheritdoc />
        public override bool IsFullyOpaque
        {
            get { return false; }
        }

        /// <inheritdoc />
        public SlimeBlock(byte id, BlockMaterial material) : base(id, material)
        {
            // It is translucent but not transparent, and it lets all light through.
            IsTranslucent = true;
            IsTransparent = false;
            LightOpacity = 0;
        }

        /// <inheritdoc />
        public override byte GetVisibleFaces(BlockData blockData, Vector3i worldPos, out int vertexCount,
            byte initResult = 0)
        {
            var result = base.GetVisibleFaces(blockData, worldPos, out vertexCount, initResult);
            // Example: two visible faces give 8 vertices from the base, plus 24 makes 32. A fully
            // hidden block stays at 0.
            if (vertexCount != 0) // If is visible, add a 2px gap between each face
                vertexCount += 6 * 4;
            return result;
        }

        /// <inheritdoc />
        public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory)
        {
            // Vertices are taken from this same builder so the vertex data matches the geometry it
            // builds.
            BlockBuilder = blockBuilderFactory.CreateSlimeBlockBuilder();
            Vertices = BlockBuilder.Vertices;
        }
    }
}
