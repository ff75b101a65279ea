/*
 * Turns server chunk-data events into initialized map chunks. PreCalculate must run before the
 * first event: it recreates the pool and builds the table that maps server block order to the
 * chunk array's order. Each event takes a pooled content, decodes one packed value per block and
 * copies the rent and TTL metadata. It then computes the height maps, initializes the map's chunk
 * with the content, and raises ChunkMetadataUpdated and then ChunkSet. CalculateChunkData is a
 * helper for subclasses that applies a strategy to neighbour chunks. Release drops the ChunkSet
 * subscribers and stops listening to server events.
 */
using System;
using System.Collections.Generic;
using Planet.Controller;
using Planet.Controller.Map;
using Planet.Enums.Thread;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Map.Block.Material;
using Planet.Model.Network.Protobuf.Elements;
using Planet.Service.Network;
using Planet.Tools;
using Planet.Tools.Map;
using protocol;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Service.ChunkContent
{
    /// <summary>
    /// Pairs a block's position with its slot in the chunk's block array. PreCalculate builds one
    /// for each server-ordered block.
    /// </summary>
    internal struct PreCalcValue
    {
        public readonly int BlockIndex;
        public Vector3i BlockPos;

        public PreCalcValue(int x, int y, int z, int index)
        {
            BlockPos = new Vector3i(x, y, z);
            BlockIndex = index;
        }
    }

    public class ChunkContentProvider : IChunkContentProvider
    {
        private readonly IBlockDataFactory _blockDataFactory;
        private readonly IBlockSet _blockSet;
        private readonly IChunkletsController _chunkletsController;
        private readonly IProcessEventService _processEventService;
        /// <summary>
        /// Stays null until PreCalculate runs; a chunk event that arrives earlier throws on its
        /// Length.
        /// </summary>
        private PreCalcValue[] _preCalcValues;

        protected readonly IChunkContentFactory ChunkContentFactory;
        protected readonly Model.Map.IMap Map;
        protected readonly IThreadController ThreadController;

        public ChunkContentProvider(
            IChunkletsController chunkletsController,
            Model.Map.IMap map,
            IThreadController threadController,
            IBlockSet blockSet,
            IChunkContentFactory chunkContentFactory,
            IProcessEventService processEventService = null,
            IBlockDataFactory blockDataFactory = null)
        {
            _chunkletsController = chunkletsController;
            ChunkContentFactory = chunkContentFactory;
            Map = map;
            _blockSet = blockSet;
            ThreadController = threadController;
            _blockDataFactory = blockDataFactory;
            _processEventService = processEventService;
            // Chunks sent by the server (online, tutorial); the single-player subclass passes none.
            if (processEventService != null)
                processEventService.ChunkDataEvent += ProcessEventServiceOnChunkDataEvent;
        }

        public event Action<Vector2i, pChunkDataEvent> ChunkMetadataUpdated;
        public event Action<IChunk> ChunkSet;

        public IChunk Create(Vector2i chunkPosition)
        {
            return new Chunk(chunkPosition);
        }

        public virtual void PreCalculate()
        {
            ChunkContentFactory.Recreate();
            // Where each block of packed_tdls goes: the server orders blocks by block index (y, then
            // z, then x), the chunk's array by z, then y, then x.
            _preCalcValues = new PreCalcValue[Chunk.BLOCKS_COUNT];
            for (var i = 0; i < _preCalcValues.Length; i++)
            {
                var pos = TDLBlockParser.ExtractPosition(i);
                // Same z, y, x packing that CalculateHeight reads. The server-order index i picks
                // the position, and the position gives the array slot.
                _preCalcValues[i] = new PreCalcValue(pos.X, pos.Y, pos.Z, pos.Z + (pos.Y << Chunk.SIZE_X_BITS) + (pos.X << Chunk.SIZE_YZ_BITS));
            }
        }

        public void ResizeMap(uint loadDiameter)
        {
            // A load diameter of 9 gives a pool capacity of 81 contents.
            ChunkContentFactory.Resize(loadDiameter*loadDiameter);
        }

        public virtual IList<IReleasable> Release()
        {
            // Assigning null drops every ChunkSet subscriber at once.
            ChunkSet = null;
            // A released provider (the tutorial's, its chunks 256 high) takes no chunk of the next game.
            if (_processEventService != null)
                _processEventService.ChunkDataEvent -= ProcessEventServiceOnChunkDataEvent;
            return null;
        }

        /// <summary>
        /// Runs the strategy on each neighbour at the Vector2i.AllDirections offsets, but not on
        /// the chunk itself. It skips neighbours whose around-dependent data is already calculated,
        /// and neighbours that still have a stub chunk next to them.
        /// </summary>
        protected void CalculateChunkData(IChunk chunk, Action<IChunk> strategy)
        {
            var directions = Vector2i.AllDirections;
            for (var i = 0; i < directions.Length; i++)
            {
                var aroundChunkPosition = chunk.Position + directions[i];
                var aroundChunk = Map.GetChunk(aroundChunkPosition);
                if (aroundChunk.AroundDependDataCalculated || !IsReadyForAroundDependDataCalculation(aroundChunk))
                    continue;

                strategy.Invoke(aroundChunk);
            }
        }

        protected void CalculateHeightMaps(IChunkContent chunkContent)
        {
            // Fills all 16 by 16 columns, 256 height and precipitation entries.
            for (var x = 0; x < 16; x++)
            {
                for (var z = 0; z < 16; z++)
                {
                    CalculateHeight(x, z, chunkContent);
                }
            }
        }

        protected void OnChunkMetadataUpdated(Vector2i chunkPosition, pChunkDataEvent protoEvent)
        {
            // The handler is copied to a local first, so an unsubscribe between the null test and
            // the call cannot null it.
            var handler = ChunkMetadataUpdated;
            if (handler != null)
                handler.Invoke(chunkPosition, protoEvent);
        }

        protected void OnSetChunk(IChunk chunk)
        {
            if (ChunkSet != null)
                ChunkSet.Invoke(chunk);
        }

        /// <summary>
        /// Returns null when the position is rejected or the map holds no chunk there. A failed
        /// Initialize still returns the chunk, after logging and reporting, and a chunk that was
        /// disposed meanwhile is returned without a report.
        /// </summary>
        protected IChunk UpdateChunkData(Vector2i chunkPosition, IChunkContent chunkContent, bool isSpawn)
        {
            if (!Map.IsCorrectChunkPosition(chunkPosition, true))
                return null;

            IChunk chunk = Map.Chunks.Get(chunkPosition);
            try
            {
                if (chunk == null)
                    return null;
                chunk.IsSpawnChunk = isSpawn;
                chunk.Initialize(chunkPosition, chunkContent, _chunkletsController, _blockSet, ThreadController);
            }
            catch (Exception ex)
            {
                if (chunk == null || chunk.IsDisposed)
                    return chunk;

                SLogger.LogError(
                    $"Failed to parse chunk data [UpdateChunkData]: {chunkPosition} -> {ex}", false);

                // The problem report is queued to the main thread; this method itself may run
                // elsewhere.
                ThreadController.AddTaskToMainThread(() =>
                {
                    ProblemReportSender.SendReportAProblem($"Failed to parse chunk data [UpdateChunkData]: {chunkPosition}");
                },
                    true,
                    TaskType.Default);
            }

            return chunk;
        }

        /// <summary>
        /// packed_tdls holds one little-endian int per block (TDLBlockParser's type, data and light),
        /// light included, so the chunk needs no light pass of its own.
        /// </summary>
        private void ProcessEventServiceOnChunkDataEvent(Vector2i chunkPosition, pChunkDataEvent protoEvent)
        {
            var chunkContent = ChunkContentFactory.Create();
            for (var i = 0; i < _preCalcValues.Length; i++)
            {
                // Each block takes 4 bytes, so block 2 reads bytes 8 to 11.
                var tdl = BitConverter.ToInt32(protoEvent.packed_tdls, i * 4);
                // Written at the precomputed slot, not at i, to turn server order into array
                // order.
                chunkContent.Blocks[_preCalcValues[i].BlockIndex] = _blockDataFactory.CreateBlockData(TDLBlockParser.ExtractType(tdl), TDLBlockParser.ExtractData(tdl), TDLBlockParser.ExtractLight(tdl));
            }
            chunkContent.TTL = protoEvent.changes_ttl;
            chunkContent.IsRentable = protoEvent.is_rentable;
            chunkContent.RenterId = protoEvent.renter_id;
            chunkContent.RentTimeLeft = protoEvent.rent_time_left;
            chunkContent.DailyRentPrice = protoEvent.daily_rent_price;
            chunkContent.OpenBlockEntities = protoEvent.open_block_entities;
            chunkContent.AroundDependDataCalculated = true;
            // Runs before UpdateChunkData, so the chunk is initialized with finished height maps.
            CalculateHeightMaps(chunkContent);

            IChunk chunk = UpdateChunkData(chunkPosition, chunkContent, protoEvent.is_spawn);
            // When no chunk takes the content, neither event is raised.
            if (chunk == null)
                return;
            // Listeners get the metadata before ChunkSet reports the chunk.
            OnChunkMetadataUpdated(chunkPosition, protoEvent);
            OnSetChunk(chunk);
        }

        //====================================================CALCULATION=========================================================
        private void CalculateHeight(int x, int z, IChunkContent chunkContent)
        {
            // Scans a column from the top down and stops once both heights are found. For example,
            // if the highest opaque block stands at y = 64, HeightMap gets 65. The loop ends
            // before y = 0, and an entry whose test never matches is not written.
            bool isHeightCalculated = false,
                isPrecipitationHeightCalculated = false;

            for (var y = Chunk.SIZE_Y - 1; y != 0; y--)
            {
                // Same z, y, x layout as BlockIndex in PreCalculate.
                var index = z + (y << 4) + (x << Chunk.SIZE_YZ_BITS);
                BlockData blockData = chunkContent.Blocks[index];
                Block block = _blockSet[(int) blockData.Id];

                // Ids with no block in the set are passed over like empty space.
                if (block == null)
                    continue;

                // The opacity and fluid tests are grouped, so once a value was found a lower fluid
                // block does not rewrite the height.
                if (!isHeightCalculated && (block.LightOpacity != 0 || blockData.IsFluid))
                {
                    chunkContent.HeightMap[x][z] = (short) (y + 1);
                    isHeightCalculated = true;
                }

                BlockMaterial material = block.Material;
                // The same grouping applies here: a liquid does not override a height that was
                // already found.
                if (!isPrecipitationHeightCalculated && (material.BlocksMovement || material.IsLiquid))
                {
                    chunkContent.PrecipitationHeightMap[x][z] = (byte) (y + 1);
                    isPrecipitationHeightCalculated = true;
                }

                if (isHeightCalculated && isPrecipitationHeightCalculated)
                    break;
            }
        }

        /// <summary>
        /// A chunk is ready only when none of its neighbours, at the same offsets, is a stub.
        /// </summary>
        private bool IsReadyForAroundDependDataCalculation(IChunk chunk)
        {
            var directions = Vector2i.AllDirections;
            for (var i = 0; i < directions.Length; i++)
            {
                Vector2i neighbourChunkPos = chunk.Position + directions[i];
                var neighbourChunk = Map.GetChunk(neighbourChunkPos);

                if (neighbourChunk.IsStub)
                    return false;
            }

            return true;
        }
    }
}
