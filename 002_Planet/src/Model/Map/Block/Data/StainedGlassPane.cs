/*
 * Defines a stained glass pane with sixteen color variants, built on ColoredCrossPaneBlock. The
 * constructor supplies the key list and marks the pane transparent. InitBuilder creates the
 * colored cross-pane builder and then copies its vertices, so the builder has to exist before the
 * vertices are read.
 */
using Planet.Enums;
using Planet.Model.Map.Block.Builder;
using Planet.Model.Map.Block.Material;

namespace Planet.Model.Map.Block.Data
{
    public class StainedGlassPane : ColoredCrossPaneBlock
    {
        /// <summary>
        /// The keys follow the same sixteen-color order as the stained glass block, so one index
        /// gives the same color name in both lists.
        /// </summary>
        private static readonly string[] StainedGlassTypes =
            {
                LangResources.Blocks.StainedPaneGlassWhite,
                LangResources.Blocks.StainedPaneGlassOrange,
                LangResources.Blocks.StainedPaneGlassMagenta,
                LangResources.Blocks.StainedPaneGlassLightBlue,
                LangResources.Blocks.StainedPaneGlassYellow,
                LangResources.Blocks.StainedPaneGlassLime,
                LangResources.Blocks.StainedPaneGlassPink,
                LangResources.Blocks.StainedPaneGlassGray,
                LangResources.Blocks.StainedPaneGlassLightGray,
                LangResources.Blocks.StainedPaneGlassCyan,
                LangResources.Blocks.StainedPaneGlassPurple,
                LangResources.Blocks.StainedPaneGlassBlue,
                LangResources.Blocks.StainedPaneGlassBrown,
                LangResources.Blocks.StainedPaneGlassGreen,
                LangResources.Blocks.StainedPaneGlassRed,
                LangResources.Blocks.StainedPaneGlassBlack
            };
        
        public StainedGlassPane(byte id) : base(id, BlockMaterial.Glass)
        {
            BlockKeys = StainedGlassTypes;
            // Only transparency is set here; IsCube is left as the base class sets it.
            IsTransparent = true;
        }

        public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory)
        {
            BlockBuilder = blockBuilderFactory.CreateColoredCrossPaneBuilder();
            Vertices = BlockBuilder.Vertices;
        }
    }
}
