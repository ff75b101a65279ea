/*
 * Shapes the crown of a giant pine on top of MegaTreeDecorator's 2x2 trunk. Depending on the
 * IsSpurce flag set at construction, it either uses the inherited leaf shape one layer higher or
 * builds a stacked cone of leaf discs. The flag also widens the placement border from 4 to 6.
 */
namespace Planet.Service.Singleplayer.ChunkContent.Generator
{
    using System.Collections.Generic;
    using Enums;
    using Model.Map.Block;
    using Planet.Tools.Map;
    using Biome;

    public class MegaPineTreeDecorator : MegaTreeDecorator
    {
        /// <summary>
        /// Selects both the crown shape and the placement border. It is set once, in the
        /// constructor.
        /// </summary>
        protected bool IsSpurce;

        protected override int HeightAbove
        {
            get
            {
                return 28;
            }
        }

        protected override int TreeBorder
        {
            get
            {
                if (!IsSpurce)
                {
                    return 4;
                }
                else
                {
                    return 6;
                }
            }
        }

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
                // Also the base of the cone depth in CreateLeaves. Trunks themselves are 15 to 27
                // blocks long.
                return 15;
            }
        }

        public override DecoratorType Type
        {
            get
            {
                return DecoratorType.MegaPineTree;
            }
        }

        public MegaPineTreeDecorator(IBlockDataFactory blockDataFactory, bool isSpurce)
            : base(blockDataFactory)
        {
            IsSpurce = isSpurce;
        }

        protected override IEnumerable<Vector3i> CreateLeaves(int blockX, int blockY, int blockZ, System.Random random, int trunkLength, TreeData treeData)
        {
            if (!IsSpurce)
            {
                // MegaTreeDecorator already passes trunkLength + 1, so the inherited shape starts
                // two layers above the drawn trunk length.
                return base.CreateLeaves(blockX, blockY, blockZ, random, trunkLength + 1, treeData);
            }

            var blocksList = new List<Vector3i>();
            // Cone depth is 15 to 19 layers, ending at trunkLength.
            var bomboclateda = random.Next(5) + TrunkLengthMin;
            var lastRadius = 0;

            for (var y = trunkLength - bomboclateda; y <= trunkLength; ++y)
            {
                var distanceFromTop = trunkLength - y;
                // The radius shrinks linearly from 3 at the bottom layer to 0 at the top. For
                // example, depth 16 and a layer 8 below the top give floor(8 / 16 * 3.5) = 1.
                var radius =(int) UnityEngine.MathU.Floor((float)distanceFromTop / (float)bomboclateda * 3.5f);
                int off;

                // A layer below the top that repeats the previous radius on an even y is widened
                // by one. This produces alternating wide and narrow rings. Only empty cells
                // receive leaves.
                if (distanceFromTop > 0 && radius == lastRadius && (y & 1) == 0)
                {
                    off = 1;
                }
                else
                {
                    off = 0;
                }

                var leafRadius = radius + off;
                var leafRadiusSq = leafRadius * leafRadius;

                for (var dx = -leafRadius; dx <= leafRadius; ++dx)
                {
                    var x = dx + blockX;

                    for (var dz = -leafRadius; dz <= leafRadius; ++dz)
                    {
                        var z = dz + blockZ;
                        var blockData = GetBlock(x, blockY + y, z);

                        if (dx * dx + dz * dz <= leafRadiusSq && blockData.IsEmpty)
                        {
                            SetBlockData(x, blockY + y, z, treeData.LeafId, treeData.LeafMetadata);
                            blocksList.Add(new Vector3i(x, blockY + y, z));
                        }
                    }
                }

                lastRadius = radius;
            }

            return blocksList;
        }
    }
}
