/*
 * Runs the singleplayer weather cycle and answers rain and humidity queries. A tick countdown,
 * attached by Start and removed by Stop or Release, switches between CLEAR and a random non-clear
 * state when it runs out, and each change is broadcast. While the state is not clear and the
 * player's chunk can precipitate, every chunk in the map range may receive a lightning strike
 * through the physics service. Load and Save read and write the state and remaining countdown in
 * the world NBT.
 */
using System.Collections.Generic;
using LibNbt.Tags;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Service.Network;
using Planet.Service.Singleplayer.ChunkContent.Biome;
using Planet.Service.Singleplayer.Physics;
using Planet.Service.Tools;
using Planet.Tools.FileProcessing;
using Planet.Tools.Map;
using UnityEngine;
using Zenjector.Interface;
using Random = UnityEngine.Random;

namespace Planet.Service.Singleplayer.Weather
{
    public class WeatherService : IWeatherService
    {
        #region Private members

        /// <summary>
        /// Bounds for the countdown in ticks, passed to the int overload of Random.Range, whose
        /// upper end is exclusive, so 5000 to 11999.
        /// </summary>
        private static readonly Vector2i ChangeWeather = new Vector2i(5000, 12000);
        private const int LightningDamageRadius = 3; 
        /// <summary>
        /// A strike happens when Random.Range(0, 10000) returns 0: one chance in 10000 per chunk
        /// per tick.
        /// </summary>
        private const int LightningStrikeChance = 10000;

        private readonly IMap _map;
        private readonly ISingleplayerPlayerHolder _singleplayerPlayerHolder;

        private readonly IProcessEventService _processEventService;
        private readonly IToolsService _toolsService;
        /// <summary>
        /// Assigned only by Start, so CreateLightningStrike needs Start to have run first.
        /// </summary>
        private IEntityPhysicsService _entityPhysicsService;

        private protocol.pWeatherState _weatherState = protocol.pWeatherState.CLEAR;

        private bool _isStart;
        private int _ticks;
        private readonly IBiomeLibrary _biomeLibrary;

        #endregion


        public WeatherService(IToolsService toolsService,
            IProcessEventService processEventService,
            IMap map,
            ISingleplayerPlayerHolder singleplayerPlayerHolder,
            IBiomeLibrary biomeLibrary)
        {
            _toolsService = toolsService;
            _processEventService = processEventService;
            _biomeLibrary = biomeLibrary;
            _map = map;
            _singleplayerPlayerHolder = singleplayerPlayerHolder;

            _ticks = Random.Range(ChangeWeather.X, ChangeWeather.Z);
        }

        public bool IsRain
        {
            // Every state other than CLEAR counts as rain.
            get { return _weatherState != protocol.pWeatherState.CLEAR; }
        }

        public IList<IReleasable> Release()
        {
            Stop();
            return new List<IReleasable>();
        }

        public void CreateLightningStrike(int x, int z)
        {
            var chunk = _map.Chunks.Get(x, z);
            if (chunk == null ||
                chunk.IsDisposed ||
                !chunk.CanPrecipitate)
                return;

            // Random.Range(0, 16) picks a local column from 0 to 15, and the strike lands on that
            // column's highest non-empty block.
            var localPosition = new Vector3i(Random.Range(0, 16), 0, Random.Range(0, 16));
            var y = chunk.HighestNonEmptyBlockPositionY(localPosition.X, localPosition.Z);
            var globalPosition = Chunk.ToWorldPosition(new Vector2i(x, z), new Vector3i(localPosition.X, y, localPosition.Z));

            _entityPhysicsService.StrikeLightning(globalPosition, LightningDamageRadius);
        }

        public void Load(NbtCompound compound)
        {
            if (compound.Contains<NbtByte>("//Data/Weather"))
            {
                // A stored NONE is turned into CLEAR, so loading never leaves NONE in place.
                _weatherState = (protocol.pWeatherState)compound.Get<NbtByte>("Weather").Value;
                if (_weatherState == protocol.pWeatherState.NONE)
                    _weatherState = protocol.pWeatherState.CLEAR;
            }
            else
                _weatherState = protocol.pWeatherState.CLEAR;

            // When no counter is stored, a fresh random one is drawn, as in the constructor.
            if (compound.Contains<NbtInt>("//Data/WeatherTicks"))
                _ticks = compound.Get<NbtInt>("WeatherTicks").Value;
            else _ticks = Random.Range(ChangeWeather.X, ChangeWeather.Z);
        }

        public void Save(NbtFile file)
        {
            // Each tag is updated in place when present and otherwise appended under //Data.
            if (file.Contains<NbtByte>("//Data/Weather"))
                file.Query<NbtByte>("//Data/Weather").Value = (byte)_weatherState;
            else file.Query<NbtCompound>("//Data").Tags.Add(new NbtByte("Weather", (byte)_weatherState));

            if (file.Contains<NbtInt>("//Data/WeatherTicks"))
                file.Query<NbtInt>("//Data/WeatherTicks").Value = _ticks;
            else file.Query<NbtCompound>("//Data").Tags.Add(new NbtInt("WeatherTicks", _ticks));
        }

        public void SetWeatherState(protocol.pWeatherState weather)
        {
            // Setting the weather explicitly also restarts the countdown, so the new state lasts a
            // full random interval.
            _ticks = Random.Range(ChangeWeather.X, ChangeWeather.Z);
            _weatherState = weather;
            _processEventService.ProcessWeatherUpdatedEvent(_weatherState);
        }

        public void Start(IEntityPhysicsService entityPhysicsService)
        {
            // Repeated Start calls are ignored; the first one broadcasts the current state to
            // listeners.
            if (_isStart)
                return;
            _entityPhysicsService = entityPhysicsService;
            _isStart = true;
            _toolsService.TimeController.Tick += TimeControllerOnTick;

            _processEventService.ProcessWeatherUpdatedEvent(_weatherState);
        }

        public void Stop()
        {
            if (!_isStart)
                return;
            _isStart = false;
            _toolsService.TimeController.Tick -= TimeControllerOnTick;
        }

        public bool IsBlockHighHumidity(Vector3i position)
        {
            var chunk = _map.GetChunk(Chunk.ToChunkPosition(position));
            var biome = GetBiome(chunk, position);
            return biome.IsHighHumidity;
        }

        public bool IsRainingAt(Vector3i position)
        {
            // Requires an active non-clear state, a block that can see the sky and is at or above
            // the precipitation height, a non-stub chunk, and a biome that precipitates with
            // temperature above 0.15.
            if (!IsRain)
                return false;

            if (!_map.CanBlockSeeTheSky(position))
                return false;

            if (_map.GetPrecipitationHeight(position) > position.Y)
                return false;

            var c = _map.GetChunk(Chunk.ToChunkPosition(position));
            if (c.IsStub)
                return false;

            var biome = GetBiome(c, position);

            return biome.IsCanPrecipitate && biome.Temperature > 0.15F;
        }
        private IBiomeGenBase GetBiome(IChunk chunk, Vector3i position)
        {
            // Only the column matters: Y is passed as 0, and the local X and Z index the chunk's
            // biome table.
            var chunkLocalNullYPosition = Chunk.ToLocalPosition(position.X, 0, position.Z);
            var biomeId = chunk.Biomes[chunkLocalNullYPosition.X][chunkLocalNullYPosition.Z];
            return _biomeLibrary.BiomesList[biomeId];
        }

        private void TimeControllerOnTick()
        {
            // Post-decrement compares the old value. With _ticks at 1, the first tick only lowers
            // it to 0 and the second switches the weather, so a counter of n switches on tick n +
            // 1.
            if (_ticks-- <= 0)
            {
                _ticks = Random.Range(ChangeWeather.X, ChangeWeather.Z);
                // Any non-clear state returns to CLEAR; from CLEAR, Random.Range(1, 4) picks 1, 2
                // or 3 and casts it to a weather state.
                if (_weatherState != protocol.pWeatherState.CLEAR)
                    _weatherState = protocol.pWeatherState.CLEAR;
                else _weatherState = (protocol.pWeatherState)Random.Range(1, 4);
                
                _processEventService.ProcessWeatherUpdatedEvent(_weatherState);
                // A switching tick does nothing else, so no lightning is rolled on it.
                return;
            }

            if (!IsRain)
                return;

            if (!_map.GetChunk(_singleplayerPlayerHolder.Player.ChunkPosition).CanPrecipitate) //if current chunk can't precipitate
                return;
            // Chunks run from MinX and MinZ up to but not including MaxX and MaxZ.
            for (var x = _map.Chunks.MinX; x < _map.Chunks.MaxX; x++)
                for (var z = _map.Chunks.MinZ; z < _map.Chunks.MaxZ; z++)
                    if (Random.Range(0, LightningStrikeChance) == 0)
                        CreateLightningStrike(x, z);
        }
    }
}
