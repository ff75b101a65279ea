/*
 * Defines the wool block, a cloth coloured block whose name keys are sixteen language entries and
 * which is built by the shared coloured-block builder.
 */
using Planet.Enums;
using Planet.Model.Map.Block.Builder;
using Planet.Model.Map.Block.Material;

namespace Planet.Model.Map.Block.Data
{
    public class WoolBlock : ColoredBlock
    {
        /// <summary>
        /// Static, so every wool block gets this same array as its BlockKeys.
        /// </summary>
        private static readonly string[] WoolTypes = {
            LangResources.Blocks.Wool, LangResources.Blocks.WoolOrange, LangResources.Blocks.WoolMagenta,
            LangResources.Blocks.WoolLightBlue, LangResources.Blocks.WoolYellow, LangResources.Blocks.WoolLime,
            LangResources.Blocks.WoolPink, LangResources.Blocks.WoolGrey, LangResources.Blocks.WoolLightGrey,
            LangResources.Blocks.WoolCyan, LangResources.Blocks.WoolPurple, LangResources.Blocks.WoolBlue,
            LangResources.Blocks.WoolBrown, LangResources.Blocks.WoolGreen, LangResources.Blocks.WoolRed,
            LangResources.Blocks.WoolBlack
        };

        public WoolBlock(byte id) : base(id, BlockMaterial.Cloth)
        {
            BlockKeys = WoolTypes;
        }

        public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory)
        {
            BlockBuilder = blockBuilderFactory.CreateColoredBlockBuilder();

            // Vertices are taken from the builder, so they are set only once InitBuilder has run.
            Vertices = BlockBuilder.Vertices;
        }
    }
}
