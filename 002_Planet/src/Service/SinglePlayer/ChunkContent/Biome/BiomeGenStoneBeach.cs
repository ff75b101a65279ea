/*
 * A cool beach biome with precipitation enabled and an emptied creature spawn list. Its surface
 * and filler use the same item key, so the top layer does not differ from what lies under it.
 */
using Planet.Model.Map.Block;
using Planet.Model.Singleplayer;
using Planet.Service.Singleplayer.ChunkContent.Generator;

namespace Planet.Service.Singleplayer.ChunkContent.Biome
{
  public class BiomeGenStoneBeach : BiomeGenBase
  {
    public BiomeGenStoneBeach(IBlockDataFactory blockDataFactory, IBlockSet blockSet, IDecoratorFactory decoratorFactory, byte id, float baseHeight, float heightVariation, float rainfall)
      : base(blockDataFactory, blockSet, decoratorFactory, id, baseHeight, heightVariation, rainfall)
    {
      Temperature = 0.2f;
      IsCanPrecipitate = true;
      // Only creature spawns are cleared; the inherited monster list is left as the base set it.
      SpawnableCreatureList.Clear();

      TopBlock = new ItemKey(1, 0);
      FillerBlock = new ItemKey(1, 0);
    }
  }
}
