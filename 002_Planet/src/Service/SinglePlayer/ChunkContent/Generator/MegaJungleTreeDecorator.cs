/*
 * Builds the crown of a jungle giant tree with vines hanging from it. It reuses
 * MegaTreeDecorator's 2x2 trunk and placement checks but sets its own size limits. CreateLeaves
 * draws three stacked leaf layers around a trunk column and records the row ends of the lowest
 * layer. It then passes those positions to CreateVine, which drops vine columns into empty
 * neighbour cells. Only leaf positions are returned.
 */
namespace Planet.Service.Singleplayer.ChunkContent.Generator
{
    using System.Collections.Generic;
    using Enums;
    using Model.Map.Block;
    using Planet.Tools.Map;
    using Biome;

    public class MegaJungleTreeDecorator : MegaTreeDecorator
    {
        /// <summary>
        /// The base class checks the layers from blockY + 1 up to blockY + 27 for emptiness.
        /// </summary>
        protected override int HeightAbove
        {
            get
            {
                return 28;
            }
        }

        /// <summary>
        /// When Map is null, placement requires x and z in 6..9, which keeps this wide crown inside
        /// the 16-wide chunk.
        /// </summary>
        protected override int TreeBorder
        {
            get
            {
                return 6;
            }
        }

        /// <summary>
        /// Used as the exclusive upper bound of random.Next, so trunks are 11 to 27 blocks long.
        /// </summary>
        protected override int TrunkLengthMax
        {
            get
            {
                return 28;
            }
        }

        protected override int TrunkLengthMin
        {
            get
            {
                return 11;
            }
        }

        public MegaJungleTreeDecorator(IBlockDataFactory blockDataFactory)
            : base(blockDataFactory)
        {
        }

        /// <summary>
        /// Draws three layers at trunkLength - 2, -1 and 0 above blockY, with radius 4, 3 and 2.
        /// The x and z ranges run one past the radius. A cell is kept if it lies within the radius
        /// of any of the corners (0,0), (1,0), (0,1) or (1,1), which gives a rounded square around
        /// a 2x2 footprint. Only cells with id 0 or 18 are overwritten.
        /// </summary>
        protected override IEnumerable<Vector3i> CreateLeaves(int blockX, int blockY, int blockZ, System.Random random, int trunkLength, TreeData treeData)
        {
            var blockByXyz = new List<Vector3i>();
            var unknownBlockIds = new List<Vector3i>();
            // Vector3i.Up marks notAssigned as unset. Otherwise notAssigned holds the last leaf
            // placed in the current row.
            var notAssigned = Vector3i.Up;
            // This flag is false only during the first layer (y = -2), which is the only layer
            // that collects vine anchors.
            var isFirstIteration = false;

            for (var y = -2; y <= 0; y++)
            {
                var radius = 2 - y;
                var radiusSq = radius * radius;

                for (var x = -radius; x <= radius + 1; ++x)
                {
                    for (var z = -radius; z <= radius + 1; ++z)
                    {
                        var xOffset = x - 1;
                        var zOffset = z - 1;

                        if (x * x + z * z <= radiusSq || xOffset * xOffset + zOffset * zOffset <= radiusSq || x * x + zOffset * zOffset <= radiusSq || xOffset * xOffset + z * z <= radiusSq)
                        {
                            var blockData = GetBlock(blockX + x, blockY + trunkLength + y, blockZ + z);

                            if (blockData.Id == 0 || blockData.Id == 18)
                            {
                                SetBlockData(blockX + x, blockY + trunkLength + y, blockZ + z, treeData.LeafId, treeData.LeafMetadata);
                                blockByXyz.Add(new Vector3i(blockX + x, blockY + trunkLength + y, blockZ + z));

                                // In the first layer, the first leaf placed in each x row is
                                // queued as a vine anchor, and notAssigned then follows each later
                                // leaf in that row.
                                if (!isFirstIteration)
                                {
                                    if (notAssigned == Vector3i.Up)
                                    {
                                        unknownBlockIds.Add(new Vector3i(blockX + x, blockY + trunkLength + y, blockZ + z));
                                    }

                                    notAssigned = new Vector3i(blockX + x, blockY + trunkLength + y, blockZ + z);
                                }
                            }
                        }
                    }

                    // After each row, the last leaf placed is also queued unless it is already in
                    // the list, so a row contributes both of its ends.
                    if (notAssigned != Vector3i.Up && !unknownBlockIds.Contains(notAssigned))
                    {
                        unknownBlockIds.Add(notAssigned);
                        notAssigned = Vector3i.Up;
                    }
                }

                isFirstIteration = true;
            }

            // Vines are hung only after the whole layer set is placed. The positions CreateVine
            // returns are not added to the result.
            foreach (var item in unknownBlockIds)
            {
                CreateVine(item.X, item.Y, item.Z);
            }

            return blockByXyz;
        }

        protected override IEnumerable<Vector3i> CreateLeavesSphere(int blockX, int blockY, int blockZ, System.Random random, int trunkLength, TreeData treeData)
        {
            return CreateLeaves(blockX, blockY, blockZ, random, trunkLength, treeData);
        }

        /// <summary>
        /// Checks every entry of Vector3i.Directions except the last two and skips neighbours
        /// outside 0..15 on x or z. Metadata is 8, 2, 1 or 4 for the -X, +X, -Z or +Z side. A
        /// direction with no x or z part keeps the previous value, which starts at 0. Block 106 is
        /// written downwards from y for as long as GetBlock reports an empty cell.
        /// </summary>
        protected IEnumerable<Vector3i> CreateVine(int x, int y, int z)
        {
            var blocksList = new List<Vector3i>();
            byte id = 0;

            for (var index = 0; index < Vector3i.Directions.Length - 2; index++)
            {
                var leafBlockOffset = Vector3i.Directions[index];

                if (x + leafBlockOffset.X >= 0
                    && x + leafBlockOffset.X < 16
                    && z + leafBlockOffset.Z >= 0
                    && z + leafBlockOffset.Z < 16)
                {
                    var blockData = GetBlock(x + leafBlockOffset.X, y, z + leafBlockOffset.Z);

                    if (leafBlockOffset.X < 0)
                    {
                        id = 8;
                    }
                    else if (leafBlockOffset.X > 0)
                    {
                        id = 2;
                    }
                    else if (leafBlockOffset.Z < 0)
                    {
                        id = 1;
                    }
                    else if (leafBlockOffset.Z > 0)
                    {
                        id = 4;
                    }

                    var vineY = y;
                    while (blockData.IsEmpty)
                    {
                        blocksList.Add(new Vector3i(x + leafBlockOffset.X, vineY, z + leafBlockOffset.Z));
                        SetBlockData(x + leafBlockOffset.X, vineY, z + leafBlockOffset.Z, 106, id);
                        vineY--;
                        blockData = GetBlock(x + leafBlockOffset.X, vineY, z + leafBlockOffset.Z);
                    }
                }
            }

            return blocksList;
        }
    }
}
