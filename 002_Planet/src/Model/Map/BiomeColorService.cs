/*
 * Works out grass and foliage tint colours for block positions. Each public getter returns plain
 * white unless CheckAndSetIsColoredSkinPack has found the current texture pack in the coloured
 * set, so that call must come first for any tint to appear. Otherwise the getters find the chunk
 * holding the position and pass its biome id to a per-biome generator, falling back to the default
 * generator for ids with no entry. Stub chunks fall back to a fixed sample of the texture map, and
 * grass is averaged over neighbouring columns.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Options;
using Planet.Service.Tools;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map
{
	public class BiomeColorService : IBiomeColorService
	{
		/// <summary>
		/// Every generator that is not the default one is stored under the swamp biome id, so at
		/// most one such generator may be passed; Dictionary.Add throws on a second.
		/// </summary>
		public BiomeColorService(ITextureMapService textureMapService, List<IBiomeColorGen> gens)
		{
			_textureMapService = textureMapService;
			foreach (IBiomeColorGen g in gens)
			{
				if (g is DefaultBiomeColorGen)
				{
					_defaultBiomeColorGen = g;
				}
				else
				{
					_biomeColorGens.Add((byte) Planet.Scripts.Enums.BiomeType.Swamp, g);
				}
			}
		}
		public void CheckAndSetIsColoredSkinPack(TexturePack texturePack)
		{
			_coloredSkinPack = _coloredSkinPacks.Contains(texturePack);
		}
		public Color32 GetDefaultFoliageColor()
		{
			if (!_coloredSkinPack)
			{
				return Color.white;
			}
			return _textureMapService.GetPixel(TextureMapType.Foliage, _middleDefaultUV);
		}
		public Color32 GetDefaultGrassColor()
		{
			if (!_coloredSkinPack)
			{
				return Color.white;
			}
			return _textureMapService.GetPixel(TextureMapType.Grass, _middleDefaultUV);
		}
		public Color32 GetFoliageColor(IMap map, Vector3i worldPos)
		{
			if (!_coloredSkinPack)
			{
				return Color.white;
			}
			IChunk chunk = GetChunk(map, worldPos);
			if (chunk.IsStub)
			{
				return GetDefaultFoliageColor();
			}
			// Foliage uses the chunk's single BiomeId, while grass reads the biome of each sampled
			// column.
			byte biomeId = chunk.BiomeId;
			return GetBiomeColorGen(biomeId).GetFoliageColor(worldPos, biomeId);
		}
		public Color32 GetGrassColor(IMap map, Vector3i worldPos)
		{
			if (!_coloredSkinPack)
			{
				return Color.white;
			}
			// Each offset in DirectionsAround that lands in a non-stub chunk adds the grass colour
			// of that column's own biome. The sum is divided by how many were added, so red values
			// of 0.3, 0.6 and 0.9 average to 0.6.
			Color finalColor = Color.black;
			int colorCount = 0;
			for (int i = 0; i < Vector3i.DirectionsAround.Length; i++)
			{
				Vector3i pos = worldPos + Vector3i.DirectionsAround[i];
				IChunk chunk = GetChunk(map, pos);
				if (!chunk.IsStub)
				{
					colorCount++;
					Vector3i localPos = Chunk.ToLocalPosition(pos);
					byte biomeId = chunk.Biomes[localPos.X][localPos.Z];
					finalColor += GetBiomeColorGen(biomeId).GetGrassColor(pos, biomeId);
				}
			}
			finalColor /= colorCount;
			return finalColor;
		}
		public int GetGrassColor(IMap map, Vector3i worldPos, int rgb)
		{
			// Unpacks the block colour, multiplies it channel by channel by the grass tint and
			// packs it again; when the pack is not coloured the tint is white and the colour comes
			// back as it was.
			return Block.BlockColors.PackColor((Color)Block.BlockColors.ExtractColor(rgb) * GetGrassColor(map, worldPos));
		}
		private IBiomeColorGen GetBiomeColorGen(byte biomeId)
		{
			IBiomeColorGen biomeColorGen;
			if (_biomeColorGens.TryGetValue(biomeId, out biomeColorGen))
			{
				return biomeColorGen;
			}
			return _defaultBiomeColorGen;
		}
		private IChunk GetChunk(IMap map, Vector3i worldPos)
		{
			Vector2i chunkPosition = Chunk.ToChunkPosition(worldPos);
			return map.GetChunk(chunkPosition);
		}
		private readonly Dictionary<byte, IBiomeColorGen> _biomeColorGens = new Dictionary<byte, IBiomeColorGen>();
		private readonly HashSet<TexturePack> _coloredSkinPacks = new HashSet<TexturePack>
		{
			TexturePack.Default,
			TexturePack.Medieval,
			TexturePack.Modern
		};
		private readonly IBiomeColorGen _defaultBiomeColorGen;
		private readonly IMap _map;
		/// <summary>
		/// The one texture-map point sampled by both default getters.
		/// </summary>
		private readonly Vector2 _middleDefaultUV = new Vector2(0.25f, 0.5f);
		private readonly ITextureMapService _textureMapService;
		/// <summary>
		/// Set only by CheckAndSetIsColoredSkinPack, and false until that is first called.
		/// </summary>
		private bool _coloredSkinPack;
	}
}
