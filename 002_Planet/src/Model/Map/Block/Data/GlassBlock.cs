/*
 * Defines a transparent breakable block that is built by the simple light builder and uses that
 * builder's vertex set with a z-fighting offset.
 */
namespace Planet.Model.Map.Block.Data
{
    using Atlas;
    using Builder;
    using Material;

    /// <summary>
    /// Glass block.
    /// </summary>
    public class GlassBlock : BreakableBlock
    {
        #region Constructors

        public GlassBlock(byte id, BlockMaterial material) : base(id, material)
        {
            IsTransparent = true;
        }

        #endregion

        #region Instance Methods

        public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory)
        {
            // Vertices come from this builder, so it has to be created first.
            BlockBuilder = blockBuilderFactory.CreateSimpleLightBlockBuilder();
            Vertices = BlockBuilder.DefaultVerticesWithZFightingOffset;
        }

        #endregion
    }
}
