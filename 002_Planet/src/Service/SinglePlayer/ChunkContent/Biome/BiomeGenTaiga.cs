/*
 * A cold biome with precipitation enabled. It replaces the decorator list, adds wolves to the
 * inherited monster spawns, and overrides grass and tree choice. Grass is picked at random between
 * two metadata values of one item id, while tree data is fixed.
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
  public class BiomeGenTaiga : BiomeGenBase
  {
    public BiomeGenTaiga(IBlockDataFactory blockDataFactory, IBlockSet blockSet, IDecoratorFactory decoratorFactory, byte id, float baseHeight, float heightVariation, float rainfall)
      : base(blockDataFactory, blockSet, decoratorFactory, id, baseHeight, heightVariation, rainfall)
    {
      Temperature = 0.1f;
      IsCanPrecipitate = true;

      // This replaces any decorations set by the base constructor. The largest number, 15, is
      // paired with the standard tree decorator.
      BiomeDecorator.Decorations = new List<DecoratorsPerChunk>
      {
        new DecoratorsPerChunk(15, decoratorFactory.CreateDecorator(DecoratorType.StandardTree)),
        new DecoratorsPerChunk(1, decoratorFactory.CreateDecorator(DecoratorType.Mushroom)),
        new DecoratorsPerChunk(1, decoratorFactory.CreateDecorator(DecoratorType.Grass)),
        new DecoratorsPerChunk(7, decoratorFactory.CreateDecorator(DecoratorType.DoublePlants))
      };

      // Appended, so monster entries from the base remain.
      SpawnableMonsterList.Add(new SpawnListEntry(EntityType.Wolf, 8, 4, 4));
    }

    public override Couple<byte, byte> PickRandomGrass(Random rand, Vector3i position)
    {
      // rand.Next(5) returns 0 to 4, so four values in five take the metadata 1 pair, and only 0
      // reaches the metadata 2 pair.
      if (rand.Next(5) != 0)
      {
        return new Couple<byte, byte>((byte) 31, (byte) 1);
      }
      return new Couple<byte, byte>((byte) 31, (byte) 2);
    }

    public override TreeData PickRandomTree(Random rand, Vector3i position)
    {
      // Position and random source are ignored; every tree picked in this biome gets these same
      // four values.
      return new TreeData(17, 1, 18, 1);
    }
  }
}
