using Planet.Model.Map.Block;
using Planet.Service.Singleplayer.ChunkContent.Biome;
using Planet.Tools;
using Planet.Tools.Map;

namespace Planet.Service.Singleplayer.ChunkContent.Generator
{
    /// <summary>
    /// Plants of the biome's kinds, scattered on grass and dirt around the spot; grown by bone
    /// meal it is one plant at the given cell.
    /// </summary>
    public abstract class ScatteredPlantDecorator : GrowingDecorator
    {
        protected ScatteredPlantDecorator(IBlockDataFactory blockDataFactory)
            : base(blockDataFactory)
        {
        }

        /// <summary>
        /// How many cells around the spot a generation pass tries.
        /// </summary>
        protected abstract int Tries { get; }

        /// <summary>
        /// The plant's block id and metadata for the biome at the position.
        /// </summary>
        protected abstract Couple<byte, byte> Pick(IBiomeGenBase biome, System.Random random, Vector3i position);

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
            var plant = Pick(BiomeLibrary.BiomesList[GetBiome(x, z)], random, new Vector3i(x, y, z));
            SetBlockData(x, y, z, plant.First, plant.Second);
        }
    }
}
