/*
 * Shared placement and trunk logic for trees with a 2x2 trunk. IsAValidLocationForDecoration
 * checks the ground block, the spread of the four column heights and an empty box above.
 * CreateDecorationAt builds four log columns to a common top and calls the subclass's CreateLeaves
 * once per column, merging the positions it returns. Subclasses tune the size through TreeBorder,
 * HeightAbove and the trunk length bounds.
 */
namespace Planet.Service.Singleplayer.ChunkContent.Generator
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Biome;
    using Model.Map.Block;
    using Planet.Tools.Map;

    public abstract class MegaTreeDecorator : StandardTreeDecorator
        {
        /// <summary>
        /// Minimum distance from the chunk edge on x and z. It is enforced only when Map is null.
        /// </summary>
        protected virtual int TreeBorder
        {
            get
            {
                return 4;
            }
        }

        protected MegaTreeDecorator(IBlockDataFactory blockDataFactory)
            : base(blockDataFactory)
        {
        }

        protected override IEnumerable<Vector3i> CreateDecorationAt(int blockX, int blockY, int blockZ, System.Random random)
        {
            var blockXyzs = new List<Vector3i>();
            // Moves blockY down to the ground cell before it is used as the trunk base.
            blockY--;
            TreeData treeData;
            // A fixed TreeData, when one is set, replaces the biome's random pick.
            TreeData? td = TreeData;

            if (td != null)
            {
                treeData = (TreeData)td;
            }
            else
            {
                treeData = BiomeLibrary.BiomesList[GetBiome(blockX, blockZ)].PickRandomTree(random, new Vector3i(blockX, blockY, blockZ));
            }

            // System.Random's upper bound is exclusive, so TrunkLengthMax itself is never drawn.
            var trunkLength = random.Next(TrunkLengthMin, TrunkLengthMax);

            for (var x = blockX; x <= blockX + 1; ++x)
            {
                for (var z = blockZ; z <= blockZ + 1; ++z)
                {
                    // baseY always equals the column's height, and baseY + heightDifference equals
                    // blockY. So each column starts at its own ground and all four tops meet at
                    // blockY + trunkLength. For example, blockY 64, height 62 and trunk 20 give
                    // logs at 62..84 and a leaf at 85.
                    var height = GetHeight(x, z);
                    var baseY = height != blockY ? height : blockY;
                    var heightDifference = blockY - height;
                    for (var y = baseY; y <= baseY + trunkLength + heightDifference; ++y)
                    {
                        SetBlockData(x, y, z, treeData.TreeLogId, treeData.LogMetadata);
                    }

                    SetBlockData(x, baseY + trunkLength + heightDifference + 1, z, treeData.LeafId, treeData.LeafMetadata);
                }
            }

            for (var x = blockX; x <= blockX + 1; ++x)
            {
                for (var z = blockZ; z <= blockZ + 1; ++z)
                {
                    // Union drops positions already collected, using Vector3i's equality, so
                    // overlapping crowns are listed once. Trunk logs are not in the result.
                    blockXyzs = blockXyzs.Union(CreateLeaves(x, blockY, z, random, trunkLength + 1, treeData)).ToList();
                }
            }

            return blockXyzs;
        }

        protected override bool IsAValidLocationForDecoration(int blockX, int blockY, int blockZ)
        {
            var border = TreeBorder;

            // A y of 216 or more is always rejected. The TreeBorder and blockY < 2 limits apply
            // only when Map is null; with border 4, x and z must then lie in 4..11.
            if ((blockY >= 216 || Map == null) && (blockY >= 216 || blockX < border || blockZ < border || blockX >= 16 - border || blockZ >= 16 - border || blockY < 2))
            {
                return false;
            }
            var blockData = GetBlock(blockX, blockY - 1, blockZ);

            // The block under the base must be non-zero and must match the biome's TopBlock.
            if (blockData.Id == 0 || blockData.Id != BiomeLibrary.BiomesList[GetBiome(blockX, blockZ)].TopBlock.Id)
            {
                return false;
            }

            // Each column is compared with the first one only, not with the others. So heights 64,
            // 63 and 65 all pass.
            var num = -1;

            for (var z = blockZ; z <= blockZ + 1; ++z)
            {
                for (var x = blockX; x <= blockX + 1; ++x)
                {
                    var newHeight = GetHeight(x, z);

                    if (num == -1)
                    {
                        num = newHeight;
                    }
                    else if (UnityEngine.MathU.Abs(num - newHeight) > 1)
                    {
                        return false;
                    }
                }
            }

            // The box spans ±DepthAround on z and ±WidthAround on x around blockX and blockZ, and
            // covers HeightAbove - 1 layers above blockY. Every cell in it must be empty.
            for (var z = blockZ - DepthAround; z <= blockZ + DepthAround; ++z)
            {
                for (var x = blockX - WidthAround; x <= blockX + WidthAround; ++x)
                {
                    for (var y = blockY + 1; y < blockY + HeightAbove; ++y)
                    {
                        if (!GetBlock(x, y, z).IsEmpty)
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }
    }
}
