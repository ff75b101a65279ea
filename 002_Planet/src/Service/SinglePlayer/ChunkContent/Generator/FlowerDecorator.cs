using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Tools.Map;

namespace Planet.Service.Singleplayer.ChunkContent.Generator
{
    /// <summary>
    /// Flowers of the biome's kinds, scattered on grass and dirt around the spot; grown by bone
    /// meal it is one plant at the given cell.
    /// </summary>
    public class FlowerDecorator : GrowingDecorator
    {
        private const int Tries = 8;

        public FlowerDecorator(IBlockDataFactory blockDataFactory)
            : base(blockDataFactory)
        {
        }

        public override DecoratorType Type => DecoratorType.Flower;

        protected override void DecorateAt(int blockX, int blockY, int blockZ, System.Random random)
        {
            if (Map != null)
            {
                Place(blockX, blockY, blockZ, random);
                return;
            }

            for (var i = 0; i < Tries; ++i)
            {
                var x = blockX + random.Next(4) - random.Next(4);
                var z = blockZ + random.Next(4) - random.Next(4);
                if (x < 0 || x > 15 || z < 0 || z > 15)
                {
                    continue;
                }

                var y = GetHeight(x, z);
                var groundId = GetBlock(x, y - 1, z).Id;
                if ((groundId == 2 || groundId == 3) && GetBlock(x, y, z).IsEmpty)
                {
                    Place(x, y, z, random);
                }
            }
        }

        private void Place(int x, int y, int z, System.Random random)
        {
            var flower = BiomeLibrary.BiomesList[GetBiome(x, z)].PickRandomFlower(random, new Vector3i(x, y, z));
            SetBlockData(x, y, z, flower.First, flower.Second);
        }
    }
}
