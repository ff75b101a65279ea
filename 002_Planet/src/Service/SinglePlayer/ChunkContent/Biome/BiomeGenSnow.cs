/*
 * A cold biome with temperature zero and precipitation enabled. It replaces the surface and filler
 * item keys and empties the inherited creature spawn list. Rabbits then become its only creature
 * spawn entry.
 */
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Model.Singleplayer;
using Planet.Service.Singleplayer.ChunkContent.Generator;

namespace Planet.Service.Singleplayer.ChunkContent.Biome
{
  public class BiomeGenSnow : BiomeGenBase
  {
    public BiomeGenSnow(IBlockDataFactory blockDataFactory, IBlockSet blockSet, IDecoratorFactory decoratorFactory, byte id, float baseHeight, float heightVariation, float rainfall)
      : base(blockDataFactory, blockSet, decoratorFactory, id, baseHeight, heightVariation, rainfall)
    {
      Temperature = 0f;
      IsCanPrecipitate = true;
      TopBlock = new ItemKey(80, 0);
      FillerBlock = new ItemKey(3, 1);
      // Clearing first discards any creature entries the base constructor may have added, so the
      // next line leaves exactly one.
      SpawnableCreatureList.Clear();
      SpawnableCreatureList.Add(new SpawnListEntry(EntityType.Rabbit, 25, 2, 3));
    }
  }
}
