/*
 * Declares level data: build and generator versions, world height and an Exist flag. Load and Save
 * both take the player, map seed holder and weather service, and Save also takes resetTime.
 */
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Model.Singleplayer.Map;
using Planet.Service.Singleplayer.Weather;
using Zenjector.Interface;

namespace Planet.Tools.FileProcessing
{
    public interface ILevel : IReleasable
    {
        string BuildVersion { get; }

        bool Exist { get; }

        string GeneratorVersion { get; }

        int WorldHeight { get; }

        void Load(ISingleplayerPlayer singleplayerPlayer, IMapSeedHolder mapSeedHolder, IWeatherService weatherService);

        void Save(ISingleplayerPlayer singleplayerPlayer, IMapSeedHolder mapSeedHolder, IWeatherService weatherService, bool resetTime);
    }
}
