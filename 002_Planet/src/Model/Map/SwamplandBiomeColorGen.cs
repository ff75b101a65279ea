/*
 * Returns one fixed foliage colour and a two-tone grass pattern. Grass samples Perlin noise at the
 * x,z of the position after RemoveOffset is applied to its chunk, divided by 16, and returns the
 * warm colour above 0.5 and the cold one otherwise.
 */
using Planet.Service.Map;
using Planet.Service.Tools;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map
{
	public class SwamplandBiomeColorGen : IBiomeColorGen
	{
		public SwamplandBiomeColorGen(IToolsService toolsService)
		{
			_coordinatesOffsetService = toolsService.CoordinatesOffsetService;
		}
		public Color32 GetFoliageColor(Vector3i worldPos, byte biomeId)
		{
			return _coldColor;
		}
		public Color32 GetGrassColor(Vector3i worldPos, byte biomeId)
		{
			var chunkPosition = Chunk.ToChunkPosition(worldPos);
			var localPosition = Chunk.ToLocalPosition(worldPos);
			// The offset is removed from the chunk coordinate alone; the local cell is kept and
			// the world position is rebuilt around it.
			chunkPosition = _coordinatesOffsetService.RemoveOffset(chunkPosition);
			worldPos = Chunk.ToWorldPosition(chunkPosition, localPosition);
			Vector2 xzScaledWorldPos = new Vector2(worldPos.X, worldPos.Z) / NoiseScale;
			return Mathf.PerlinNoise(xzScaledWorldPos.x, xzScaledWorldPos.y) > TemperatureThreshold ? _warmColor : _coldColor;
		}
		private const float NoiseScale = 16f;
		private const float TemperatureThreshold = 0.5f;
		private readonly ICoordinatesOffsetService _coordinatesOffsetService;
		private readonly Color32 _coldColor = new Color32(0x6a, 0x70, 0x39, 0xFF);
		private readonly Color32 _warmColor = new Color32(0x4c, 0x76, 0x3c, 0xFF);
	}
}
