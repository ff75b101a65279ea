/*
 * Supplies chunk content in single-player play. When the chunk event service reports positions, it
 * requests those chunks from the chunk provider and handles each one as it arrives. For each chunk
 * it attaches stored cauldron and sign tile entities as block-entity messages and computes height
 * maps. It then stores the chunk through the base class, computes lighting and registers blocks
 * with the tick service. The event subscription made in the constructor stays until Release
 * removes it.
 */
using System.Collections.Generic;
using Planet.Controller;
using Planet.Controller.Map;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Network.Protobuf.Elements;
using Planet.Model.Singleplayer.TileEntity;
using Planet.Service.ChunkContent;
using Planet.Service.Map;
using Planet.Service.Network;
using Planet.Service.Singleplayer.ChunkContent.Layer;
using Planet.Service.Singleplayer.TickBlocksService;
using Planet.Tools.Map;
using protocol;
using Zenjector.Interface;

namespace Planet.Service.Singleplayer.ChunkContent
{
    public class SingleplayerChunkContentProvider : ChunkContentProvider, ISingleplayerChunkContentProvider
    {
        private readonly ILightCalculationService _lightCalculationService;
        private readonly ISingleplayerChunkEventService _singleplayerChunkEventService;
        private readonly ISingleplayerChunkProvider _singleplayerChunkProvider;
        private readonly ITickBlocksService _tickBlocksService;
        private readonly ITileEntityService _tileEntityService;

        public SingleplayerChunkContentProvider(
            ISingleplayerChunkEventService singleplayerChunkEventService,
            ILightCalculationService lightCalculationService,
            IBlockSet blockSet,
            IChunkContentFactory chunkContentFactory,
            IChunkletsController chunkletsController,
            IMap map,
            ISingleplayerChunkProvider singleplayerChunkProvider,
            ITickBlocksService tickBlocksService,
            IThreadController threadController,
            ITileEntityService tileEntityService
            )
            : base(chunkletsController, map, threadController, blockSet, chunkContentFactory)
        {
            _singleplayerChunkEventService = singleplayerChunkEventService;
            _lightCalculationService = lightCalculationService;
            _singleplayerChunkProvider = singleplayerChunkProvider;
            // Subscribed here and removed only in Release, so until then the event service holds
            // this instance and keeps calling it.
            _singleplayerChunkEventService.ChunkDataEvent += ProcessEventServiceOnChunkDataEvent;
            _tickBlocksService = tickBlocksService;
            _tileEntityService = tileEntityService;
        }

        public override IList<IReleasable> Release()
        {
            // Unsubscribes before the base release so that new chunk events no longer reach this
            // instance.
            _singleplayerChunkEventService.ChunkDataEvent -= ProcessEventServiceOnChunkDataEvent;
            return base.Release();
        }

        private void ProcessEventServiceOnChunkDataEvent(List<Vector2i> chunkList)
        {
            // OnChunkDataReady receives a position together with its content.
            _singleplayerChunkProvider.GetChunks(chunkList, OnChunkDataReady);
        }

        private void OnChunkDataReady(Vector2i position, IChunkContent chunkContent)
        {
            chunkContent.AttackMobsAllowed = 3;
            // A null list is treated like an empty one.
            List<ISingleplayerTileEntity> list = _tileEntityService.GetTileEntitiesByChunk(position);
            if (list != null)
            {
                foreach (var tileEntity in list)
                {
                    // block_index packs the entity's position local to its chunk, and
                    // chunk_position repeats the chunk coordinates.
                    var pBlockEntity = new pBlockEntity
                    {
                        type = tileEntity.Type,
                        block_index = TDLBlockParser.PackPos(Chunk.ToLocalPosition(tileEntity.BlockPosition)),
                        chunk_position = new pChunkPosition
                        {
                            z = position.Z,
                            x = position.X,
                        }
                    };

                    // Only cauldron and sign entities are added to OpenBlockEntities. For any
                    // other type, the message built above is dropped.
                    switch (tileEntity.Type)
                    {
                        case pBlockEntityType.CAULDRON:
                            // The cast assumes Type matches the concrete class, and a mismatch
                            // throws InvalidCastException.
                            var cauldronTileEntity = (SingleplayerCauldronTileEntity) tileEntity;
                            pBlockEntity.cauldron = new pCauldron
                            {
                                potion = new pItem
                                {
                                    rgb = cauldronTileEntity.RGB,
                                    metadata = cauldronTileEntity.Metadata,
                                    type = 373
                                }
                            };
                            chunkContent.OpenBlockEntities.Add(pBlockEntity);
                            break;
                        case pBlockEntityType.SIGN:
                            var signTileEntity = (SingleplayerSignTileEntity) tileEntity;
                            pBlockEntity.sign = new pSign
                            {
                                title = signTileEntity.Title
                            };
                            chunkContent.OpenBlockEntities.Add(pBlockEntity);
                            break;
                    }
                }
            }

            // Height maps are computed before the chunk is stored and lit.
            CalculateHeightMaps(chunkContent);

            IChunk chunk = UpdateChunkData(position, chunkContent, false);
            // A null result ends handling here, with no lighting, OnSetChunk or tick registration
            // for this position.
            if (chunk == null)
            {
                return;
            }
            // Raw light is computed only while AroundDependDataCalculated is still false.
            if (!chunk.AroundDependDataCalculated)
            {
                _lightCalculationService.ComputeRawLightForChunk(chunk);
            }
            OnSetChunk(chunk);
            SubscribeDynamicBlocks(chunk);
            // Full lighting runs through CalculateChunkData with LightDirty status and a fresh
            // empty set on each call.
            CalculateChunkData(chunk, (c) => _lightCalculationService.ComputeLightForChunk(c, DirtyStatus.LightDirty, new HashSet<Vector3i>()));
        }

        /// <summary>
        /// Visits every block of the chunk, 16 × 16 × Chunk.SIZE_Y of them. Each block whose ID is
        /// neither 0 nor the stub block's ID goes to the tick service with its world position. The
        /// cost therefore grows with column height, not with the number of ticking blocks.
        /// </summary>
        private void SubscribeDynamicBlocks(IChunk chunk)
        {
            for (int x = 0; x < 16; x++)
            {
                for (int z = 0; z < 16; z++)
                {
                    for (int y = 0; y < Planet.Model.Map.Chunk.SIZE_Y; y++)
                    {
                        int blockId = chunk.GetBlockId(x, y, z);
                        if (blockId != 0)
                        {
                            if (blockId != Planet.Model.Map.Block.BlockDataFactory.StubBlockData.Id)
                            {
                                var blockWorldPosition = Chunk.ToWorldPosition(chunk.Position, x, y, z);
                                _tickBlocksService.AddBlockWithTick(blockWorldPosition, blockId);
                            }
                        }
                    }
                }
            }
        }
    }
}
