/*
 * A savanna variant with a raised temperature. For each column, its terrain pass picks the surface
 * and filler item keys from the noise value. It then hands the column to the inherited savanna
 * terrain generation.
 */
using System;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Singleplayer;
using Planet.Service.Singleplayer.ChunkContent.Generator;

namespace Planet.Service.Singleplayer.ChunkContent.Biome
{
  public class BiomeGenSavannaMutated : BiomeGenSavanna
  {
    public BiomeGenSavannaMutated(IBlockDataFactory blockDataFactory, IBlockSet blockSet, IDecoratorFactory decoratorFactory, byte id, float baseHeight, float heightVariation, float rainfall)
      : base(blockDataFactory, blockSet, decoratorFactory, id, baseHeight, heightVariation, rainfall)
    {
      Temperature = 1.1f;
    }

    public override void GenTerrainBlocks(Random random, IChunkContent chunkContent, int x, int z, float noiseValue, int seaLevel)
    {
      // Both keys are reset to their defaults on every call because they are instance properties
      // shared by all columns; without the reset, a branch taken for one column would carry over
      // to the next.
      TopBlock = new ItemKey(2, 0);
      FillerBlock = new ItemKey(3, 0);

      // Example: noise 2.0 takes this branch, 0.0 takes the next one (only the top changes), and
      // -1.0 keeps both defaults.
      if (noiseValue > 1.75f)
      {
        TopBlock = new ItemKey(1, 0);
        FillerBlock = new ItemKey(1, 0);
      }
      else if (noiseValue > -0.5f)
      {
        TopBlock = new ItemKey(3, 1);
      }

      // The column fill is delegated to the savanna implementation with the same arguments, after
      // the keys for this column are set.
      base.GenTerrainBlocks(random, chunkContent, x, z, noiseValue, seaLevel);
    }
  }
}
