/*
 * A warm, wet biome configured entirely in its constructor. It adds slimes to the inherited
 * monster spawns and replaces the whole decorator list with its own entries built from the
 * injected decorator factory. It also overrides flower choice so that a single fixed item id and
 * metadata pair is returned.
 */
using System;
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Service.Singleplayer.ChunkContent.Generator;
using Planet.Tools;
using Planet.Tools.Map;

namespace Planet.Service.Singleplayer.ChunkContent.Biome
{
  public class BiomeGenSwamp : BiomeGenBase
  {
    public BiomeGenSwamp(IBlockDataFactory blockDataFactory, IBlockSet blockSet, IDecoratorFactory decoratorFactory, byte id, float baseHeight, float heightVariation, float rainfall)
      : base(blockDataFactory, blockSet, decoratorFactory, id, baseHeight, heightVariation, rainfall)
    {
      Temperature = 0.8f;
      IsCanPrecipitate = true;

      // Add appends to the list, so monster entries already present from the base stay alongside
      // slimes.
      SpawnableMonsterList.Add(new SpawnListEntry(EntityType.Slime, 10, 1, 3));

      // Assigning a new list discards whatever decorations the base constructor set. BiomeLibrary
      // later calls SetBiomeLibrary on each decorator in this list, so a decorator kept outside it
      // would not receive that call.
      BiomeDecorator.Decorations = new List<DecoratorsPerChunk>
      {
        new DecoratorsPerChunk(8, decoratorFactory.CreateDecorator(DecoratorType.HugeMushroom)),
        new DecoratorsPerChunk(2, decoratorFactory.CreateDecorator(DecoratorType.StandardTree)),
        new DecoratorsPerChunk(4, decoratorFactory.CreateDecorator(DecoratorType.Mushroom)),
        new DecoratorsPerChunk(5, decoratorFactory.CreateDecorator(DecoratorType.Grass)),
        new DecoratorsPerChunk(1, decoratorFactory.CreateDecorator(DecoratorType.Flower)),
        new DecoratorsPerChunk(10, decoratorFactory.CreateDecorator(DecoratorType.SugarCane))
      };
    }

    /// <summary>
    /// The random source and position are not used, so every flower in this biome is the same pair.
    /// </summary>
    public override Couple<byte, byte> PickRandomFlower(Random rand, Vector3i position)
    {
      return new Couple<byte, byte>((byte) 38, (byte) 1);
    }
  }
}
