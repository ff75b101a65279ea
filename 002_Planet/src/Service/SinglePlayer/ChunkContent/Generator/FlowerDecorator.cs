using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Service.Singleplayer.ChunkContent.Biome;
using Planet.Tools;
using Planet.Tools.Map;

namespace Planet.Service.Singleplayer.ChunkContent.Generator
{
    /// <summary>
    /// Flowers of the biome's kinds, scattered on grass and dirt around the spot; grown by bone
    /// meal it is one plant at the given cell.
    /// </summary>
    public class FlowerDecorator : ScatteredPlantDecorator
    {
        public FlowerDecorator(IBlockDataFactory blockDataFactory)
            : base(blockDataFactory)
        {
        }

        public override DecoratorType Type => DecoratorType.Flower;

        protected override int Tries => 8;

        protected override Couple<byte, byte> Pick(IBiomeGenBase biome, System.Random random, Vector3i position)
        {
            return biome.PickRandomFlower(random, position);
        }
    }
}
