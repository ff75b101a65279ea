using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Service.Singleplayer.ChunkContent.Biome;
using Planet.Tools.Map;

namespace Planet.Service.Singleplayer.ChunkContent.Generator
{
    /// <summary>
    /// Bush: one log under a low mound of leaves, three layers high and shrinking upwards.
    /// </summary>
    public class ShrubTreeDecorator : StandardTreeDecorator
    {
        public ShrubTreeDecorator(IBlockDataFactory blockDataFactory)
            : base(blockDataFactory)
        {
        }

        public override DecoratorType Type => DecoratorType.ShrubTree;

        protected override int HeightAbove => 3;

        protected override int TrunkLengthMax => 2;

        protected override int TrunkLengthMin => 1;

        /// <summary>
        /// Builds three square layers from blockY upwards with radius 2, 1 and 0, that is 5x5, 3x3
        /// and a single block, at most 35 leaves. Only the leaves PlaceLeaf accepts are returned.
        /// </summary>
        protected override IEnumerable<Vector3i> CreateLeaves(int blockX, int blockY, int blockZ, System.Random random, int trunkLength, TreeData treeData)
        {
            var leaves = new List<Vector3i>();

            for (var y = blockY; y <= blockY + 2; ++y)
            {
                var radius = 2 - (y - blockY);

                for (var x = blockX - radius; x <= blockX + radius; ++x)
                {
                    for (var z = blockZ - radius; z <= blockZ + radius; ++z)
                    {
                        var isCorner = System.Math.Abs(x - blockX) == radius && System.Math.Abs(z - blockZ) == radius;

                        // The lone top block counts as its own corner, so radius > 0 keeps it.
                        // random is drawn only for corners; reordering these tests shifts the
                        // random sequence and changes the shape for the same seed.
                        if (isCorner && radius > 0 && random.Next(2) == 0)
                        {
                            continue;
                        }

                        if (PlaceLeaf(x, y, z, treeData))
                        {
                            leaves.Add(new Vector3i(x, y, z));
                        }
                    }
                }
            }

            return leaves;
        }
    }
}
