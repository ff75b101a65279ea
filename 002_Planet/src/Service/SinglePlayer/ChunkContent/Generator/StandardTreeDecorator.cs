using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Service.Singleplayer.ChunkContent.Biome;
using Planet.Tools.Map;

namespace Planet.Service.Singleplayer.ChunkContent.Generator
{
    /// <summary>
    /// Small tree: a trunk of 4 to 6 logs under a canopy of four leaf layers. The wood comes from
    /// TreeData when set, from the sapling when grown, and otherwise from the biome.
    /// </summary>
    public class StandardTreeDecorator : GrowingDecorator
    {
        /// <summary>
        /// Keeps the canopy, which reaches 2 blocks around the trunk, inside the chunk.
        /// </summary>
        private const int StandardBorder = 2;

        public StandardTreeDecorator(IBlockDataFactory blockDataFactory)
            : base(blockDataFactory)
        {
        }

        public override DecoratorType Type => DecoratorType.StandardTree;

        /// <summary>
        /// Rows of air to the sides of the trunk that a free spot needs.
        /// </summary>
        protected virtual int DepthAround => 1;

        /// <summary>
        /// Layers above the spot that must be free.
        /// </summary>
        protected virtual int HeightAbove => TrunkLengthMax + 1;

        /// <summary>
        /// Exclusive upper bound of the trunk length.
        /// </summary>
        protected virtual int TrunkLengthMax => 7;

        protected virtual int TrunkLengthMin => 4;

        private TreeData? _treeData;

        /// <summary>
        /// Fixed wood and leaves. Unset, a grown sapling keeps its own kind (metadata 0 oak, 1
        /// spruce, 2 birch, 3 jungle; the log block knows no other wood, so acacia and dark oak
        /// grow oak), and during generation it is null so the biome picks.
        /// </summary>
        protected TreeData? TreeData
        {
            get
            {
                if (_treeData.HasValue || Map == null)
                {
                    return _treeData;
                }

                var kind = (byte)(GrowingMetadata & 7);
                return kind < 4 ? new TreeData(17, kind, 18, kind) : new TreeData(17, 0, 18, 0);
            }
            set { _treeData = value; }
        }

        protected virtual int WidthAround => 1;

        protected override void DecorateAt(int blockX, int blockY, int blockZ, System.Random random)
        {
            if (IsAValidLocationForDecoration(blockX, blockY, blockZ))
            {
                CreateDecorationAt(blockX, blockY, blockZ, random);
            }
        }

        /// <summary>
        /// blockY is the first free cell above the ground, where a sapling stands when grown.
        /// </summary>
        protected virtual IEnumerable<Vector3i> CreateDecorationAt(int blockX, int blockY, int blockZ, System.Random random)
        {
            var treeData = PickTreeData(blockX, blockY, blockZ, random);
            var trunkLength = random.Next(TrunkLengthMin, TrunkLengthMax);

            for (var y = blockY; y < blockY + trunkLength; ++y)
            {
                SetBlockData(blockX, y, blockZ, treeData.TreeLogId, treeData.LogMetadata);
            }

            return CreateLeaves(blockX, blockY, blockZ, random, trunkLength, treeData);
        }

        /// <summary>
        /// Four layers ending one block above the top log: radius 2 for the lower two and 1 for the
        /// upper two, with the outer corners left out now and then.
        /// </summary>
        protected virtual IEnumerable<Vector3i> CreateLeaves(int blockX, int blockY, int blockZ, System.Random random, int trunkLength, TreeData treeData)
        {
            var leaves = new List<Vector3i>();
            var top = blockY + trunkLength;

            for (var y = top - 3; y <= top; ++y)
            {
                var fromTop = y - top;
                var radius = 1 - fromTop / 2;

                for (var x = blockX - radius; x <= blockX + radius; ++x)
                {
                    for (var z = blockZ - radius; z <= blockZ + radius; ++z)
                    {
                        var isCorner = System.Math.Abs(x - blockX) == radius && System.Math.Abs(z - blockZ) == radius;

                        // The top layer loses all four corners, the others each corner by chance.
                        if (isCorner && (fromTop == 0 || random.Next(2) == 0))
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

        /// <summary>
        /// A ball of leaves around the top of the trunk, for taller trees.
        /// </summary>
        protected virtual IEnumerable<Vector3i> CreateLeavesSphere(int blockX, int blockY, int blockZ, System.Random random, int trunkLength, TreeData treeData)
        {
            var leaves = new List<Vector3i>();
            var centerY = blockY + trunkLength - 1;
            var radius = 2 + random.Next(2);
            var radiusSq = radius * radius + 1;

            for (var y = centerY - radius; y <= centerY + radius; ++y)
            {
                for (var x = blockX - radius; x <= blockX + radius; ++x)
                {
                    for (var z = blockZ - radius; z <= blockZ + radius; ++z)
                    {
                        var dx = x - blockX;
                        var dy = y - centerY;
                        var dz = z - blockZ;

                        if (dx * dx + dy * dy + dz * dz <= radiusSq && PlaceLeaf(x, y, z, treeData))
                        {
                            leaves.Add(new Vector3i(x, y, z));
                        }
                    }
                }
            }

            return leaves;
        }

        /// <summary>
        /// The spot needs grass or dirt below and free air, or leaves, where the tree will grow.
        /// During generation the canopy must also fit inside the chunk.
        /// </summary>
        protected virtual bool IsAValidLocationForDecoration(int blockX, int blockY, int blockZ)
        {
            if (Map == null && (blockX < StandardBorder || blockZ < StandardBorder || blockX >= 16 - StandardBorder || blockZ >= 16 - StandardBorder))
            {
                return false;
            }

            if (blockY < 1 || blockY + HeightAbove >= GetWorldHeight())
            {
                return false;
            }

            var groundId = GetBlock(blockX, blockY - 1, blockZ).Id;

            if (groundId != 2 && groundId != 3)
            {
                return false;
            }

            for (var y = blockY + 1; y < blockY + HeightAbove; ++y)
            {
                for (var x = blockX - WidthAround; x <= blockX + WidthAround; ++x)
                {
                    for (var z = blockZ - DepthAround; z <= blockZ + DepthAround; ++z)
                    {
                        var blockData = GetBlock(x, y, z);

                        if (!blockData.IsEmpty && blockData.Id != 18 && blockData.Id != 161)
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Leaves fill only air and other leaves, so logs and ground stay.
        /// </summary>
        protected bool PlaceLeaf(int x, int y, int z, TreeData treeData)
        {
            var blockData = GetBlock(x, y, z);

            if (!blockData.IsEmpty && blockData.Id != 18 && blockData.Id != 161)
            {
                return false;
            }

            SetBlockData(x, y, z, treeData.LeafId, treeData.LeafMetadata);
            return true;
        }

        protected TreeData PickTreeData(int blockX, int blockY, int blockZ, System.Random random)
        {
            var treeData = TreeData;
            if (treeData.HasValue)
            {
                return treeData.Value;
            }

            return BiomeLibrary.BiomesList[GetBiome(blockX, blockZ)].PickRandomTree(random, new Vector3i(blockX, blockY, blockZ));
        }
    }
}
