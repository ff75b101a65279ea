/*
 * Runs a single-player game as a local server: protocol actions sent by the client are handled
 * here instead of going over a network, and the answers go back as events through the event
 * service. The constructor wires many game services together and subscribes to their change
 * events. Those handlers all add chunk positions to one locked dirty set, and that set is drained
 * either by a full save (autosave or leaving the map) or by a partial save when chunks are
 * unsubscribed. Join-map loads the save and reports the player. Activate-player then picks a spawn
 * point if needed and starts the background services. Release unhooks the handlers and returns the
 * owned services so the caller can release them in turn.
 */
using System.Collections.Generic;
using System.Linq;
using LibNbt.Tags;
using Planet.Controller;
using Planet.Controller.Environment;
using Planet.Controller.Map;
using Planet.Enums;
using Planet.Enums.Thread;
using Planet.Model.Entity;
using Planet.Model.Map;
using Planet.Model.Map.Block;
using Planet.Model.Map.Item;
using Planet.Model.Options;
using Planet.Model.Singleplayer.Entity;
using Planet.Model.Singleplayer.Entity.Mobs;
using Planet.Model.Singleplayer.Entity.Player;
using Planet.Model.Singleplayer.Food;
using Planet.Model.Singleplayer.Map;
using Planet.Model.Singleplayer.StatusEffects;
using Planet.Model.Singleplayer.TileEntity;
using Planet.Scripts.Enums;
using Planet.Service.Collision;
using Planet.Service.Network;
using Planet.Service.Options;
using Planet.Service.SinglePlayer;
using Planet.Service.Singleplayer.ActionProcessor;
using Planet.Service.Singleplayer.ChunkContent.Generator;
using Planet.Service.Singleplayer.MobGenerator;
using Planet.Service.Singleplayer.Physics;
using Planet.Service.Singleplayer.TickBlocksService;
using Planet.Service.Singleplayer.UpdateBlockService;
using Planet.Service.Singleplayer.Weather;
using Planet.Service.Tools;
using Planet.Service.Tutorial;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using UnityEngine;
using Zenjector.Interface;
using protocol;

namespace Planet.Service.Singleplayer
{
    /// <summary>
    /// Base for the concrete single-player modes. Subclasses supply IsSurvival and Type, and can
    /// override player info, chat, movement and entity-death handling. The instance owns the
    /// services listed in Release and hands them back from there.
    /// </summary>
    public abstract class SingleplayerServer : ISingleplayerServer, IReleasable
    {
        protected readonly IItemStackFactory ItemStackFactory;
        protected readonly IMap Map;
        protected readonly IMapController MapController;
        protected readonly IProcessEventService ProcessEventService;
        protected readonly IThreadController ThreadController;
        private readonly IAccount _account;
        /// <summary>
        /// Positions of chunks modified since their last save. Event handlers, tasks queued on the
        /// thread controller and the save methods all touch it, and every access in this class
        /// locks the set itself.
        /// </summary>
        private readonly HashSet<Vector2i> _changedChunks = new HashSet<Vector2i>();
        private readonly IEnvironmentController _environmentController;
        private readonly IMapGenerator _mapGenerator;
        private readonly IProcessFactory<IMobGenerator> _mobGeneratorFactory;
        private readonly IOptionsService _optionsService;
        private readonly ISingleplayerPutBlockService _putBlockService;
        private readonly ISingleplayerChunkEventService _singleplayerChunkEventService;
        private readonly IStatusEffectService _statusEffectService;
        private readonly IToolsService _toolsService;
        private IAutoSaver _autoSaver;
        private IBedService _bedService;
        private IBlockDecoratorSet _blockDecoratorSet;
        private ISingleplayerCollisionBlockService _collisionBlockService;
        private IExplosionService _explosionService;
        private ISingleplayerFoodService _foodService;
        private ILocalProcessActionService _localProcessActionService;
        private IMapSeedHolder _mapSeedHolder;
        private INbtFileService _nbtFileService;
        private IPersistEntityService _persistEntityService;
        /// <summary>
        /// Set by the first activate-player action and cleared by Release. It makes activation run
        /// only once, and it tells leave-map whether there is anything to save before the map-left
        /// event is raised.
        /// </summary>
        private bool _playerActivated;

        private IProcessFactory<IBaseActionProcess> _processFactory;
        protected IEntityPhysicsService EntityPhysicsService;
        private ISingleplayerChunkProvider _singleplayerChunkProvider;
        private ISingleplayerEntityFactory _singleplayerEntityFactory;
        private ISingleplayerPlayerFactory _singleplayerPlayerFactory;
        private ISplashService _splashService;
        private ITickBlocksService _tickBlocksService;
        private ITileEntityService _tileEntityService;
        private IUpdateBlockService _updateBlockService;
        private IWeatherService _weatherService;
        protected IMobGeneratorService MobGeneratorService;
        protected ISingleplayerPlayer SingleplayerPlayer;
        /// <summary>
        /// Passed to the mob, tick-block and explosion services, to entity initialization and to
        /// the action-processor lookup. The same server code therefore serves both modes.
        /// </summary>
        protected abstract bool IsSurvival { get; }
        /// <summary>
        /// Read in the base constructor to create the player. An override must return a constant
        /// and must not depend on fields set in the derived constructor, because that constructor
        /// body has not run yet when this is read.
        /// </summary>
        protected abstract GameType Type { get; }

        protected SingleplayerServer(IProcessActionService processActionService,
            IProcessEventService processEventService, IOptionsService optionsService, IMap map, ISingleplayerChunkEventService singleplayerChunkEventService, IItemStackFactory itemStackFactory, IThreadController threadController, IMapController mapController, IMobGeneratorService mobGeneratorService, INbtFileService nbtFileService, ISingleplayerChunkProvider singleplayerChunkProvider, ISingleplayerPlayerFactory singleplayerPlayerFactory, ITileEntityService tileEntityService, IEntityPhysicsService entityPhysicsService, ITickBlocksService tickBlocksService, IAccount account, ISingleplayerEntityFactory singleplayerEntityFactory, IMapSeedHolder mapSeedHolder, IProcessFactory<IBaseActionProcess> processFactory, IEnvironmentController environmentController, IMapGenerator mapGenerator, IPersistEntityService persistEntityService, IAutoSaver autoSaver, IProcessFactory<IMobGenerator> mobGeneratorFactory, IBedService bedService, IBlockDecoratorSet blockDecoratorSet, ISingleplayerFoodService foodService, IStatusEffectService statusEffectService, IExplosionService explosionService, ISplashService splashService, IWeatherService weatherService, IUpdateBlockService updateBlockService, IToolsService toolsService, ISingleplayerCollisionBlockService collisionBlockService, ISingleplayerPutBlockService putBlockService)
        {
            // The cast requires the injected action service to be the local implementation; any
            // other type throws InvalidCastException here. Its Sent event is how every client
            // action reaches LocalProcessActionServiceOnSent.
            _localProcessActionService = (ILocalProcessActionService) processActionService;
            _localProcessActionService.Sent += LocalProcessActionServiceOnSent;

            _toolsService = toolsService;
            // The application state is switched to single-player as soon as the server is built,
            // before any other service is touched.
            _toolsService.ApplicationStateManager.SetState(ApplicationState.Singleplayer);
            
            ProcessEventService = processEventService;
            _singleplayerChunkEventService = singleplayerChunkEventService;
            _optionsService = optionsService;
            _autoSaver = autoSaver;

            _mobGeneratorFactory = mobGeneratorFactory;
            _explosionService = explosionService;
            _splashService = splashService;
            _weatherService = weatherService;
            _updateBlockService = updateBlockService;
            // Each ChunkChanged, ChunkUpdated, ChunksGenerate and ModifiedBlock subscription in
            // this constructor feeds _changedChunks. Any change a service reports this way is
            // picked up by the next save.
            _updateBlockService.ChunkUpdated += UpdateBlockServiceOnChunkUpdated;

            _collisionBlockService = collisionBlockService;
            _putBlockService = putBlockService;

            _bedService = bedService;

            _singleplayerEntityFactory = singleplayerEntityFactory;
            _blockDecoratorSet = blockDecoratorSet;
            _foodService = foodService;
            _statusEffectService = statusEffectService;

            Map = map;
            ItemStackFactory = itemStackFactory;
            ThreadController = threadController;
            MapController = mapController;
            MobGeneratorService = mobGeneratorService;

            _nbtFileService = nbtFileService;

            _singleplayerChunkProvider = singleplayerChunkProvider;
            _persistEntityService = persistEntityService;
            _singleplayerChunkProvider.ChunksGenerate += SingleplayerChunksProviderOnChunksGenerate;

            _singleplayerPlayerFactory = singleplayerPlayerFactory;

            // The player is created from the abstract Type before the services that use it are
            // assigned. _collisionBlockService.Initialize at the end of the constructor depends on
            // it being non-null.
            SingleplayerPlayer = _singleplayerPlayerFactory.CreatePlayer(Type);

            _tileEntityService = tileEntityService;

            EntityPhysicsService = entityPhysicsService;

            _tickBlocksService = tickBlocksService;
            _tickBlocksService.ChangeBlockChunks += TickBlocksServiceOnChangeBlockChunks;

            _mapSeedHolder = mapSeedHolder;

            _processFactory = processFactory;

            _environmentController = environmentController;

            _mapGenerator = mapGenerator;

            _account = account;

            EntityPhysicsService.ChunkChanged += EntityPhysicsServiceOnChunkChanged;
            _putBlockService.ChunkChanged += PutBlockServiceOnChunkChanged;

            _tileEntityService.NotifyChangeStateTileEntity += TileEntityServiceOnNotifyChangeStateTileEntity;

            // The file service raises these events while it writes or reads chunk entities, and
            // the handlers pass the work to the persist service along with the current mode.
            _nbtFileService.EntitySaving += NbtFileServiceOnEntitySaving;
            _nbtFileService.EntityLoading += NbtFileServiceOnEntityLoading;
            _autoSaver.AutoSaveChunks += AutoSaverOnAutoSaveChunks;

            processEventService.ModifiedBlock += ProcessEventServiceOnModifiedBlock;

            EntityPhysicsService.EntityDestroy += EntityPhysicsServiceOnEntityDestroy;
            EntityPhysicsService.PigKilledByLightning += EntityPhysicsServiceOnPigKilledByLightning;

            // The mob generator is sized from the current look radius in options. Refresh repeats
            // this call so a changed option takes effect.
            MobGeneratorService.Initialize(_optionsService.Options.ChunkletLookRadius);
            _collisionBlockService.Initialize(SingleplayerPlayer);
        }

        /// <summary>
        /// Unsubscribes the handlers attached in the constructor and clears _playerActivated so a
        /// pending leave-map task will not raise the map-left event. It then returns the owned
        /// services for the caller to release, and nulls the fields. After this the server must not
        /// receive more actions: most handlers dereference the nulled fields.
        /// </summary>
        public virtual IList<IReleasable> Release()
        {
            _playerActivated = false;

            _nbtFileService.EntitySaving -= NbtFileServiceOnEntitySaving;
            _nbtFileService.EntityLoading -= NbtFileServiceOnEntityLoading;
            _tickBlocksService.ChangeBlockChunks -= TickBlocksServiceOnChangeBlockChunks;
            _localProcessActionService.Sent -= LocalProcessActionServiceOnSent;
            _singleplayerChunkProvider.ChunksGenerate -= SingleplayerChunksProviderOnChunksGenerate;
            EntityPhysicsService.ChunkChanged -= EntityPhysicsServiceOnChunkChanged;
            EntityPhysicsService.PigKilledByLightning -= EntityPhysicsServiceOnPigKilledByLightning;
            _tileEntityService.NotifyChangeStateTileEntity -= TileEntityServiceOnNotifyChangeStateTileEntity;
            _updateBlockService.ChunkUpdated -= UpdateBlockServiceOnChunkUpdated;
            _autoSaver.AutoSaveChunks -= AutoSaverOnAutoSaveChunks;
            ProcessEventService.ModifiedBlock -= ProcessEventServiceOnModifiedBlock;
            _putBlockService.ChunkChanged -= PutBlockServiceOnChunkChanged;

            // The list is built before the fields are nulled, so it still holds the live service
            // references.
            var releasables = new List<IReleasable>
            {
                EntityPhysicsService,
                _tileEntityService,
                _localProcessActionService,
                _tickBlocksService,
                MobGeneratorService,
                _nbtFileService,
                _singleplayerChunkProvider,
                _processFactory,
                _persistEntityService,
                _autoSaver,
                _bedService,
                _singleplayerEntityFactory,
                _blockDecoratorSet,
                _foodService,
                _statusEffectService,
                _explosionService,
                _splashService,
                _mapSeedHolder,
                _updateBlockService,
                _weatherService,
                _singleplayerPlayerFactory,
                _collisionBlockService,
            };

            _mapSeedHolder = null;
            _splashService = null;
            _foodService = null;
            _blockDecoratorSet = null;
            _singleplayerEntityFactory = null;
            _bedService = null;
            _persistEntityService = null;
            EntityPhysicsService = null;
            _tileEntityService = null;
            SingleplayerPlayer = null;
            _localProcessActionService = null;
            _tickBlocksService = null;
            MobGeneratorService = null;
            _nbtFileService = null;
            _singleplayerChunkProvider = null;
            _processFactory = null;
            _autoSaver = null;
            _explosionService = null;
            _updateBlockService = null;
            _weatherService = null;
            _singleplayerPlayerFactory = null;
            _collisionBlockService = null;

            return releasables;
        }

        /// <summary>
        /// Thread-safe single-position entry point into the dirty set. A position already present
        /// is ignored because the set is a HashSet.
        /// </summary>
        public void AddChangedChunk(Vector2i position)
        {
            lock (_changedChunks)
            {
                _changedChunks.Add(position);
            }
        }

        /// <summary>
        /// Adds a batch under a single lock, so a concurrent save sees either none or all of the
        /// batch.
        /// </summary>
        public void AddChangedChunks(List<Vector2i> positions)
        {
            lock (_changedChunks)
            {
                foreach (Vector2i position in positions)
                {
                    _changedChunks.Add(position);
                }
            }
        }

        /// <summary>
        /// Re-reads ChunkletLookRadius from options and reinitializes the mob generator with it.
        /// </summary>
        public void Refresh()
        {
            MobGeneratorService.Initialize(_optionsService.Options.ChunkletLookRadius);
        }

        /// <summary>
        /// Full save. Under the lock, each dirty chunk that is still live is snapshotted, and then
        /// the whole set is cleared. The file write happens after the lock is released so producers
        /// are not blocked during disk I/O. Disposed and stub chunks are dropped from the set
        /// without being saved.
        /// </summary>
        public void SaveChangedChunks()
        {
            List<SavedChunkData> chunkList = new List<SavedChunkData>();

            lock (_changedChunks)
            {
                foreach (var changedChunk in _changedChunks)
                {
                    IChunk chunk = Map.GetChunk(changedChunk);
                    // A disposed chunk has nothing valid to copy, and a stub is not treated as
                    // real content, so neither is written.
                    if (chunk.IsDisposed || chunk.IsStub)
                    {
                        continue;
                    }

                    SavedChunkData chunkData = CreateChunkData(chunk);
                    chunkList.Add(chunkData);
                }
                _changedChunks.Clear();
            }

            // The file service is null after Release. A save queued before release that runs
            // afterwards then skips writing instead of throwing.
            if (_nbtFileService != null)
                _nbtFileService.Save(chunkList, SingleplayerPlayer, _mapSeedHolder, _weatherService);
        }

        /// <summary>
        /// Partial save for chunks leaving view. The entities in those chunks are marked for
        /// disposal, then a main-thread task snapshots only the listed chunks that are dirty. A
        /// critical background task then writes them and tears down entities, ticking blocks and
        /// tile entities in those chunks.
        /// </summary>
        public void SaveChangedChunks(List<Vector2i> oldChunks)
        {
            MarkEntitiesToDisposeInChunks(oldChunks);

            ThreadController.AddTaskToMainThread(() =>
            {
                List<SavedChunkData> unsavedChunks = new List<SavedChunkData>();
                for (int i = 0; i < oldChunks.Count; i++)
                {
                    lock (_changedChunks)
                    {
                        // Only listed chunks present in the dirty set are saved. For example, if
                        // the list holds A, B and C but only B is dirty, one chunk is written, and
                        // B alone is removed from the set.
                        if (_changedChunks.Contains(oldChunks[i]))
                        {
                            IChunk chunk = Map.GetChunk(oldChunks[i]);
                            if (chunk.IsDisposed || chunk.IsStub)
                            {
                                // A disposed or stub chunk is skipped before the Remove below, so
                                // its position stays in the dirty set until a full save clears it.
                                continue;
                            }

                            SavedChunkData chunkData = CreateChunkData(chunk);
                            unsavedChunks.Add(chunkData);

                            _changedChunks.Remove(oldChunks[i]);
                        }
                    }
                }

                // The snapshots were already taken on the main thread, so this task only needs the
                // copied data plus the service fields. It is queued as Critical, which keeps it
                // alive when leave-map clears NotCritical tasks.
                ThreadController.AddTask(() =>
                {
                    try
                    {
                        if (unsavedChunks.Count > 0)
                            _nbtFileService.Save(unsavedChunks, SingleplayerPlayer, _mapSeedHolder, _weatherService);

                        RemoveEntitiesFromChunks(oldChunks);
                    }
                    catch (System.Exception ex)
                    {
                        // If Release nulls the services before this task runs, the resulting
                        // exception is logged as a warning instead of escaping the worker.
                        SLogger.LogWarning(() => "The map has been released: " + ex);
                    }
                }, Priority.Normal, TaskType.Critical);
            }, true, TaskType.Critical);
        }

        /// <summary>
        /// Called on activation. The mob, tick-block and explosion services are started with the
        /// current mode, and periodic autosave begins.
        /// </summary>
        public void StartServices()
        {
            MobGeneratorService.Start(IsSurvival);
            _tickBlocksService.Start(IsSurvival);
            _explosionService.Start(IsSurvival);

            _autoSaver.Start();
        }

        /// <summary>
        /// Called on leave-map so no new mobs, block ticks or autosaves are produced while the
        /// final save runs.
        /// </summary>
        public void StopServices()
        {
            MobGeneratorService.Stop();
            _tickBlocksService.Stop();
            _autoSaver.Stop();
        }

        public void TakeScreenShot()
        {
            _nbtFileService.TakeScreenShot();
        }

        /// <summary>
        /// Each autosave tick performs the same full save as leaving the map.
        /// </summary>
        private void AutoSaverOnAutoSaveChunks()
        {
            SaveChangedChunks();
        }

        private void EntityPhysicsServiceOnChunkChanged(Vector2i chunkPosition)
        {
            lock (_changedChunks)
            {
                _changedChunks.Add(chunkPosition);
            }
        }

        /// <summary>
        /// Handles an entity's death from the physics service. A slime larger than size 1 splits
        /// into 2 to 4 smaller slimes first. A damage event is sent when an attacker is known. The
        /// dead entity is always removed.
        /// </summary>
        protected virtual void EntityPhysicsServiceOnEntityDestroy(ISingleplayerEntity singleplayerEntity, long attackerId)
        {
            var mob = singleplayerEntity as IMob;
            if (mob != null)
            {
                var slime = mob as ISlime;
                if (slime != null && slime.SlimeSize > 1)
                {
                    // The integer overload of Random.Range excludes the upper bound, so this
                    // yields 2, 3 or 4 children.
                    int quantity = UnityEngine.Random.Range(2, 5);
                    for (int i = 0; i < quantity; i++)
                    {
                        var slimen = (ISlime) _singleplayerEntityFactory.CreateEntity(mob.EntityType);
                        // The children are spread on a 2×2 grid around the parent. i%2 gives x
                        // sign −0.5 or +0.5, and i/2 uses integer division, so i 0–1 sit at z −0.5
                        // and i 2–3 at z +0.5. For a size 4 parent, each child sits (4−1)/4 × 0.5
                        // = 0.375 from the parent on both axes, and the children are one size
                        // smaller.
                        float offsetX = (i % 2 - 0.5f) * (slime.SlimeSize - 1) / 4;
                        float offsetZ = (i / 2 - 0.5f) * (slime.SlimeSize - 1) / 4;
                        var position = new Vector3(slime.Position.x + offsetX, slime.Position.y + 0.5f, slime.Position.z + offsetZ);
                        slimen.SlimeSize = slime.SlimeSize - 1;
                        // Each child gets a fresh map entity id and a random integer yaw from −180
                        // to 179. It is lifted by 0.5 above the parent's position.
                        slimen.Initialize(MapEntityIdGenerator.NextId, position, UnityEngine.Random.Range(-180, 180), slime.EntityType.ToPType(), IsSurvival);
                        EntityPhysicsService.AddEntity(slimen);
                    }
                }

                // long.MinValue is used as the "no attacker" value. For any other id the death is
                // reported as a hit from that attacker.
                if (attackerId != long.MinValue)
                {
                    ProcessEventService.ProcessEntityDamagedEvent(mob.Id, attackerId, true, pDamageType.HIT);
                }
            }

            EntityPhysicsService.RemoveEntity(singleplayerEntity.Id, true);
        }

        /// <summary>
        /// A pig struck by lightning is removed and replaced, at the same position and rotation, by
        /// a newly created zombie pigman with a fresh id.
        /// </summary>
        private void EntityPhysicsServiceOnPigKilledByLightning(long id, Vector3 position, float rotation)
        {
            EntityPhysicsService.RemoveEntity(id, true);
            var mob = (IMob)_singleplayerEntityFactory.CreateEntity(EntityType.ZombiePigman);
            mob.Initialize(MapEntityIdGenerator.NextId, position, rotation, EntityType.ZombiePigman.ToPType(), IsSurvival);
            EntityPhysicsService.AddEntity(mob);
        }

        /// <summary>
        /// Dispatcher for every action the local client sends. The actions with fixed behavior are
        /// handled inline or by the private methods below. Any other type is looked up by name in
        /// the action-process factory.
        /// </summary>
        private void LocalProcessActionServiceOnSent(ProtoAction protoAction)
        {
            switch (protoAction.ProtoActionType)
            {
                case pMessage.Type.PLAYER_MOVE_ACTION:
                    ProcessPlayerMoveAction(protoAction);
                    break;
                case pMessage.Type.SUBSCRIBE_CHUNKS_ACTION:
                    ProcessSubscribeChunksAction(protoAction);
                    break;
                case pMessage.Type.JOIN_MAP_ACTION:
                {
                    // Order matters: the player is initialized, then the file service loads the
                    // player, seed and weather into the given objects. Only after that is the
                    // chunk provider told whether the map was loaded or newly created.
                    SingleplayerPlayer.Initialize();

                    _nbtFileService.Initialize(SingleplayerPlayer, _mapSeedHolder, _weatherService);
                    _singleplayerChunkProvider.Initialize(_nbtFileService.LastMapType);

                    // A zero spawn position is read as "no saved spawn", so a fresh one is
                    // generated and the player is placed there.
                    if (SingleplayerPlayer.DefaultSpawnPosition == Vector3.zero)
                    {
                        SingleplayerPlayer.DefaultSpawnPosition = _mapGenerator.CreateSpawnPosition();
                        SingleplayerPlayer.SetPositionAndBounds(SingleplayerPlayer.DefaultSpawnPosition);
                    }

                    // The world position is split into a chunk coordinate and a position local to
                    // that chunk, which is the form pMapPosition carries.
                    Vector2i chunkPos = Chunk.ToChunkPosition(Vector3i.Unity2MapPosition(SingleplayerPlayer.Position));
                    Vector3 localPos = Chunk.ToLocalPosition(SingleplayerPlayer.Position);
                    var mapPosition = new pMapPosition
                    {
                        chunk_position = new pChunkPosition
                        {
                            x = chunkPos.X,
                            z = chunkPos.Z
                        },
                        x = localPos.x,
                        y = localPos.y,
                        z = localPos.z,
                        pitch = (int) (SingleplayerPlayer.Rotation.x * 0.71147174f),
                        yaw = (int) (SingleplayerPlayer.Rotation.y * 0.71147174f)
                    };

                    // The player's id comes from the account and is set before the player info and
                    // events below are built from it.
                    SingleplayerPlayer.Id = _account.PlayerId;

                    pPlayer player = CreatePlayerInfo(mapPosition);
                    player.hotbar.AddRange(SingleplayerPlayer.HotBar);

                    // The room event is sent before join-succeeded. It carries the world height
                    // read from the loaded level.
                    ProcessEventService.ProcessRoomUpdatedEvent(new pRoom {chunk_height = _nbtFileService.Level.WorldHeight, is_rentable = false}, player);

                    ProcessEventService.ProcessJoinMapSucceeded(player);

                    _weatherService.Start(EntityPhysicsService);

                    // The player joins the physics list only after the join events have been
                    // raised and weather has started.
                    EntityPhysicsService.AddEntityToList(SingleplayerPlayer);
                }

                    break;
                case pMessage.Type.UNSUBSCRIBE_CHUNKS_ACTION:
                {
                    // The client's list of chunk positions is passed on unchanged. The conversion
                    // to Vector2i happens in ProcessUnsubscribeChunksAction.
                    List<pChunkPosition> positions = protoAction.Msg.unsubscribe_chunks_action.chunk_positions;
                    ProcessUnsubscribeChunksAction(positions);
                }

                    break;
                case pMessage.Type.LEAVE_MAP_ACTION:
                    ProcessLeaveMapAction();
                    break;
                case pMessage.Type.CHAT_ACTION:
                    ProcessChatAction(protoAction.Msg.chat_action.message);
                    break;
                case pMessage.Type.ACTIVATE_PLAYER_ACTION:
                {
                    // Activation is idempotent. Repeated activate actions are ignored until
                    // Release resets the flag.
                    if (_playerActivated)
                        break;

                    _playerActivated = true;

                    // A loaded map keeps its saved position, so services start right away. A new
                    // map first searches for a spawn column below.
                    if (_nbtFileService.LastMapType == SingleplayerMapType.Loaded)
                    {
                        StartServices();

                        SingleplayerPlayer.SetActive(true);
                    }
                    else
                    {
                        // The spawn search starts from the default spawn column. The heightmap
                        // value there is the fallback height if no suitable column is found.
                        int attempt = 0;
                        float x = SingleplayerPlayer.DefaultSpawnPosition.x;
                        float z = SingleplayerPlayer.DefaultSpawnPosition.z;
                        Vector2i chunkPosition = Chunk.ToChunkPosition((int) x, (int) z);
                        Vector3 localPosition = Chunk.ToLocalPosition(chunkPosition, SingleplayerPlayer.DefaultSpawnPosition);
                        int spawnHeight = Map.GetChunk(chunkPosition).HeightMap[(int) localPosition.x][(int) localPosition.z];

                        // The search radius in blocks is the look radius times 16. For example, a
                        // radius of 4 lets the spawn drift at most 64 blocks from the default in x
                        // and in z.
                        int chunkHalfSize = _optionsService.Options.ChunkletLookRadius * 16;

                        // The generator is seeded with the map seed, so the same map and the same
                        // default spawn always produce the same search path.
                        System.Random rnd = new System.Random(_mapSeedHolder.Seed);

                        while (true)
                        {
                            // The map generator decides whether this column is a valid spawn. A
                            // non-null result is the height to stand on and ends the search.
                            int? height = _mapGenerator.GetSpawnHeight(Map.GetChunk(chunkPosition), rnd, (int)localPosition.x, (int)localPosition.z, true, 2);
                            if (height != null)
                            {
                                spawnHeight = (int) height;
                                break;
                            }

                            // Random walk: each failed attempt moves x and z by rnd.Next(−half,
                            // half), which is exclusive of +half, and clamps them to ±half around
                            // the default spawn. With half = 64 and a default x of 100, x always
                            // stays in [36, 164].
                            x = MathU.Clamp(x + rnd.Next(-chunkHalfSize, chunkHalfSize), SingleplayerPlayer.DefaultSpawnPosition.x - chunkHalfSize, SingleplayerPlayer.DefaultSpawnPosition.x + chunkHalfSize);
                            z = MathU.Clamp(z + rnd.Next(-chunkHalfSize, chunkHalfSize), SingleplayerPlayer.DefaultSpawnPosition.z - chunkHalfSize, SingleplayerPlayer.DefaultSpawnPosition.z + chunkHalfSize);
                            chunkPosition = Chunk.ToChunkPosition((int) x, (int) z);
                            localPosition = Chunk.ToLocalPosition(chunkPosition, new Vector3(x, spawnHeight, z));
                            attempt++;

                            // After 1000 failed attempts the search returns to the default column.
                            // It keeps the heightmap height read at the start, because spawnHeight
                            // is only replaced on success.
                            if (attempt == 1000)
                            {
                                x = SingleplayerPlayer.DefaultSpawnPosition.x;
                                z = SingleplayerPlayer.DefaultSpawnPosition.z;
                                break;
                            }
                        }

                        // The player is placed one block above the chosen surface height.
                        SingleplayerPlayer.DefaultSpawnPosition = new Vector3(x, spawnHeight + 1, z);
                        SingleplayerPlayer.SetPositionAndBounds(SingleplayerPlayer.DefaultSpawnPosition);
                        localPosition = Chunk.ToLocalPosition(SingleplayerPlayer.ChunkPosition, SingleplayerPlayer.DefaultSpawnPosition);

                        SLogger.LogWarning(SLogger.LogComponents.Map, () => $"SingleplayerPlayer.DefaultSpawnPosition: {SingleplayerPlayer.DefaultSpawnPosition} heightmap: {Map.GetChunk(SingleplayerPlayer.ChunkPosition).HeightMap[(int)localPosition.x][(int)localPosition.z]}");

                        // The new position is reported to the client before services start, using
                        // the same angle scaling as join-map.
                        ProcessEventService.ProcessPositionChangedEvent(new pMapPosition
                        {
                            chunk_position = new pChunkPosition
                            {
                                x = SingleplayerPlayer.ChunkPosition.X,
                                z = SingleplayerPlayer.ChunkPosition.Z
                            },
                            pitch = (int) (SingleplayerPlayer.Rotation.x * 0.71147174f),
                            yaw = (int) (SingleplayerPlayer.Rotation.y * 0.71147174f),
                            x = localPosition.x,
                            y = localPosition.y,
                            z = localPosition.z
                        });

                        StartServices();

                        SingleplayerPlayer.SetActive(true);
                    }
                }

                    break;
                case pMessage.Type.HEALTH_KEY_DOWN_ACTION:
                    // Reports damage to the player with attacker id 0 and the CUSTOM damage type.
                    // No amount is set here.
                    ProcessEventService.ProcessEntityDamagedEvent(SingleplayerPlayer.Id, 0, true, pDamageType.CUSTOM);
                    break;
                case pMessage.Type.PING_ACTION:
                    break;
                default:
                    // The processor is chosen by the action type's name and the current mode.
                    // Types with no processor are ignored. Any chunk positions a processor reports
                    // as changed are added to the dirty set.
                    IBaseActionProcess process = _processFactory.GetProcessorByType(protoAction.ProtoActionType.FastToString(), IsSurvival);
                    if (process != null)
                    {
                        List<Vector2i> changedChunks = process.Process(protoAction);
                        if (changedChunks != null)
                        {
                            AddChangedChunks(changedChunks);
                        }
                    }

                    break;
            }
        }

        private void NbtFileServiceOnEntityLoading(ISingleplayerEntity singleplayerEntity, NbtCompound nbtCompound)
        {
            // Loading needs the mode, so the persist service can set mode-dependent entity state.
            _persistEntityService.LoadEntity(singleplayerEntity, nbtCompound, IsSurvival);
        }

        private void NbtFileServiceOnEntitySaving(Vector2i position, List<NbtTag> entitiesList)
        {
            _persistEntityService.SaveEntities(position, entitiesList);
        }

        private void ProcessEventServiceOnModifiedBlock(BlockInfo blockInfo, long playerId)
        {
            // Any block change reported through the event service marks the chunk holding the
            // block as dirty.
            AddChangedChunk(new Vector2i(blockInfo.chunkX, blockInfo.chunkZ));
        }

        private void PutBlockServiceOnChunkChanged(Vector2i chunkPosition)
        {
            AddChangedChunk(chunkPosition);
        }

        /// <summary>
        /// Newly generated chunks count as changed, so they are written by the next save even if
        /// nothing edits them.
        /// </summary>
        private void SingleplayerChunksProviderOnChunksGenerate(List<Vector2i> chunksList)
        {
            lock (_changedChunks)
            {
                for (int i = 0; i < chunksList.Count; i++)
                {
                    _changedChunks.Add(chunksList[i]);
                }
            }
        }

        /// <summary>
        /// Tick changes arrive as block positions. Each is reduced to its chunk, and several
        /// positions in one chunk add that chunk only once.
        /// </summary>
        private void TickBlocksServiceOnChangeBlockChunks(IEnumerable<Vector3i> changedPositions)
        {
            foreach (Vector3i position in changedPositions)
            {
                AddChangedChunk(Chunk.ToChunkPosition(position));
            }
        }

        /// <summary>
        /// When a furnace's burn state changes, the block at its position is re-sent as a put-block
        /// event with the existing metadata. The type is WorkingFurnace while FurnaceBurnTime is
        /// above zero, otherwise Furnace.
        /// </summary>
        private void TileEntityServiceOnNotifyChangeStateTileEntity(ISingleplayerFurnaceTileEntity tileEntity)
        {
            BlockData blockData = Map.GetBlockData(Chunk.ToWorldPosition(tileEntity.ChunkPosition, tileEntity.BlockPosition));

            ProcessEventService.ProcessPutBlockEvent(new BlockInfo
            {
                BlockData = blockData.Metadata,
                blockType = tileEntity.FurnaceBurnTime > 0 ? (byte) BlockType.WorkingFurnace : (byte) BlockType.Furnace,
                chunkX = (short) tileEntity.ChunkPosition.X,
                chunkZ = (short) tileEntity.ChunkPosition.Z,
                x = (short) tileEntity.BlockPosition.X,
                y = (short) tileEntity.BlockPosition.Y,
                z = (short) tileEntity.BlockPosition.Z
            }, SingleplayerPlayer.Id);
        }

        private void UpdateBlockServiceOnChunkUpdated(Vector2i chunkPosition)
        {
            AddChangedChunk(chunkPosition);
        }

        /// <summary>
        /// Builds the pPlayer sent on join from the player's current hand slot, health, inventory
        /// and speed. Jump height and dig speed are fixed values here, and in_battle_till_tick is
        /// always zero. Subclasses can override it to add mode-specific fields.
        /// </summary>
        protected virtual pPlayer CreatePlayerInfo(pMapPosition mapPosition)
        {
            var player = new pPlayer
            {
                hand_slot = SingleplayerPlayer.SingleplayerInventory.CurrentInventorySlot,
                health = (int)SingleplayerPlayer.Health,
                in_battle_till_tick = 0,
                position = mapPosition,
                inventory = SingleplayerPlayer.Inventory,
                movement_speed = SingleplayerPlayer.Speed,
                max_jump_height = 1.0f,
                dig_speed = 2.2000000476837158f,
                user = new pUser()
            };

            return player;
        }

        /// <summary>
        /// Treats a chat message as a command. The first 9 characters are skipped, and the rest is
        /// matched by substring. Messages shorter than 9 characters are ignored. electric, god and
        /// giveme return once handled. The remaining branches do not return, so one message
        /// containing several of those words runs each matching branch in order.
        /// </summary>
        protected virtual void ProcessChatAction(string message)
        {
            if (message.Length < 9)
            {
                return;
            }

            string command = message.Substring(9);
            if (command.Contains("electric"))
            {
                // Each tuple is passed to CreateItemStack as its first, second and third
                // arguments, in the same order giveme uses.
                foreach (var item in new List<(int, byte, int)>
                {
                    (331, 64, 0),
                    (143, 64, 0),
                    (77, 64, 0),
                    (72, 64, 0),
                    (70, 64, 0),
                    (69, 64, 0),
                    (324, 64, 0),
                    (96, 64, 0),
                    (167, 64, 0),
                    (46, 64, 0),
                    (330, 64, 0),
                    (76, 64, 0),
                    (107, 64, 0),
                    (23, 64, 0),
                    (131, 64, 0),
                    (287, 64, 0),
                })
                {
                    ItemStack toAdd = ItemStackFactory.CreateItemStack(item.Item1, item.Item2, item.Item3);
                    // An unstackable item created with a size above 1 is cut down to a single item
                    // before it is added.
                    if (!toAdd.IsStackable && toAdd.StackSize > 1)
                        toAdd.SetStackSize(1);
                    List<int> affectedItems = SingleplayerPlayer.SingleplayerInventory.AddItemStackToInventory(toAdd);

                    // If the inventory accepts nothing, the whole command stops, including the
                    // items still left in the list.
                    if (affectedItems == null || affectedItems.Count == 0)
                        return;

                    for (int i = 0; i < affectedItems.Count; i++)
                    {
                        // For every slot the add touched, the slot's resulting size is read back
                        // and sent as an inventory update. An empty slot is reported with size 0.
                        byte size = SingleplayerPlayer.SingleplayerInventory[affectedItems[i]] != null ? SingleplayerPlayer.SingleplayerInventory[affectedItems[i]].StackSize : (byte) 0;

                        ProcessEventService.ProcessInventoryUpdatedEvent(new List<int> {affectedItems[i]}, new List<pItemStack> {EventServiceFactory.CreatePItemStack((int)toAdd.Item.Id, toAdd.ItemDamage, size)}, false);
                    }
                }

                return;
            }

            if (command.Contains("god"))
            {
                SingleplayerPlayer.IsGodMode = !SingleplayerPlayer.IsGodMode;
                return;
            }

            if (command.Contains("giveme"))
            {
                // Text after the 7-character "giveme " prefix is split on spaces into three
                // numbers, parsed as int, byte and int. For example, "giveme 1 64 0" gives the
                // arguments 1, 64 and 0 for CreateItemStack.
                string[] itemInfo = command.Substring(7).Split(' ');
                ItemStack toAdd = ItemStackFactory.CreateItemStack(int.Parse(itemInfo[0]), byte.Parse(itemInfo[1]), int.Parse(itemInfo[2]));
                if (!toAdd.IsStackable && toAdd.StackSize > 1)
                    toAdd.SetStackSize(1);
                List<int> affectedItems = SingleplayerPlayer.SingleplayerInventory.AddItemStackToInventory(toAdd);

                if (affectedItems == null || affectedItems.Count == 0)
                    return;

                for (int i = 0; i < affectedItems.Count; i++)
                {
                    byte size = SingleplayerPlayer.SingleplayerInventory[affectedItems[i]] != null ? SingleplayerPlayer.SingleplayerInventory[affectedItems[i]].StackSize : (byte) 0;

                    ProcessEventService.ProcessInventoryUpdatedEvent(new List<int> {affectedItems[i]}, new List<pItemStack> {EventServiceFactory.CreatePItemStack((int)toAdd.Item.Id, toAdd.ItemDamage, size)}, false);
                }

                return;
            }

            if (command.Contains("spawn"))
            {
                // The entity name is matched case-insensitively against every EntityType name. If
                // nothing matches, result stays empty.
                string[] entityInfo = command.Substring(6).Split(' ');
                string result = string.Empty;
                foreach (var item in System.Enum.GetValues(typeof(EntityType)))
                {
                    if (string.Equals(item.ToString(), entityInfo[0], System.StringComparison.OrdinalIgnoreCase))
                    {
                        result = item.ToString();
                    }
                }

                // The name Lightning is special-cased to a strike in the player's chunk. Any other
                // name goes to the mob generator registered under that name.
                if (result == EntityType.Lightning.FastToString())
                {
                    _weatherService.CreateLightningStrike(SingleplayerPlayer.ChunkPosition.X, SingleplayerPlayer.ChunkPosition.Z);
                }
                else
                {
                    IMobGenerator mob = _mobGeneratorFactory.GetProcessor(result);
                    mob.SetEnvironmentController(_environmentController);
                    mob.CreateMobPack(1);
                    // The single spawned mob is placed at the player's position, with up to 0.05
                    // of random offset in x and z, before it is initialized.
                    mob.GetMob().SetPositionAndBounds(SingleplayerPlayer.Position + new Vector3(Random.Range(-0.05f, 0.05f), 0, Random.Range(-0.05f, 0.05f)));
                    mob.InitMob(IsSurvival);
                }
            }

            if (command.Contains("settime"))
            {
                // The tick count is taken from the second space-separated token of the text after
                // the first 7 characters, and it is added to the time controller.
                string[] timeInfo = command.Substring(7).Split(' ');
                int time = int.Parse(timeInfo[1]);
                ((IChangeTime) _toolsService.TimeController).AddTicks(time);
            }

            if (command.Contains("biome"))
            {
                IChunk chunk = Map.GetChunk(SingleplayerPlayer.ChunkPosition);
                Vector3 local = Chunk.ToLocalPosition(SingleplayerPlayer.Position);
                // The biome byte at the player's column in the current chunk is logged as a
                // BiomeType.
                byte biomeId = chunk.Biomes[(int) local.x][(int) local.z];
                SLogger.LogForcibly($"Current biome: {(BiomeType) biomeId}");
            }

            if (command.Contains("height"))
            {
                IChunk chunk = Map.GetChunk(SingleplayerPlayer.ChunkPosition);
                Vector3 local = Chunk.ToLocalPosition(chunk.Position, SingleplayerPlayer.Position);
                short height = chunk.HeightMap[(int) local.x][(int) local.z];
                SLogger.LogForcibly($"Current height map: {height}");
            }

            if (command.Contains("block"))
            {
                BlockData block = Map.GetBlockData(SingleplayerPlayer.Position3I);
                SLogger.LogForcibly($"Current block: Id: {block.Id} Metadata: {block.Metadata}, BlockLight: {block.BlockLight}, SkyLight: {block.SkyLight}");
            }

            // The second token chooses the weather. "rain" sets precipitation, "clear" sets clear,
            // and any other word changes nothing.
            if (command.Contains("weather"))
            {
                string[] weatherInfo = command.Substring(7).Split(' ');
                if (weatherInfo[1] == "rain")
                {
                    _weatherService.SetWeatherState(pWeatherState.PRECIPITATION);
                }
                else if (weatherInfo[1] == "clear")
                {
                    _weatherService.SetWeatherState(pWeatherState.CLEAR);
                }
            }
        }

        /// <summary>
        /// Applies a client move. Position and rotation are always updated. Fall damage is computed
        /// only when the client sent a fall height and the player is not in god mode.
        /// </summary>
        protected virtual void ProcessPlayerMoveAction(ProtoAction protoAction)
        {
            pPlayerMoveAction action = protoAction.Msg.player_move_action;

            SingleplayerPlayer.SetPositionAndBounds(Chunk.ToWorldPosition(action.player_position));
            // The angles are scaled back by 1.4055399, the reciprocal of the 0.71147174 factor
            // used when positions are sent out.
            SingleplayerPlayer.Rotation = new Vector3(action.player_position.pitch, action.player_position.yaw) * 1.4055399f;

            if (!action.fall_heightSpecified || SingleplayerPlayer.IsGodMode)
                return;

            // Damage is the fall height minus the protocol's safe fall height. For example, a fall
            // of 7 with a safe height of 3 gives 4, and a result of 0 or less causes no damage.
            float damage = action.fall_height - _toolsService.SetupProtocolSettings.SafeHeightToFall;
            if (damage <= 0)
                return;

            Block block = Map.GetBlock(SingleplayerPlayer.Position3I + Vector3i.Down);
            if (block != null)
            {
                // No damage when landing in water or lava, when the player is in either, or when
                // the block below has id 165.
                if (block.IsWater || block.IsLava || SingleplayerPlayer.IsInWater || SingleplayerPlayer.IsInLava || block.Id == 165)
                    return;

                // Landing on block id 170 keeps 20% of the damage, so the 4 from the example above
                // becomes 0.8.
                if (block.Id == 170)
                    damage *= 0.2f;
            }

            SingleplayerPlayer.DamageEntity(damage, pDamageType.FALL, null);
            // Only the new health is sent back, after the damage has been applied to the player.
            ProcessEventService.ProcessMyPlayerUpdatedEvent(new pPlayer {health = (int) SingleplayerPlayer.Health});
        }

        /// <summary>
        /// Snapshots a chunk for saving. The blocks and biomes arrays are copied with Array.Clone,
        /// so later edits to the chunk's top-level arrays do not alter the data being written.
        /// </summary>
        private SavedChunkData CreateChunkData(IChunk chunk)
        {
            return new SavedChunkData(chunk.Position, (BlockData[])chunk.Blocks.Clone(), (byte[][])chunk.Biomes.Clone(), chunk.AroundDependDataCalculated);
        }

        /// <summary>
        /// Chunk data is produced on a high-priority background task. The lock on the file service
        /// object keeps it from running at the same time as other code holding that lock.
        /// </summary>
        private void GetChunks(List<Vector2i> chunkList)
        {
            ThreadController.AddTask(() =>
            {
                lock (_nbtFileService)
                {
                    _singleplayerChunkEventService.ProcessChunkDataEvent(chunkList);
                }
            }, Priority.High);
        }

        /// <summary>
        /// Entities in departing chunks are only marked here. They are disposed later, after the
        /// chunks are saved, by RemoveEntitiesFromChunks.
        /// </summary>
        private void MarkEntitiesToDisposeInChunks(List<Vector2i> chunkPositions)
        {
            EntityPhysicsService.MarkEntityToDispose(chunkPositions);
        }

        private void OnLeaveMap()
        {
            ProcessEventService.ProcessMapLeftEvent(true);
        }

        /// <summary>
        /// Leaving the map stops services, pauses time and drops queued non-critical tasks.
        /// Critical tasks, such as pending partial saves, survive the clear.
        /// </summary>
        private void ProcessLeaveMapAction()
        {
            StopServices();
            _toolsService.TimeController.SetPaused(true);

            ThreadController.Clear(TaskType.NotCritical);

            if (_playerActivated)
            {
                // The final save runs as a critical background task. The map-left event is posted
                // to the main thread only if the player is still active, which is no longer true
                // once Release has run.
                ThreadController.AddTask(() =>
                {
                    SaveChangedChunks();
                    if (_playerActivated)
                        ThreadController.AddTaskToMainThread(OnLeaveMap);
                }, Priority.Normal, TaskType.Critical);
            }
            else
            {
                // Nothing was activated, so there is nothing to save, and the map-left event is
                // queued straight to the main thread.
                ThreadController.AddTask(OnLeaveMap, Priority.MainThread);
            }
        }

        private void ProcessSubscribeChunksAction(ProtoAction protoAction)
        {
            List<pChunkPosition> positions = protoAction.Msg.subscribe_chunks_action.chunk_positions;
            List<Vector2i> chunkList = new List<Vector2i>();

            for (var i = 0; i < positions.Count; i++)
            {
                // Protocol coordinates are narrowed to short before becoming a chunk position.
                chunkList.Add(new Vector2i((short) positions[i].x, (short) positions[i].z));
            }

            GetChunks(chunkList);
        }

        /// <summary>
        /// Entities in each departing chunk are disabled immediately. The dirty chunks among them
        /// are then saved and torn down through the partial save.
        /// </summary>
        private void ProcessUnsubscribeChunksAction(List<pChunkPosition> positions)
        {
            List<Vector2i> list = new List<Vector2i>(positions.Count);
            for (int i = 0; i < positions.Count; i++)
            {
                Vector2i position = new Vector2i(positions[i].x, positions[i].z);
                list.Add(position);
                EntityPhysicsService.DisableEntitiesInChunk(position);
            }

            SaveChangedChunks(list);
        }

        /// <summary>
        /// Runs on the background save task after the write. Tick-block and tile-entity state for
        /// each chunk is cleared there, but entity disposal is posted to the main thread.
        /// </summary>
        private void RemoveEntitiesFromChunks(List<Vector2i> chunkPositions)
        {
            for (int i = 0; i < chunkPositions.Count; i++)
            {
                // Copying to a local gives each queued main-thread lambda its own chunk position
                // rather than sharing the loop variable.
                Vector2i chunkPos = chunkPositions[i];
                _tickBlocksService.ClearBlocksWithTickOnChunk(chunkPos);
                _tileEntityService.RemoveFromChunk(chunkPos);
                ThreadController.AddTaskToMainThread(() => { EntityPhysicsService.DisposeEntityOnChunk(chunkPos); }, true);
            }
        }
    }
}
