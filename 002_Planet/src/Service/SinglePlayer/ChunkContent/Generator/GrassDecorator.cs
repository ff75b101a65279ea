using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Service.Singleplayer.ChunkContent.Biome;
using Planet.Tools;
using Planet.Tools.Map;

namespace Planet.Service.Singleplayer.ChunkContent.Generator
{
    /// <summary>
    /// Tall grass of the biome's kind, scattered on grass and dirt around the spot; grown by bone
    /// meal it is one plant at the given cell.
    /// </summary>
    public class GrassDecorator : ScatteredPlantDecorator
    {
        public GrassDecorator(IBlockDataFactory blockDataFactory)
            : base(blockDataFactory)
        {
        }

        public override DecoratorType Type => DecoratorType.Grass;

        protected override int Tries => 16;

        protected override Couple<byte, byte> Pick(IBiomeGenBase biome, System.Random random, Vector3i position)
        {
            return biome.PickRandomGrass(random, position);
        }
    }
}
