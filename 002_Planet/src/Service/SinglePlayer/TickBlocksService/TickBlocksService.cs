/*
 * Keeps a set of block positions that get periodic ticks and runs them on a background thread
 * about every 250 ms. A position is registered when a handler is found for its block id among
 * those added by RegisterDynamicBlock. Registered positions are indexed both by world position and
 * by chunk, so a whole chunk can be dropped at once. Each pass calls UpdateTick on every
 * registered handler, raises ChangeBlockChunks with the positions it reports, then re-registers
 * those positions against the current map. Start launches the thread, which a Thread can do only
 * once, and Stop ends the loop after the current pass.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Singleplayer.Map;
using Planet.Tools;
using Planet.Tools.Map;

namespace Planet.Service.Singleplayer.TickBlocksService
{
    public class TickBlocksService : ITickBlocksService, Zenjector.Interface.IReleasable
    {
        private const int TickBlockDelayMilliseconds = 250;
        /// <summary>
        /// Tick handlers keyed by block id. RegisterDynamicBlock uses Dictionary.Add, so
        /// registering the same id twice throws.
        /// </summary>
        private readonly Dictionary<int, IBlockDynamic> _blockDynamicsDict = new Dictionary<int, IBlockDynamic>();
        private readonly ConcurrentDictionary<Vector3i, IBlockDynamic> _blocksWithTick = new ConcurrentDictionary<Vector3i, IBlockDynamic>();
        /// <summary>
        /// Chunk position to the block positions subscribed in it. Each subscribe appends to the
        /// list, and the list is locked whenever it is read or changed.
        /// </summary>
        private readonly ConcurrentDictionary<Vector2i, List<Vector3i>> _blocksWithTickOnChunks = new ConcurrentDictionary<Vector2i, List<Vector3i>>();
        private readonly IMap _map;
        /// <summary>
        /// Scratch buffer for TickProcess, cleared at the start of each pass.
        /// </summary>
        private readonly List<Vector3i> _newBlockPositions = new List<Vector3i>();

        /// <summary>
        /// Block id to the id it is rewritten to when a neighbouring block changes: 9 becomes 8 and
        /// 11 becomes 10.
        /// </summary>
        private readonly Dictionary<byte, byte> _staticDynamicBlocksMap = new Dictionary<byte, byte>
        {
            {9, 8},
            {11, 10}
        };

        /// <summary>
        /// Lets Stop wake the tick thread from its wait instead of waiting out the delay.
        /// </summary>
        private readonly AutoResetEvent _threadEvent;
        private readonly Thread _tickBlockThread;
        private bool _enabled;
        private bool _isSurvival;

        public TickBlocksService(IMap map)
        {
            // A background thread, so it does not keep the process alive on exit.
            _tickBlockThread = new Thread(TickBlockProcess)
            {
                Priority = ThreadPriority.Normal,
                IsBackground = true
            };
            _threadEvent = new AutoResetEvent(false);
            _map = map;
        }

        public event Action<IEnumerable<Vector3i>> ChangeBlockChunks;

        public IList<Zenjector.Interface.IReleasable> Release()
        {
            Stop();
            _blocksWithTickOnChunks.Clear();
            _blocksWithTick.Clear();

            return null;
        }

        /// <summary>
        /// Reads the block from the map. An empty block is unsubscribed. A block with a handler is
        /// subscribed, and a stale entry of a different handler type is removed first. A block with
        /// no handler drops any existing entry.
        /// </summary>
        public void AddBlockWithTick(Vector3i position, bool updateNearBlocks = true)
        {
            if (updateNearBlocks)
            {
                UpdateNearBlocks(position);
            }

            var blockData = _map.GetBlockData(position);

            if (blockData.IsEmpty)
            {
                RemoveBlockWithTick(position);
                return;
            }

            var block = GetDynamicBlock(blockData.Id);

            if (block != null)
            {
                // Only the handler's runtime type is compared, so a different instance of the same
                // type keeps the existing entry.
                if (_blocksWithTick.ContainsKey(position) && block.GetType() != _blocksWithTick[position].GetType())
                {
                    RemoveBlockWithTick(position);
                }

                SubscribeBlockWithTick(position, block);
            }
            else if (_blocksWithTick.ContainsKey(position))
            {
                RemoveBlockWithTick(position);
            }
        }

        /// <summary>
        /// Uses the given id instead of the map's block and always replaces any existing entry. An
        /// unknown id changes nothing.
        /// </summary>
        public void AddBlockWithTick(Vector3i position, int id)
        {
            var block = GetDynamicBlock(id);

            if (block != null)
            {
                if (_blocksWithTick.ContainsKey(position))
                {
                    RemoveBlockWithTick(position);
                }

                SubscribeBlockWithTick(position, block);
            }
        }

        public void ClearBlocksWithTickOnChunk(Vector2i position)
        {
            if (_blocksWithTickOnChunks.TryGetValue(position, out var blockPositions))
            {
                // Locked so no subscribe can append to the list while it is being walked.
                lock (blockPositions)
                {
                    for (var i = 0; i < blockPositions.Count; i++)
                    {
                        _blocksWithTick.TryRemove(blockPositions[i], out _);
                    }
                }

                _blocksWithTickOnChunks.TryRemove(position, out _);
            }
        }

        public void RegisterDynamicBlock(byte id, IBlockDynamic block)
        {
            _blockDynamicsDict.Add(id, block);
        }

        public void RemoveBlockWithTick(Vector3i position, bool updateNearBlocks = false)
        {
            if (updateNearBlocks)
            {
                UpdateNearBlocks(position);
            }

            if (_blocksWithTick.ContainsKey(position))
            {
                _blocksWithTick.TryRemove(position, out _);
            }
        }

        public void Start(bool isSurvival)
        {
            _isSurvival = isSurvival;
            _enabled = true;
            _tickBlockThread.Start();
        }

        public void Stop()
        {
            _enabled = false;
            _threadEvent.Set();
        }

        /// <summary>
        /// For each neighbour in Vector3i.Directions whose id is a key of _staticDynamicBlocksMap,
        /// writes the mapped id back to the map. It keeps the data and both light values, then
        /// subscribes that position with the mapped id's handler.
        /// </summary>
        public void UpdateNearBlocks(Vector3i position)
        {
            for (var i = 0; i < Vector3i.Directions.Length; i++)
            {
                var pos = position + Vector3i.Directions[i];
                var data = _map.GetBlockData(pos);

                if (_staticDynamicBlocksMap.TryGetValue(data.Id, out var dynamicId))
                {
                    var dynamicData = new BlockData(
                        dynamicId,
                        data.Data,
                        data.SkyLight,
                        data.BlockLight);

                    _map.SetBlockData(dynamicData, pos);
                    SubscribeBlockWithTick(pos, GetDynamicBlock(dynamicId));
                }
            }
        }

        private IBlockDynamic GetDynamicBlock(int id)
        {
            _blockDynamicsDict.TryGetValue(id, out var block);
            return block;
        }

        private void OnChangeBlockChunks(IEnumerable<Vector3i> changedPositions)
        {
            ChangeBlockChunks?.Invoke(changedPositions);
        }

        private void SubscribeBlockWithTick(Vector3i position, IBlockDynamic block)
        {
            if (block == null)
            {
                RemoveBlockWithTick(position);
                return;
            }

            // An existing handler is kept as it is, but the chunk list below still gets the
            // position appended.
            if (!_blocksWithTick.ContainsKey(position))
            {
                _blocksWithTick.TryAdd(position, block);
            }

            var chunkPosition = Chunk.ToChunkPosition(position);

            var chunkBlockPositions = _blocksWithTickOnChunks.GetOrAdd(chunkPosition, _ => new List<Vector3i>());

            lock (chunkBlockPositions)
            {
                chunkBlockPositions.Add(position);
            }
        }

        private void TickBlockProcess()
        {
            var stopwatch = new Stopwatch();

            // _enabled is cleared by Stop, so the loop exits at the next check after the wait.
            while (_enabled)
            {
                stopwatch.Reset();
                stopwatch.Start();

                try
                {
                    TickProcess();
                }

                catch (Exception exception)
                {
                    // Logged and swallowed so one failing pass does not end the thread.
                    SLogger.LogError(SLogger.LogComponents.Errors, exception.ToString(), false);
                }

                stopwatch.Stop();

                // Subtracts the time the pass took from the delay: a 40 ms pass waits 210 ms, and
                // a pass of 250 ms or more waits 0.
                var waitingTime = UnityEngine.MathU.Max(0, TickBlockDelayMilliseconds - (int) stopwatch.ElapsedMilliseconds);
                _threadEvent.WaitOne(waitingTime);
            }
        }

        private void TickProcess()
        {
            _newBlockPositions.Clear();

            // Enumerating a ConcurrentDictionary does not throw if other threads add or remove
            // entries during the loop.
            foreach (var pair in _blocksWithTick)
            {
                if (pair.Value != null)
                {
                    var changedPositions = pair.Value.UpdateTick(pair.Key, _isSurvival);

                    if (changedPositions != null)
                    {
                        _newBlockPositions.AddRange(changedPositions);
                        OnChangeBlockChunks(changedPositions);
                    }
                }
            }

            // Changed positions are re-registered only after enumeration, with updateNearBlocks
            // false so neighbours are not rewritten again.
            for (var i = 0; i < _newBlockPositions.Count; i++)
            {
                AddBlockWithTick(_newBlockPositions[i], false);
            }
        }
    }
}
