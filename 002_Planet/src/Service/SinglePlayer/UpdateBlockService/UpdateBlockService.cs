/*
 * Applies random weather-driven block changes to loaded chunks on every time tick. The tick
 * handler walks every chunk in the map bounds, selects about one in sixteen, and uses a linear
 * congruential counter to pick one column in each selected chunk. UpdateBlock then works from that
 * column's precipitation height: it freezes the block under it, drops snow while raining, raises a
 * cauldron one level, or turns block 74 into 73. Changes go through the put-block service and
 * raise ChunkUpdated. Release detaches the tick and chunk-generation handlers.
 */
using System;
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Map.Block.Material;
using Planet.Service.Singleplayer.ChunkContent;
using Planet.Service.Singleplayer.Weather;
using Planet.Service.SinglePlayer;
using Planet.Service.Tools;
using Planet.Tools.Map;
using Zenjector.Interface;

namespace Planet.Service.Singleplayer.UpdateBlockService
{
    public class UpdateBlockService : IUpdateBlockService
    {
        #region Private members

        /// <summary>
        /// One chance in this many, per selected column and tick while raining, of a cauldron fill
        /// attempt.
        /// </summary>
        private const int FillCauldronProbability = 20;

        private readonly IBlockDataFactory _blockDataFactory;
        private readonly IChunkProviderSettings _chunkProviderSettings;
        private readonly ISingleplayerPutBlockService _putBlockService;
        private readonly IMap _map;
        private readonly ISingleplayerChunkProvider _singleplayerChunkProvider;
        private readonly IToolsService _toolsService;
        private readonly IWeatherService _weatherService;

        private readonly Random _random = new Random();
        /// <summary>
        /// State of the column picker. It is seeded randomly and advanced once per selected chunk,
        /// and int overflow wraps because C# arithmetic is unchecked by default.
        /// </summary>
        private int _updateLcg = new Random().Next();
        #endregion
        public event Action<Vector2i> ChunkUpdated;


        public UpdateBlockService(IMap map,
            IToolsService toolsService,
            IWeatherService weatherService,
            ISingleplayerPutBlockService putBlockService, 
            ISingleplayerChunkProvider singleplayerChunkProvider, 
            IBlockDataFactory blockDataFactory,
            IChunkProviderSettings chunkProviderSettings)
        {
            _map = map;
            _toolsService = toolsService;
            _weatherService = weatherService;
            _putBlockService = putBlockService;
            _singleplayerChunkProvider = singleplayerChunkProvider;
            _blockDataFactory = blockDataFactory;
            _chunkProviderSettings = chunkProviderSettings;
            // Updates start as soon as the service is constructed and stop only at Release.
            _toolsService.TimeController.Tick += TimeControllerOnTick;
            _singleplayerChunkProvider.ChunksGenerate += SingleplayerChunkProviderOnChunksGenerate;
        }

        public IList<IReleasable> Release()
        {
            ChunkUpdated = null;
            _singleplayerChunkProvider.ChunksGenerate -= SingleplayerChunkProviderOnChunksGenerate;
            _toolsService.TimeController.Tick -= TimeControllerOnTick;
            return null;
        }

        private void SingleplayerChunkProviderOnChunksGenerate(List<Vector2i> positions)
        {
	        
        }

        private void TimeControllerOnTick()
        {
            for (var x = _map.MinChunk.X; x <= _map.MaxChunk.X; x++)
                for (var z = _map.MinChunk.Z; z <= _map.MaxChunk.Z; z++)
                {
                    var chunk = _map.GetChunk(x, z);
                    if (chunk == null || chunk.IsStub)
                        continue;

                    // Next(16) returns 0 to 15, so each loaded, non-stub chunk is updated with
                    // probability 1/16 per tick.
                    if (_random.Next(16) != 0)
                        continue;

                    _updateLcg *= 3;
                    _updateLcg += 1013904223;

                    // The shift drops the two lowest bits; x takes bits 0 to 3 of n and z takes
                    // bits 8 to 11. For n = 0x1234, x is 4 and z is 2. Masking keeps both in 0 to
                    // 15 even when the counter is negative.
                    var n = _updateLcg >> 2;

                    UpdateBlock(chunk, n & 0xF, (n >> 8) & 0xF, false);
                }
        }

        /// <summary>
        /// Requires cold temperature, Y in 0 to MaxBlockY - 1, block light below 10, and block id 8
        /// or 9 with metadata 0. Because &amp;&amp; binds tighter than ||, any other id or any
        /// nonzero metadata rejects the block.
        /// </summary>
        private bool CanBlockFreeze(IChunk chunk, Vector3i pos, bool noWaterAdj)
        {
            if (!IsColdTemperature(chunk, pos)) //if the temperature is low
                return false;

            var newPosition = Chunk.ToWorldPosition(chunk.Position, pos);

            if (pos.Y < 0 || pos.Y >= Model.Map.Map.MaxBlockY)
                return false;

            if (chunk.GetBlockData(pos).BlockLight >= 10)
                return false;

            var blockData = chunk.GetBlockData(pos);
            if (blockData.Id != 8 && blockData.Id != 9 || blockData.Metadata != 0)
                return false;

            if (!noWaterAdj)
                return true;

            // Freezes only when some horizontal neighbour is not water (a shore, or ice already
            // there), so ice grows inward from the edges of the water.
            if (!(IsWater(newPosition + Vector3i.Left) && IsWater(newPosition + Vector3i.Right) &&
				IsWater(newPosition + Vector3i.Back) && IsWater(newPosition + Vector3i.Forward)))
	            return true;

            return false;
        }

        private bool CanBlockFreezeNoWater(IChunk chunk, Vector3i position)
        {
            return CanBlockFreeze(chunk, position, true);
        }

        /// <summary>
        /// With checkLight false, only temperature matters. Otherwise the target must be in height
        /// range, have block light under 10, and be empty (id 0), and block 78 must accept
        /// placement on the top face of the block beneath.
        /// </summary>
        private bool CanSnowAt(IChunk chunk, Vector3i pos, bool checkLight)
        {
            if (!IsColdTemperature(chunk, pos))
                return false;
            if (!checkLight)
                return true;
            if (pos.Y < 0 || pos.Y >= Model.Map.Map.MaxBlockY)
                return false;

            var blockData = chunk.GetBlockData(pos);
            if (blockData.BlockLight >= 10)
                return false;

            var data = chunk.GetBlockData(pos);
            if (data.Id != 0 || !_map.GetBlock(78).CanBePlaced(CardinalDirections.Top, Chunk.ToWorldPosition(chunk.Position, pos + Vector3i.Down)))
                return false;
            return true;
        }

        private bool IsColdTemperature(IChunk chunk, Vector3i pos)
        {
            var temperature = chunk.Temperature;
            if (pos.Y > _chunkProviderSettings.SeaLevel)
                temperature -= (float)(pos.Y - _chunkProviderSettings.SeaLevel) * 0.00166666675f;
            return temperature < 0.15f;
        }
        private bool IsWater(Vector3i position)
        {
            return _map.GetBlockMaterial(position.X, position.Y, position.Z) == BlockMaterial.Water;
        }

        private void OnChunkUpdated(Vector2i chunkPosition)
        {
            if (ChunkUpdated != null)
                ChunkUpdated(chunkPosition);
        }

        /// <summary>
        /// p1 sits at the column's precipitation height, and p2 is the block just below it. With
        /// force true, the chunk is written directly and no event fires; the tick handler passes
        /// false.
        /// </summary>
        private void UpdateBlock(IChunk chunk, int x, int z, bool force = false)
        {
            //getting Y dropping (under the block snow can be placed)
            var p1 = new Vector3i(x, chunk.PrecipitationHeightMap[x][z], z);
            var p2 = p1 + Vector3i.Down;

            //Block can freeze
            if (CanBlockFreezeNoWater(chunk, p2))
            {
                if (force)
                    chunk.SetBlockData(_blockDataFactory.CreateBlockData(79), x, p1.Y - 1, z);
                else
                {
                    // In the freeze and snow branches, ChunkUpdated fires before the put; in the
                    // cauldron and redstone branches, it fires after.
                    OnChunkUpdated(chunk.Position);
                    _putBlockService.PutBlockData(79, 0, Chunk.ToWorldPosition(chunk.Position, p2), true);
                }
            }

            //Can snow at
            if (force || _weatherService.IsRain)
            {
                // Reached only when forced or raining; snow is placed at p1 itself, resting on p2.
                if (CanSnowAt(chunk, p1, true))
                {
                    if (force)
                        chunk.SetBlockData(_blockDataFactory.CreateBlockData(78), x, p1.Y, z); //78 - snow
                    else
                    {
                        OnChunkUpdated(chunk.Position);
                        _putBlockService.PutBlockData(78, 0, Chunk.ToWorldPosition(chunk.Position, p1), true);
                    }
                }
            }

            //Can fill cauldron
            if (_weatherService.IsRain && chunk.CanPrecipitate &&
                _random.Next(FillCauldronProbability) == 1)
            {
                // Next(20) == 1 matches one value in 0 to 19, a 5% chance. The cauldron's metadata
                // then rises by one per hit and stops at 3.
                var data = _map.GetBlockData(Chunk.ToWorldPosition(chunk.Position, p2));
                if (data.Id == 118) // Cauldron
                {
                    if (data.Metadata < 3)
                    {
                        _putBlockService.PutBlockData(data.Id, (byte)(data.Metadata + 1),
                            Chunk.ToWorldPosition(chunk.Position, p2), true);
                        OnChunkUpdated(chunk.Position);
                    }
                }
            }

            // Runs for every selected column regardless of weather, and the block's existing Data
            // byte is kept when 74 becomes 73.
            if (chunk.GetBlockData(p2).Id == 74) //Glowing redstone ore
            {
                _putBlockService.PutBlockData(73, chunk.GetBlockData(p2).Data,
                    Chunk.ToWorldPosition(chunk.Position, p2),
                    true); //Glowing redstone -> Normal redstone
                OnChunkUpdated(chunk.Position);
            }
        }
    }
}
