using Planet.Enums;
using Planet.Model.Map.Block;

namespace Planet.Service.Singleplayer.ChunkContent.Generator
{
    /// <summary>
    /// Huge mushroom: a stem of 4 to 6 blocks under a flat brown cap (block 99) or a domed red cap
    /// (block 100). A grown mushroom keeps its colour: brown from block 39, red from block 40.
    /// </summary>
    public class HugeMushroomDecorator : GrowingDecorator
    {
        private const byte BrownCap = 99;
        private const byte RedCap = 100;
        /// <summary>
        /// Metadata of a stem piece and of a cap piece with the cap texture on every side.
        /// </summary>
        private const byte StemMetadata = 10;
        private const byte CapMetadata = 14;

        public HugeMushroomDecorator(IBlockDataFactory blockDataFactory)
            : base(blockDataFactory)
        {
        }

        public override DecoratorType Type => DecoratorType.HugeMushroom;

        protected override void DecorateAt(int blockX, int blockY, int blockZ, System.Random random)
        {
            byte capId;
            if (Map != null)
            {
                capId = GetBlock(blockX, blockY, blockZ).Id == 39 ? BrownCap : RedCap;
            }
            else
            {
                capId = random.Next(2) == 0 ? BrownCap : RedCap;
            }

            var stemHeight = random.Next(3) + 4;
            var radius = capId == BrownCap ? 3 : 2;

            if (!IsFree(blockX, blockY, blockZ, stemHeight, radius))
            {
                return;
            }

            for (var y = blockY; y < blockY + stemHeight; ++y)
            {
                SetBlockData(blockX, y, blockZ, capId, StemMetadata);
            }

            var top = blockY + stemHeight;

            if (capId == BrownCap)
            {
                // A single flat plate of radius 3 without its corners.
                PlaceCapLayer(blockX, top, blockZ, radius, capId, false);
            }
            else
            {
                // Three ring layers around the stem top, closed by a plate.
                for (var y = top - 3; y < top; ++y)
                {
                    PlaceCapLayer(blockX, y, blockZ, radius, capId, true);
                }

                PlaceCapLayer(blockX, top, blockZ, radius - 1, capId, false);
            }
        }

        private bool IsFree(int blockX, int blockY, int blockZ, int stemHeight, int radius)
        {
            // During generation the whole cap has to fit inside the chunk.
            if (Map == null && (blockX < radius || blockZ < radius || blockX >= 16 - radius || blockZ >= 16 - radius))
            {
                return false;
            }

            if (blockY < 1 || blockY + stemHeight + 1 >= GetWorldHeight())
            {
                return false;
            }

            var groundId = GetBlock(blockX, blockY - 1, blockZ).Id;
            if (groundId != 2 && groundId != 3 && groundId != 110)
            {
                return false;
            }

            for (var y = blockY + 1; y <= blockY + stemHeight; ++y)
            {
                // The cap needs room only at its own height; below it the stem alone.
                var r = y >= blockY + stemHeight - 3 ? radius : 0;

                for (var x = blockX - r; x <= blockX + r; ++x)
                {
                    for (var z = blockZ - r; z <= blockZ + r; ++z)
                    {
                        var blockData = GetBlock(x, y, z);
                        if (!blockData.IsEmpty && blockData.Id != 18)
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        private void PlaceCapLayer(int blockX, int y, int blockZ, int radius, byte capId, bool ringOnly)
        {
            for (var x = blockX - radius; x <= blockX + radius; ++x)
            {
                for (var z = blockZ - radius; z <= blockZ + radius; ++z)
                {
                    var dx = System.Math.Abs(x - blockX);
                    var dz = System.Math.Abs(z - blockZ);

                    if (dx == radius && dz == radius)
                    {
                        continue;
                    }

                    if (ringOnly && dx != radius && dz != radius)
                    {
                        continue;
                    }

                    if (GetBlock(x, y, z).IsEmpty)
                    {
                        SetBlockData(x, y, z, capId, CapMetadata);
                    }
                }
            }
        }
    }
}
