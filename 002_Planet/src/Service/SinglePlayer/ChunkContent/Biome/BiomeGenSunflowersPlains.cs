/*
 * A plains variant that keeps every inherited plains setting and changes only the double-grass
 * choice.
 */
using System;
using Planet.Model.Map.Block;
using Planet.Service.Singleplayer.ChunkContent.Generator;
using Planet.Tools;
using Planet.Tools.Map;

namespace Planet.Service.Singleplayer.ChunkContent.Biome
{
  public class BiomeGenSunflowersPlains : BiomeGenPlains
  {
    public BiomeGenSunflowersPlains(IBlockDataFactory blockDataFactory, IBlockSet blockSet, IDecoratorFactory decoratorFactory, byte id, float baseHeight, float heightVariation, float rainfall)
      : base(blockDataFactory, blockSet, decoratorFactory, id, baseHeight, heightVariation, rainfall)
    {
    }

    /// <summary>
    /// The random source and position are ignored, so every call returns the same item id and
    /// metadata pair and all double grass placed here is identical.
    /// </summary>
    public override Couple<byte, byte> PickRandomDoubleGrass(Random rand, Vector3i position)
    {
      return new Couple<byte, byte>((byte) 175, (byte)0);
    }
  }
}
