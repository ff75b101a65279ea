/*
 * Defines a stained clay block with sixteen color variants on top of ColoredBlock, supplying only
 * its key list, a stone material and a colored builder. The constructor hands the keys to the base
 * class. InitBuilder must run before Vertices holds anything, because the vertices are read from
 * the builder it creates.
 */
using Planet.Enums;
using Planet.Model.Map.Block.Builder;
using Planet.Model.Map.Block.Material;
using Planet.Tools.Map;

namespace Planet.Model.Map.Block.Data
{
    /// <summary>
    /// The blocks of stained clay are alike in characteristics.
    /// The main difference is the color.
    /// </summary>
    public class StainedClayBlock : ColoredBlock
    {
        /// <summary>
        /// Sixteen keys in a fixed color order; the position of each key is the index ColoredBlock
        /// sees through BlockKeys, so reordering them changes which color each index gets.
        /// </summary>
        private static readonly string[] ClayTypes =
            {
                LangResources.Blocks.StainedClayWhite,
                LangResources.Blocks.StainedClayOrange,
                LangResources.Blocks.StainedClayMagenta,
                LangResources.Blocks.StainedClayLightBlue,
                LangResources.Blocks.StainedClayYellow,
                LangResources.Blocks.StainedClayLime,
                LangResources.Blocks.StainedClayPink,
                LangResources.Blocks.StainedClayGrey,
                LangResources.Blocks.StainedClayLightGrey,
                LangResources.Blocks.StainedClayCyan,
                LangResources.Blocks.StainedClayPurple,
                LangResources.Blocks.StainedClayBlue,
                LangResources.Blocks.StainedClayBrown,
                LangResources.Blocks.StainedClayGreen,
                LangResources.Blocks.StainedClayRed,
                LangResources.Blocks.StainedClayBlack
            };
        
        public StainedClayBlock(byte id)
            : base(id, BlockMaterial.Stone)
        {
            BlockKeys = ClayTypes;
        }

        public override void InitBuilder(IBlockBuilderFactory blockBuilderFactory)
        {
            BlockBuilder = blockBuilderFactory.CreateColoredBlockBuilder();
            // Read from the builder created on the line above, so this line must stay after that
            // assignment.
            Vertices = BlockBuilder.Vertices;
        }
    }
}
