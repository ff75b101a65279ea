/*
 * Simulates fire spreading, ageing and dying out on random ticks. UpdateTick ages the fire by
 * raising its metadata toward 15, and puts it out in rain or when nothing around it can burn. It
 * then calls CatchOnFire on six direct neighbours to burn them away or set them alight. Last, it
 * ignites empty cells in a 3x3 area from one below to four above whose neighbours are flammable.
 * Two static tables filled by Init give each block id an encouragement, used to spread into nearby
 * air, and a flammability, used to burn the block itself. OnPutBlock and OnNeighborBlockChange
 * remove fire that has neither an opaque block beneath nor a flammable neighbour.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Singleplayer.TileEntity;
using Planet.Service.SinglePlayer;
using Planet.Service.Environment;
using Planet.Service.Singleplayer.Weather;
using Planet.Tools.Map;
using UnityEngine;

namespace Planet.Model.Singleplayer.Map
{
    public class FireBlockDecorator : BlockDecorator, IBlockDynamic
    {
        private readonly IMap _map;
        private readonly ISingleplayerPutBlockService _putBlockService;
        private readonly ISunLightService _sunLightService;
        private readonly IWeatherService _weatherService;
        /// <summary>
        /// Static, so all instances share these tables. Each constructor call runs Init again, and
        /// SetFireInfo skips ids already present, so the first values stay.
        /// </summary>
        private static readonly IDictionary<int, int> Encouragements = new Dictionary<int, int>();
        private static readonly IDictionary<int, int> Flammabilities = new Dictionary<int, int>();

        public FireBlockDecorator(IMap map,
            ISingleplayerPutBlockService putBlockService,
            IWeatherService weatherService)
        {
            _map = map;
            _putBlockService = putBlockService;
            _weatherService = weatherService;
            Init();
        }

        public IEnumerable<Vector3i> UpdateTick(Vector3i pos, bool isSurvival)
        {
            // Holds the fire's own position and every cell newly set alight; it is what each path
            // returns.
            var resultSet = new HashSet<Vector3i> {pos};
            // Two ticks in three do nothing but return the position.
            if (Random.Next(3) > 0)
            {
                return resultSet;
            }
            if (!CanPlaceBlockAt(_map, pos))
            {
                _putBlockService.RemoveDynamicBlockData(pos);
            }
            var downPos = pos + Vector3i.Down;
            var downBlockId = _map.GetBlockData(downPos).Id;
            // When the block below is id 87 or 7, this flag skips the rain check and both burn-out
            // checks, so such fire keeps burning.
            var downBlockIsNetherrack = downBlockId == 87 || downBlockId == 7;
            var blockData = _map.GetBlockData(pos);
            var blockMeta = blockData.Metadata;

            // The chance of rain putting the fire out grows with age: metadata 0 gives 0.2, and
            // metadata 10 gives 0.5.
            if (!downBlockIsNetherrack && _weatherService.IsRain && CanDie(pos) && Random.NextDouble() < (0.2f + blockMeta * 0.03f))
            {
                _putBlockService.RemoveDynamicBlockData(pos);
                return resultSet;
            }
            if (blockMeta < 15)
            {
                // Next(3) / 2 is 1 only when the roll is 2, so the age rises by one about one tick
                // in three.
                var newMeta = (byte)(blockMeta + Random.Next(3) / 2);
                _putBlockService.PutDynamicBlockData(Block.Id, newMeta, pos);
            }
            if (!downBlockIsNetherrack)
            {
                // With no flammable neighbour, the fire survives only while its metadata is 3 or
                // less and it stands on a fully opaque block.
                if (!CanNeighborCatchFire(_map, pos))
                {
                    var downBlock = _map.GetBlock(downPos);
                    if (downBlock == null || !downBlock.IsFullyOpaque || blockMeta > 3)
                    {
                        _putBlockService.RemoveDynamicBlockData(pos);
                    }
                    return resultSet;
                }
                // A fully aged fire over a block that cannot burn goes out one time in four.
                if (!CanCatchFire(downBlockId) && blockMeta == 15 && Random.Next(4) == 0)
                {
                    _putBlockService.RemoveDynamicBlockData(pos);
                    return resultSet;
                }
            }
            // At a high-humidity position each roll range shrinks by 50, from 300 to 250 and from
            // 250 to 200. A smaller range makes Next(chance) < flammability more likely.
            var isNearWater = _weatherService.IsBlockHighHumidity(pos);
            var humidityMetaMod = isNearWater ? -50 : 0;
            const int flameProgressConst1 = 300;
            //SIDE
            CatchOnFire(pos + (Vector3i)CardinalDirections.East, flameProgressConst1 + humidityMetaMod, blockMeta);
            CatchOnFire(pos + (Vector3i)CardinalDirections.West, flameProgressConst1 + humidityMetaMod, blockMeta);
            //VERTICAL
            const int flameProgressConst2 = 250;
            CatchOnFire(pos + (Vector3i)CardinalDirections.Bottom, flameProgressConst2 + humidityMetaMod, blockMeta);
            CatchOnFire(pos + (Vector3i)CardinalDirections.Top, flameProgressConst2 + humidityMetaMod, blockMeta);
            //NEAR
            CatchOnFire(pos + (Vector3i)CardinalDirections.North, flameProgressConst1 + humidityMetaMod, blockMeta);
            CatchOnFire(pos + (Vector3i)CardinalDirections.South, flameProgressConst1 + humidityMetaMod, blockMeta);
            //NEAREST
            for (var dx = -1; dx <= 1; dx++)
            {
                for (var dz = -1; dz <= 1; dz++)
                {
                    for (var dy = -1; dy <= 4; dy++)
                    {
                        if (dx == 0 && dy == 0 && dz == 0)
                        {
                            continue;
                        }
                        var chance = 100;
                        // Higher cells use larger ranges, so spreading far upward is harder: dy 2
                        // uses 200 and dy 4 uses 400.
                        if (dy > 1)
                        {
                            chance += (dy - 1) * 100;
                        }
                        var nearBlockPosition = pos + new Vector3i(dx, dy, dz);
                        var encouragement = GetNeighborEncouragement(nearBlockPosition);
                        if (encouragement <= 0)
                        {
                            continue;
                        }
                        // Uses integer division. Encouragement 30 with metadata 0 gives (30 + 54)
                        // / 30 = 2; with metadata 15 it gives 84 / 45 = 1. Encouragement 5 with
                        // metadata 0 gives 59 / 30 = 1.
                        var neighborChanceOnFire = (encouragement + 54) / (blockMeta + 30);
                        if (isNearWater)
                        {
                            neighborChanceOnFire /= 2;
                        }
                        if (neighborChanceOnFire <= 0)
                        {
                            continue;
                        }
                        // A cell ignites when the roll is at most the value, so a value of 2
                        // against a range of 100 passes 3 times in 100.
                        if (Random.Next(chance) > neighborChanceOnFire)
                        {
                            continue;
                        }
                        if (_weatherService.IsRain && CanDie(nearBlockPosition))
                        {
                            continue;
                        }
                        // Next(5) / 4 adds one only on a roll of 4, and the result is capped at
                        // 15.
                        var nearMeta = (byte)MathU.Min(blockMeta + Random.Next(5) / 4, 15);
                        _putBlockService.PutDynamicBlockData(Block.Id, nearMeta, nearBlockPosition);
                        resultSet.Add(nearBlockPosition);
                    }
                }
            }
            return resultSet;
        }

        /// <summary>
        /// Fire can stand on a fully opaque block, or anywhere next to a block whose encouragement
        /// is above zero.
        /// </summary>
        public static bool CanPlaceBlockAt(IMap map, Vector3i position)
        {
            var pos = position + Vector3i.Down;
            return (map.GetBlock(pos) != null && map.GetBlock(pos).IsFullyOpaque) || CanNeighborCatchFire(map, position);
        }

        public override void OnNeighborBlockChange(Vector3i currentBlockPosition, bool canProvidePower, ISingleplayerTileEntity tileEntity = null)
        {
            // When canProvidePower is true, the support check is skipped entirely.
            if (canProvidePower)
            {
                return;
            }
            var downBlock = _map.GetBlock(currentBlockPosition + Vector3i.Down);
            if (downBlock != null && downBlock.IsFullyOpaque)
            {
                return;
            }
            if (!CanNeighborCatchFire(_map, currentBlockPosition))
            {
                _putBlockService.RemoveDynamicBlockData(currentBlockPosition);
            }
        }

        public override void OnPutBlock(Vector3i worldPosition)
        {
            var downBlock = _map.GetBlock(worldPosition + Vector3i.Down);
            if (downBlock != null && downBlock.IsFullyOpaque)
            {
                return;
            }
            if (!CanNeighborCatchFire(_map, worldPosition))
            {
                _putBlockService.RemoveDynamicBlockData(worldPosition);
            }
        }

        private static bool CanCatchFire(byte blockId)
        {
            return GetEncouragement(blockId) > 0;
        }

        /// <summary>
        /// Returns true when it is raining at the position itself, or at any of the first
        /// HorizontalDirections.Length entries of Directions added to it.
        /// </summary>
        private bool CanDie(Vector3i position)
        {
            for (var i = 0; i < Vector3i.HorizontalDirections.Length; i++)
            {
                if (_weatherService.IsRainingAt(position + Vector3i.Directions[i]))
                {
                    return true;
                }
            }
            return _weatherService.IsRainingAt(position);
        }

        private static bool CanNeighborCatchFire(IMap map, Vector3i position)
        {
            for (var i = 0; i < Vector3i.Directions.Length; i++)
            {
                var dir = Vector3i.Directions[i];
                var neighborBlock = position + dir;
                if (CanCatchFire(map.GetBlockData(neighborBlock).Id))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Rolls Next(chance) against the block's flammability, so unlisted ids (flammability 0)
        /// never pass. On a pass, a young fire outside rain replaces the block with fire at most
        /// one step older; otherwise the block is removed. Age 0 passes Next(age + 10) &lt; 5 five
        /// times in 10, and age 15 five times in 25.
        /// </summary>
        private void CatchOnFire(Vector3i pos, int chance, int age)
        {
            var id = _map.GetBlockData(pos).Id;
            var flammability = GetFlammability(id);
            if (Random.Next(chance) < flammability)
            {
                if (Random.Next(age + 10) < 5 && !_weatherService.IsRainingAt(pos))
                {
                    var meta = (byte)MathU.Min(age + Random.Next(5) / 4, 15);
                    _putBlockService.PutDynamicBlockData(Block.Id, meta, pos);
                }
                else
                {
                    _putBlockService.RemoveDynamicBlockData(pos);
                }
                // Id 46 is handed to ActivateTnt whether the block became fire or was removed.
                if (id == 46)
                {
                    _putBlockService.ActivateTnt(pos);
                }
            }
        }

        /// <summary>
        /// Ids missing from the table leave result at its default of 0, which counts as not
        /// flammable.
        /// </summary>
        private static int GetEncouragement(int blockId)
        {
            Encouragements.TryGetValue(blockId, out var result);
            return result;
        }

        private int GetFlammability(int blockId)
        {
            Flammabilities.TryGetValue(blockId, out var result);
            return result;
        }

        /// <summary>
        /// Only an empty cell can be ignited. Its value is the highest encouragement among its
        /// neighbours, so one flammable neighbour is enough.
        /// </summary>
        private int GetNeighborEncouragement(Vector3i pos)
        {
            if (!_map.GetBlockData(pos).IsEmpty)
            {
                return 0;
            }
            var result = 0;
            for (var i = 0; i < Vector3i.Directions.Length; i++)
            {
                var dir = Vector3i.Directions[i];
                var neighborBlock = pos + dir;
                var encouragement = GetEncouragement(_map.GetBlockData(neighborBlock).Id);
                result = MathU.Max(encouragement, result);
            }
            return result;
        }

        /// <summary>
        /// Each entry is a block id, then its encouragement, then its flammability.
        /// </summary>
        private static void Init()
        {
            SetFireInfo(5, 5, 20);
            SetFireInfo(125, 5, 20);
            SetFireInfo(126, 5, 20);
            SetFireInfo(107, 5, 20);
            SetFireInfo(183, 5, 20);
            SetFireInfo(184, 5, 20);
            SetFireInfo(185, 5, 20);
            SetFireInfo(85, 5, 20);
            SetFireInfo(188, 5, 20);
            SetFireInfo(189, 5, 20);
            SetFireInfo(190, 5, 20);
            SetFireInfo(53, 5, 20);
            SetFireInfo(135, 5, 20);
            SetFireInfo(134, 5, 20);
            SetFireInfo(136, 5, 20);
            SetFireInfo(17, 5, 5);
            SetFireInfo(18, 30, 60);
            SetFireInfo(47, 30, 20);
            SetFireInfo(46, 15, 100);
            SetFireInfo(31, 60, 100);
            SetFireInfo(175, 60, 100);
            SetFireInfo(37, 60, 100);
            SetFireInfo(38, 60, 100);
            SetFireInfo(32, 60, 100);
            SetFireInfo(35, 30, 60);
            SetFireInfo(106, 15, 100);
            SetFireInfo(170, 60, 20);
            SetFireInfo(171, 60, 20);
        }

        private static void SetFireInfo(int blockId, int encouragement, int flammability)
        {
            if (!Encouragements.ContainsKey(blockId))
            {
                Encouragements.Add(blockId, encouragement);    
            }
            if (!Flammabilities.ContainsKey(blockId))
            {
                Flammabilities.Add(blockId, flammability);    
            }
        }
    }
}
