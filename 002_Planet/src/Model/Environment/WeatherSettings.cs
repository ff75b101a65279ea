/*
 * Picks the precipitation for a block from its chunk's temperature, cooled with height above a sea
 * level. Sea level starts at 63 and can be changed through Initialize.
 */
using Planet.Enums.Environment;
using Planet.Model.Map;

namespace Planet.Model.Environment
{
    public class WeatherSettings : IWeatherSettings
    {
        private const float MinRainingTemperature = 0.15f;
        public int SeaLevel { get; private set; }

        public WeatherSettings()
        {
            SeaLevel = 63;
        }

        public WeatherType GetPrecipitationTypeForBlock(IChunk chunk, int height)
        {
            var temperature = chunk.Temperature;

            // Each block above sea level lowers the temperature by 0.005/3. For example, 30 blocks
            // above gives a 0.05 drop, which turns 0.19 into 0.14 and so rain into snow.
            if (height > SeaLevel)
                temperature -= (height - SeaLevel) * (0.005f / 3f);
            
            // Only chunks that can precipitate get rain or snow; all others are Clear whatever the
            // temperature.
            if (chunk.CanPrecipitate)
            {
                return temperature < MinRainingTemperature
                    ? WeatherType.Snow
                    : WeatherType.Rain;
            }
            return WeatherType.Clear;
        }

        public void Initialize(int seaLevel)
        {
            SeaLevel = seaLevel;
        }
    }
}
