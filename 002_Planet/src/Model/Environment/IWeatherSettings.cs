/*
 * Holds the sea level given to Initialize and picks a WeatherType for a chunk at a given height.
 */
using Planet.Enums.Environment;
using Planet.Model.Map;

namespace Planet.Model.Environment
{
	public interface IWeatherSettings
	{
		int SeaLevel
		{
			get;
		}
		void Initialize(int seaLevel);
		WeatherType GetPrecipitationTypeForBlock(IChunk chunk, int height);
	}
}
