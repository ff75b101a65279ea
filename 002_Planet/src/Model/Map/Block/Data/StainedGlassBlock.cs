/*
 * Defines a stained glass block with sixteen color variants on top of ColoredBlock. The
 * constructor passes the key list and marks the block as a transparent full cube. InitBuilder
 * creates the stained glass builder and takes the builder's vertex set that carries a z-fighting
 * offset, not the plain one.
 */
using Planet.Enums;
using Planet.Model.Map.Block.Builder;
using Planet.Model.Map.Block.Material;

namespace Planet.Model.Map.Block.Data
{
    /// <summary>
    /// Similar to normal glass but has the ability to change color.
    /// </summary>
    public class StainedGlassBlock : ColoredBlock
    {
        /// <summary>
        /// Sixteen keys in the same color order as the clay and pane lists; each key's position is
        /// the index seen through BlockKeys.
        /// </summary>
        private static readonly string[] StainedGlassTypes =
            {
                LangResources.Blocks.StainedGlassWhite,
                LangResources.Blocks.StainedGlassOrange,
                LangResources.Blocks.StainedGlassMagenta,
                LangResources.Blocks.StainedGlassLightBlue,
                LangResources.Blocks.StainedGlassYellow,
                LangResources.Blocks.StainedGlassLime,
                LangResources.Blocks.StainedGlassPink,
                LangResources.Blocks.StainedGlassGray,
                LangResources.Blocks.StainedGlassLightGray,
                LangResources.Blocks.StainedGlassCyan,
                LangResources.Blocks.StainedGlassPurple,
                LangResources.Blocks.StainedGlassBlue,
                LangResources.Blocks.StainedGlassBrown,
                LangResources.Blocks.StainedGlassGreen,
                LangResources.Blocks.StainedGlassRed,
                LangResources.Blocks.StainedGlassBlack
            };
        
        public StainedGlassBlock(byte id) : base(id, BlockMaterial.Glass)
        {
            BlockKeys = StainedGlassTypes;
            IsTransparent = true;
            IsCube = true;
        }

        public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory)
        {
            BlockBuilder = blockBuilderFactory.CreateStainedGlassBlockBuilder();
            // Takes the offset vertices from the builder, so it has to follow the builder
            // assignment above.
            Vertices = BlockBuilder.DefaultVerticesWithZFightingOffset;
        }
    }
}
