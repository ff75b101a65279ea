/*
 * Picks grass and foliage colours by turning a biome's temperature and rainfall into a point on a
 * texture map. A 256-entry table indexed by biome id starts every entry at 0.8 and 0.4 and then
 * overrides a few ids. Temperature falls with height above sea level and is clamped to 0..1, and
 * rainfall is scaled by the clamped temperature.
 */
using Planet.Enums;
using Planet.Model.Environment;
using Planet.Service.Tools;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Map
{
	public class DefaultBiomeColorGen : IBiomeColorGen
	{
		public DefaultBiomeColorGen(ITextureMapService textureMapService, IWeatherSettings weatherSettings)
		{
			_textureMapService = textureMapService;
			_weatherSettings = weatherSettings;
			for (int i = 0; i < _biomeTempRainfall.Length; i++)
			{
				_biomeTempRainfall[i] = new TempRainfall(0.8f, 0.4f);
			}
			// Values outside 0..1, such as 7 or -0.5, are clamped in GetColorMapCoord.
			_biomeTempRainfall[4] = new TempRainfall(7f, 0.8f);
			_biomeTempRainfall[5] = new TempRainfall(0.25f, 0.8f);
			_biomeTempRainfall[6] = new TempRainfall(0.8f, 0.9f);
			_biomeTempRainfall[12] = new TempRainfall(0f, 0.5f);
			_biomeTempRainfall[17] = new TempRainfall(2f, 0f);
			_biomeTempRainfall[18] = new TempRainfall(0.7f, 0.8f);
			_biomeTempRainfall[21] = new TempRainfall(0.95f, 0.9f);
			_biomeTempRainfall[30] = new TempRainfall(-0.5f, 0.4f);
			_biomeTempRainfall[35] = new TempRainfall(1.2f, 0f);
		}
		public Color32 GetFoliageColor(Vector3i worldPos, byte biomeId)
		{
			Vector2 colorMapCoord = GetColorMapCoord(worldPos, biomeId);
			return _textureMapService.GetPixel(TextureMapType.Foliage, colorMapCoord);
		}
		public Color32 GetGrassColor(Vector3i worldPos, byte biomeId)
		{
			Vector2 colorMapCoord = GetColorMapCoord(worldPos, biomeId);
			return _textureMapService.GetPixel(TextureMapType.Grass, colorMapCoord);
		}
		private Vector2 GetColorMapCoord(Vector3i worldPos, byte biomeId)
		{
			TempRainfall tempRainfall = _biomeTempRainfall[(int)biomeId];
			float temperature = tempRainfall.Temperature;
			if (worldPos.Y > _weatherSettings.SeaLevel + 1)
			{
				// Above sea level + 1, each block lowers temperature by about 1/600. With sea
				// level 63, y = 100 and the default 0.8, the drop is 38 × 0.00167 ≈ 0.063, giving
				// 0.737.
				temperature -= (worldPos.Y - _weatherSettings.SeaLevel + 1f) * 0.00166666671f;
			}
			temperature = MathU.Clamp01(temperature);
			// The x coordinate is 1 - temperature and rainfall is multiplied by temperature, so
			// for rainfall up to 1 every point lies on or under x + y = 1. The example above gives
			// (0.263, 0.295).
			float rainfall = tempRainfall.Rainfall * temperature;
			return new Vector2(1f - temperature, rainfall);
		}
		private readonly TempRainfall[] _biomeTempRainfall = new TempRainfall[256];
		private readonly ITextureMapService _textureMapService;
		private readonly IWeatherSettings _weatherSettings;
		private struct TempRainfall
		{
			public readonly float Temperature;
			public readonly float Rainfall;

			public TempRainfall(float temperature, float rainfall)
			{
				Temperature = temperature;
				Rainfall = rainfall;
			}
		}
	}
}
