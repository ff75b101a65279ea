/*
 * Keeps tilled soil moist or lets it dry out on rare random ticks. UpdateTick acts on about one
 * call in 2000. Water within reach, or rain reported by the weather service, resets moisture to 7.
 * Otherwise moisture drops by one, and at zero the block may turn into id 3 unless a
 * plants-material block sits on top.
 */
using System.Collections.Generic;
using Planet.Model;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Map.Block.Material;
using Planet.Service.SinglePlayer;
using Planet.Service.Singleplayer.Weather;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Singleplayer.Map
{
    public class FarmlandBlockDecorator : BlockDecorator, IBlockDynamic
    {
        private readonly IMap _map;
        private readonly ISingleplayerPutBlockService _putBlockService;
        private readonly IWeatherService _weatherService;

        public FarmlandBlockDecorator(IMap map, IWeatherService weatherService, ISingleplayerPutBlockService putBlockService)
        {
            _map = map;
            _weatherService = weatherService;
            _putBlockService = putBlockService;
        }

        /// <summary>
        /// Update moisture of dirt block
        /// </summary>
        public IEnumerable<Vector3i> UpdateTick(Vector3i pos, bool isSurvival)
        {
            // Skipped ticks return null, while ticks that run return the position.
            if (Random.Next(0, 2000) != 0)
            {
                return null;
            }
            var blockData = _map.GetBlockData(pos);
            var moisture = blockData.Metadata;
            var upPos = pos + Vector3i.Up;
            var upBlock = _map.GetBlock(upPos.X, upPos.Y, upPos.Z);
            if (IsWaterNearby(_map, pos))
            {
                _putBlockService.PutBlockData(blockData.Id, 7, pos, true);
            }
            else
            {
                if (moisture > 0)
                {
                    _putBlockService.PutBlockData(blockData.Id, (byte) (moisture - 1), pos, true);
                } 
                else if (Random.Next(0, 200) != 0 && (upBlock == null || upBlock.Material != BlockMaterial.Plants))
                {
                    _putBlockService.PutBlockData(3, 0, pos, true);
                }
            }
            return new []
            {
                pos
            };
        }

        /// <summary>
        /// Rain makes this true at once. Otherwise it scans x-4..x+4 and z-4..z+4 at the block's
        /// level and one above, fetching each column's chunk once and stepping the local position
        /// up, and stops at the first water-material block.
        /// </summary>
        private bool IsWaterNearby(IMap map, Vector3i pos)
        {
            if (_weatherService.IsRain)
            {
                return true;
            }
            var x = pos.X;
            var y = pos.Y;
            var z = pos.Z;

            for (int i = x - 4; i <= x + 4; i++)
            {
                for (int j = z - 4; j <= z + 4; j++)
                {
                    var chunk = map.GetChunk(Chunk.ToChunkPosition(i, j));
                    var localPosition = Chunk.ToLocalPosition(i, y, j);
                    for (int k = y; k <= (y + 1); k++)
                    {
                        var block = map.GetBlock(chunk.GetBlockData(localPosition).Id);
                        if (block != null && block.Material == BlockMaterial.Water)
                        {
                            return true;
                        }
                        localPosition += Vector3i.Up;
                    }
                }
            }
            return false;
        }
    }
}
