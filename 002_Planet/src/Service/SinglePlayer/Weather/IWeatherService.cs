/*
 * Declares singleplayer weather: the rain state, per-block rain and humidity queries, lightning
 * strikes and NBT persistence. Start takes the IEntityPhysicsService. Load reads an NbtCompound,
 * while Save writes into a whole NbtFile.
 */
using LibNbt.Tags;
using Planet.Service.Singleplayer.Physics;
using Planet.Tools.FileProcessing;
using Planet.Tools.Map;
using protocol;
using Zenjector.Attributes;
using Zenjector.Interface;

namespace Planet.Service.Singleplayer.Weather
{
    [Wrappable]
    public interface IWeatherService : IReleasable
    {
        bool IsRain { get; }

        void CreateLightningStrike(int x, int z);

        bool IsBlockHighHumidity(Vector3i position);

        bool IsRainingAt(Vector3i position);

        void Load(NbtCompound compound);

        void Save(NbtFile file);

        void SetWeatherState(pWeatherState weather);

        void Start(IEntityPhysicsService entityPhysicsService);

        void Stop();
    }
}
