/*
 * Builds a registry of biome generators when it is constructed, resolving one instance per
 * BiomeType enum member from the Zenject container and keying it by the biome's own BiomeId. Each
 * decorator in every biome's decoration list gets a reference back to this library. A fixed set of
 * ids is kept separately and exposed as BiomesToSpawn.
 */
using System;
using System.Collections.Generic;
using Planet.Scripts.Enums;
using Planet.Service.Singleplayer.ChunkContent.Generator;
using Zenject;

namespace Planet.Service.Singleplayer.ChunkContent.Biome
{
  public class BiomeLibrary : IBiomeLibrary
  {
    private readonly Dictionary<int, IBiomeGenBase> _biomeList;
    private readonly HashSet<int> _biomesToSpawn;

    public BiomeLibrary(DiContainer kernel)
    {
      _biomeList = new Dictionary<int, IBiomeGenBase>();
      _biomesToSpawn = new HashSet<int> {4, 5, 21, 19, 18, 22};

      var enumBiome = Enum.GetValues(typeof(BiomeType));
      for (var i = 0; i<enumBiome.Length; i++)
      {
        // The enum member's name is the binding id, so every BiomeType member needs an
        // IBiomeGenBase bound under its name.
        var item = kernel.ResolveId<IBiomeGenBase>(enumBiome.GetValue(i).ToString());
        // Dictionary.Add throws on a duplicate key, so two biomes reporting the same BiomeId stop
        // construction.
        _biomeList.Add(item.BiomeId, item);

        // Biomes lacking a decorator or a decoration list are still registered; only the
        // back-reference step is skipped.
        if (item.BiomeDecorator == null)
        {
          continue;
        }

        var list = item.BiomeDecorator.Decorations;
        if (list == null)
        {
          continue;
        }

        for (var j = 0; j < list.Count; j++)
        {
          // The library is passed before the loop ends, so at this moment BiomesList holds only
          // the biomes resolved so far.
          list[j].Decorator.SetBiomeLibrary(this);
        }
      }
    }

    public Dictionary<int, IBiomeGenBase> BiomesList
    {
      get
      {
        // The live dictionary is returned rather than a copy, so changes made by a caller are seen
        // by every other holder.
        return _biomeList;
      }
    }

    public HashSet<int> BiomesToSpawn
    {
      get
      {
        return _biomesToSpawn;
      }
    }
  }
}
