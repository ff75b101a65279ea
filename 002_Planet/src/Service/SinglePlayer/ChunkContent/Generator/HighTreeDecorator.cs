using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Service.Singleplayer.ChunkContent.Biome;
using Planet.Tools.Map;

namespace Planet.Service.Singleplayer.ChunkContent.Generator
{
    /// <summary>
    /// Tall tree of 8 to 12 logs crowned by a ball of leaves.
    /// </summary>
    public class HighTreeDecorator : StandardTreeDecorator
    {
        public HighTreeDecorator(IBlockDataFactory blockDataFactory)
            : base(blockDataFactory)
        {
        }

        public override DecoratorType Type => DecoratorType.HighTree;

        /// <summary>
        /// These two bounds set the trunk range; the crown comes from the override below.
        /// </summary>
        protected override int TrunkLengthMax => 13;

        protected override int TrunkLengthMin => 8;

        protected override IEnumerable<Vector3i> CreateLeaves(int blockX, int blockY, int blockZ, System.Random random, int trunkLength, TreeData treeData)
        {
            // A spherical crown instead of the one the standard tree builds.
            return CreateLeavesSphere(blockX, blockY, blockZ, random, trunkLength, treeData);
        }
    }
}
