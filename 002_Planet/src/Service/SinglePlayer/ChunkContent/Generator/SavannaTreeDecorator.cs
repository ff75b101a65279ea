using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Service.Singleplayer.ChunkContent.Biome;
using Planet.Tools.Map;

namespace Planet.Service.Singleplayer.ChunkContent.Generator
{
    /// <summary>
    /// Acacia-like tree: the trunk leans to one side over its upper part and ends in a flat,
    /// wide canopy.
    /// </summary>
    public class SavannaTreeDecorator : StandardTreeDecorator
    {
        private static readonly Vector2i[] LeanDirections =
        {
            new Vector2i(1, 0), new Vector2i(-1, 0), new Vector2i(0, 1), new Vector2i(0, -1)
        };

        public SavannaTreeDecorator(IBlockDataFactory blockDataFactory)
            : base(blockDataFactory)
        {
        }

        public override DecoratorType Type => DecoratorType.SavannaTree;

        protected override int TrunkLengthMax => 8;

        protected override int TrunkLengthMin => 5;

        protected override IEnumerable<Vector3i> CreateDecorationAt(int blockX, int blockY, int blockZ, System.Random random)
        {
            var treeData = PickTreeData(blockX, blockY, blockZ, random);
            var trunkLength = random.Next(TrunkLengthMin, TrunkLengthMax);
            var lean = LeanDirections[random.Next(LeanDirections.Length)];
            // The trunk starts leaning after 1 to 3 logs less than its full length.
            var leanStart = trunkLength - 1 - random.Next(3);
            var x = blockX;
            var z = blockZ;

            for (var i = 0; i < trunkLength; ++i)
            {
                if (i >= leanStart && i > 1)
                {
                    x += lean.X;
                    z += lean.Z;
                }

                SetBlockData(x, blockY + i, z, treeData.TreeLogId, treeData.LogMetadata);
            }

            var leaves = new List<Vector3i>();
            var top = blockY + trunkLength;

            // A wide layer of radius 3 without corners, with a smaller one of radius 1 above it.
            for (var layer = 0; layer < 2; ++layer)
            {
                var y = top - 1 + layer;
                var radius = layer == 0 ? 3 : 1;

                for (var dx = -radius; dx <= radius; ++dx)
                {
                    for (var dz = -radius; dz <= radius; ++dz)
                    {
                        if (layer == 0 && System.Math.Abs(dx) == radius && System.Math.Abs(dz) == radius)
                        {
                            continue;
                        }

                        if (PlaceLeaf(x + dx, y, z + dz, treeData))
                        {
                            leaves.Add(new Vector3i(x + dx, y, z + dz));
                        }
                    }
                }
            }

            return leaves;
        }

        protected override bool IsAValidLocationForDecoration(int blockX, int blockY, int blockZ)
        {
            // The lean and the wide canopy need a larger margin from the chunk edge.
            if (Map == null && (blockX < 5 || blockZ < 5 || blockX > 10 || blockZ > 10))
            {
                return false;
            }

            return base.IsAValidLocationForDecoration(blockX, blockY, blockZ);
        }
    }
}
