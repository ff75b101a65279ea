using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Service.Singleplayer.ChunkContent.Biome;
using Planet.Tools.Map;

namespace Planet.Service.Singleplayer.ChunkContent.Generator
{
    /// <summary>
    /// Roofed tree: a short 2x2 trunk under a broad, flat roof of leaves two layers thick.
    /// </summary>
    public class CanopyTreeDecorator : MegaTreeDecorator
    {
        public CanopyTreeDecorator(IBlockDataFactory blockDataFactory)
            : base(blockDataFactory)
        {
        }

        public override DecoratorType Type => DecoratorType.CanopyTree;

        protected override int HeightAbove => 10;

        protected override int TrunkLengthMax => 9;

        protected override int TrunkLengthMin => 5;

        /// <summary>
        /// Called once per trunk column; the union made by the caller joins the four roofs into
        /// one.
        /// </summary>
        protected override IEnumerable<Vector3i> CreateLeaves(int blockX, int blockY, int blockZ, System.Random random, int trunkLength, TreeData treeData)
        {
            var leaves = new List<Vector3i>();
            var top = blockY + trunkLength;

            for (var y = top - 1; y <= top; ++y)
            {
                var radius = y == top ? 2 : 3;

                for (var x = blockX - radius; x <= blockX + radius; ++x)
                {
                    for (var z = blockZ - radius; z <= blockZ + radius; ++z)
                    {
                        if (System.Math.Abs(x - blockX) == radius && System.Math.Abs(z - blockZ) == radius)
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
