/*
 * Keeps a square window of map chunks subscribed from the server around the player, disposes
 * chunks that fall out of it, and decides which chunklets (vertical slices of a chunk) are marked
 * for building, disabled or given colliders. SetPlayerController and SetLookRadius must run before
 * Initialize, which reads both the player and _loadDistance and then hooks the initial ChunkSet
 * handler. That handler counts arriving chunks down to zero, swaps itself for
 * ContentProviderOnChunkSet and starts InitialBuildChunklets, feeding the progress bar from both
 * phases. After that, each time tick checks player movement and either resubscribes the window
 * through Rebuild or re-marks chunklets. Alongside this, a small state machine with a one-shot
 * timer switches grayscale highlighting of the player's rented and bonus chunks on and off.
 */
using Planet.Controller.Entity;
using Planet.Enums;
using Planet.Enums.Thread;
using Planet.Enums.View;
using Planet.Model.Factory;
using Planet.Model.Map;
using Planet.Model.Map.Block.Builder;
using Planet.Service.ChunkContent;
using Planet.Service.Network;
using Planet.Service.Tools;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.Map;
using Planet.View.Game.SpawnZoneHighlighter;
using Planet.View.Map;
using protocol;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Timer = System.Timers.Timer;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Controller.Map
{
    /// <summary>
    /// Shared state such as _pendingChunksCount is changed atomically with Interlocked, while most
    /// scene work is sent to the main thread through _threadController.AddTaskToMainThread.
    /// </summary>
    public sealed class MapController : IMapController, IReleasable
	{
        /// <summary>
        /// Events are raised through the private On* helpers further down, which skip the call when
        /// no handler is attached.
        /// </summary>
        public event Action MaxChunksCountExceeded;
        public event Action InitialBuildChunksCompleted;
        public event Action<Vector3i> ChunkletBuilt;
        public event Action ChunkletsAroundPlayerBuilt;
        public event Action AllPendingChunksReceived;
        public event Action<Vector2i> DisposedChunk;
        public event Action<Vector2i> ChunkReady;
        public event Action<int> ProgressBarValueChanged;
        public event Action<bool> HighlightPlayerRentedChunksChanged;
        public event Action<bool> RentedChunksInLookRadiusChanged;
        public event Action<IChunk> UpdatedChunkMetadata;
        /// <summary>
        /// Carries FirstChunkLoaded when a teleport target chunk (or a near teleport) is ready, and
        /// AllChunkLoaded when the whole window is ready or the initial build starts.
        /// </summary>
        public event Action<TeleportChunkLoadState> AllRequestedChunksLoaded;
        public event Action<Vector3i, bool> VisibleStateChanged;
        
        /// <summary>
        /// When true, standing on a chunk rented by the current player or on a bonus chunk turns
        /// highlighting on without a manual request.
        /// </summary>
        public bool EnableAutoHighlightMyChunks { get; set; }
        /// <summary>
        /// While true, RequestChunks returns at once and subscribes nothing; ProcessConnectionLost
        /// sets it back to false.
        /// </summary>
        public bool SkipSubscriptionChunks { get; set; }
        /// <summary>
        /// Seconds before the auto-hide timer turns highlighting off; int.MaxValue keeps the timer
        /// from starting at all.
        /// </summary>
        public int TimeAutoHideMyChunks { get; set; }
        public bool RentedChunksInLookRadius
        {
            get => _rentedChunksInLookRadius;
            // The change event is raised before the field is stored, so a handler that reads this
            // property still sees the old value.
            set
            {
                if (_rentedChunksInLookRadius == value) return;
                OnRentedChunksInLookRadiusChanged(value);
                _rentedChunksInLookRadius = value;
            }
        }

        /// <summary>
        /// Upper bound on how many batches RequestChunks sends before it sends the rest together;
        /// SetLookRadius lowers it to _lookDistance - 1 for small radii.
        /// </summary>
        private const int DefaultSubscriptionRound = 3;
        /// <summary>
        /// The two phases feed one accumulator that is reset between them, so loading emits diffs
        /// summing to at most 70 and building up to 30 more, 100 in all.
        /// </summary>
        private const int ChunksBuildingPercent = 30;
        private const int ChunksLoadingPercent = 70;
        /// <summary>
        /// One-shot timer (AutoReset is set to false in the constructor); its Elapsed handler runs
        /// off the main thread, so it hands the real work back to the main thread.
        /// </summary>
        private readonly Timer _autohideRentedChunksTimer = new Timer();
        private readonly IChunkletColliderFactory _chunkletColliderFactory;
        private readonly IChunkletsController _chunkletsController;
        /// <summary>
        /// One collider per chunklet position; CreateCollider and DeleteCollider keep the key
        /// unique and return removed colliders to the factory.
        /// </summary>
        private readonly Dictionary<Vector3i, IChunkletColliderGameObject> _chunkletColliderObjects =
			new Dictionary<Vector3i, IChunkletColliderGameObject>();
        private readonly IHomePointGameObject _homePointGameObject;
        private readonly IMap _map;
        private readonly IPortalBuilder _portalBuilder;
        private readonly IProcessActionService _processActionService;
        private readonly ISpawnZoneHighlighter _spawnZoneHighlighter;
        private readonly IThreadController _threadController;
        private readonly IToolsService _toolsService;
        private IChunkContentProvider _chunkContentProvider;
        /// <summary>
        /// Squared chunk distance between the map's central chunk and the player chunk that must be
        /// exceeded before Rebuild resubscribes the window.
        /// </summary>
        private int _chunkRequestTriggerSizeSqr;
        private RequestChunksAlgorithm _currentRequestChunksAlgorithm;
        /// <summary>
        /// Set only by a manual enable; while set, automatic calls to HighlightPlayersRentedChunks
        /// are ignored and the auto-hide timer does nothing.
        /// </summary>
        private bool _highlightRentedChunksManualMode;
        /// <summary>
        /// Current highlight state; while true, chunks arriving later that are not the player's own
        /// or bonus chunks are marked grayscale.
        /// </summary>
        private bool _isGrayscaleChunks;
        private bool _isPlayerNearbyRentedChunks;
        /// <summary>
        /// Block position seen at the last tick that changed it; the three IsPlayer*Changed checks
        /// compare against it.
        /// </summary>
        private Vector3i _lastPlayerPosition3I;
        /// <summary>
        /// The last subscribe and unsubscribe lists are kept only so DumpMapStateToReport can log
        /// them.
        /// </summary>
        private List<Vector2i> _lastSubscribingChunks = new List<Vector2i>();
        private List<Vector2i> _lastUnsubscribingChunks = new List<Vector2i>();
        private int _loadDistance;
        private int _lookDistance;
        /// <summary>
        /// Number of chunklet build tasks queued by InitialBuildChunklets; each ChunkletBuilt
        /// lowers it, and reaching zero ends the initial build.
        /// </summary>
        private int _pendingChunkletsCount;
        /// <summary>
        /// Chunks subscribed but not yet received; SubscribeChunks adds the batch size and each
        /// ChunkSet handler subtracts one.
        /// </summary>
        private int _pendingChunksCount;
        private Vector3i _playerChunkletPosition;
        private IPlayerController _playerController;
        private int _progressBarValueAccumulator;
        private bool _rentedChunksInLookRadius;
        private bool _shouldBuildChunkletsBeyondLookCircle;
        private bool _skipSubscribes;
        /// <summary>
        /// Chunks created for subscription; RequestChunks treats a value above _map.Size as a fatal
        /// overflow and reports it.
        /// </summary>
        private short _subscribedChunksCount;
        private int _subscriptionRound = DefaultSubscriptionRound;
        /// <summary>
        /// Target chunk of a far teleport; ContentProviderOnChunkSet clears it when that chunk
        /// arrives.
        /// </summary>
        private Vector2i? _teleportChunkWaiting;

		/// <summary>
		/// Built anew from the player's current chunk and _loadDistance on every read, so it
		/// follows the player.
		/// </summary>
		private Bounds2i LoadBounds { get { return new Bounds2i(_playerController.ChunkPosition, _loadDistance); } }

		/// <summary>
		/// Only chunklet and tick events are hooked here; content provider events are hooked later
		/// in Initialize, and Release removes the hooks made here.
		/// </summary>
		public MapController(IProcessActionService processActionService, IMap map, IThreadController threadController,
            IChunkletsController chunkletsController, IChunkContentProvider chunkContentProvider, ISpawnZoneHighlighter spawnZoneHighlighter,
            IToolsService toolsService, IHomePointGameObject homePointGameObject, IPortalBuilder portalBuilder, IChunkletColliderFactory chunkletColliderFactory)
		{
            _map = map;
            _threadController = threadController;
		    _chunkletsController = chunkletsController;
            _processActionService = processActionService;
		    _chunkContentProvider = chunkContentProvider;
            _spawnZoneHighlighter = spawnZoneHighlighter;
            _toolsService = toolsService;
            _chunkletColliderFactory = chunkletColliderFactory;
            _homePointGameObject = homePointGameObject;
            _portalBuilder = portalBuilder;
		    _chunkletsController.ChunkletBuilt += ChunkletsControllerOnChunkletBuilt;
		    _chunkletsController.VisibleStateChanged += ChunkletsControllerOnVisibleStateChanged;
            toolsService.TimeController.Tick += TimeControllerOnTick;
		    _autohideRentedChunksTimer.AutoReset = false;
		    _autohideRentedChunksTimer.Elapsed += AutohideRentedChunksTimerOnElapsed;
		}

        /// <summary>
        /// Raises ChunkletsAroundPlayerBuilt only when the 3x3 chunks around the player are all
        /// loaded and none of their chunklets within one layer of the player still needs building.
        /// It is called after every chunklet build, so once the condition holds the event is raised
        /// again on each later build.
        /// </summary>
        public void CheckChunkletsBuiltAroundPlayer()
        {
            if (ChunkletsAroundPlayerBuilt == null) return;
            // The layer range is clamped to the column: a player at layer 0 checks layers 0 and 1
            // only.
            var minY = MathU.Max(_playerChunkletPosition.Y - 1, 0);
            var maxY = MathU.Min(_playerChunkletPosition.Y + 1, Planet.Model.Map.Map.MaxChunkletY - 1);
            for (int x = _playerController.ChunkPosition.X - 1; x <= _playerController.ChunkPosition.X + 1; ++x)
            for (int z = _playerController.ChunkPosition.Z - 1; z <= _playerController.ChunkPosition.Z + 1; ++z)
			{
				var chunk = _map.GetChunk(new Vector2i(x, z));
                // A missing or disposed neighbour means the area is not ready yet, so the method
                // gives up without raising the event.
                if (chunk.IsStub || chunk.IsDisposed) return;
                for (int y = minY; y <= maxY; y++)
				{
                    var chunklet = chunk.Chunklets[y];
                    // && binds tighter than ||: a chunklet blocks the event if it is near, visible
                    // and unbuilt, or if it is the chunklet the player stands in and is unbuilt.
                    if (chunklet.NearPlayer && chunklet.IsVisible && _map.IsVisibleChunklet(chunklet) && !chunklet.IsBuilt ||
                        Chunklet.ToChunkletPosition(_playerController.Position3I) == chunklet.Position && !chunklet.IsBuilt)
                    {
						return;
					}
				}
			}
		    ChunkletsAroundPlayerBuilt();
		}

        /// <summary>
        /// Forwards only the FirstChunkLoaded or AllChunkLoaded results; a not-ready window raises
        /// nothing.
        /// </summary>
        public void CheckWhetherAllRequestedChunksLoaded()
        {
            var teleportChunkLoadState = IsAllChunksLoaded();
            if (teleportChunkLoadState != TeleportChunkLoadState.NotAllChunksLoaded)
                OnAllRequestedChunksLoaded(teleportChunkLoadState);
        }

        /// <summary>
        /// Called when the player enters a new chunk, with three cases. If the chunk is the
        /// player's own or a bonus chunk, the hide timer is stopped and highlighting may be
        /// switched on. If highlighting was on and an adjacent chunk is owned, the hide timer
        /// starts instead of hiding at once. Otherwise the whole load area is scanned.
        /// </summary>
        public void CheckWhetherNearbyChunksAreMine()
        {
            var currentChunk = _playerController.ChunkPosition;
            var chunk = _map.GetChunk(currentChunk);
            // Portal visibility is rechecked on every chunk change, whatever the rent status turns
            // out to be.
            _portalBuilder.CheckVisibility();
            if (chunk.RentStatus == ChunkRentStatus.RentedByCurrentPlayer ||
                chunk.RentStatus == ChunkRentStatus.BonusChunk)
            {
                AutohideRentedChunksTimerStop();
                if (EnableAutoHighlightMyChunks) 
                    HighlightPlayersRentedChunks(true);
                RentedChunksInLookRadius = true;
            }
            else if (_isPlayerNearbyRentedChunks)
            {
                for (int i = 0; i < Vector2i.AllDirections.Length; i++)
                {
                    chunk = _map.GetChunk(currentChunk + Vector2i.AllDirections[i]);
                    if (chunk != null && !chunk.IsDisposed)
                    {
                        if (chunk.RentStatus == ChunkRentStatus.RentedByCurrentPlayer ||
                            chunk.RentStatus == ChunkRentStatus.BonusChunk)
                        {
                            AutohideRentedChunksTimerStart();
                            return;
                        }
                    }
                }
                // With manual highlighting active, only the nearby flag is cleared; the highlight
                // itself stays until the player turns it off.
                if (_highlightRentedChunksManualMode)
                {
                    _isPlayerNearbyRentedChunks = false;
                    return;
                }
                HighlightPlayersRentedChunks(false);
            }
            else
            {
                CheckWhetherRentedChunksIntoLookRadius();
            }
        }

        /// <summary>
        /// Scans every chunk in the square of side 2 * _loadDistance + 1 around the player (49
        /// chunks for a distance of 3) and stops at the first owned or bonus chunk.
        /// </summary>
        public void CheckWhetherRentedChunksIntoLookRadius()
        {
            for (int x = -_loadDistance; x <= _loadDistance; x++)
            for (int z = -_loadDistance; z <= _loadDistance; z++)
            {
                var currentChunk = _playerController.ChunkPosition + new Vector2i(x, z);
                var chunk = _map.GetChunk(currentChunk);
                if (chunk != null && !chunk.IsDisposed)
                {
                    if (chunk.RentStatus == ChunkRentStatus.RentedByCurrentPlayer ||
                        chunk.RentStatus == ChunkRentStatus.BonusChunk)
                    {
                        RentedChunksInLookRadius = true;
                        return;
                    }
                }
            }
            // Manual mode must be cleared first, or the early return in
            // HighlightPlayersRentedChunks would ignore the automatic switch-off on the next line.
            _highlightRentedChunksManualMode = false;
            HighlightPlayersRentedChunks(false);
            RentedChunksInLookRadius = false;
        }

        /// <summary>
        /// Does nothing if a collider already exists at this position, so repeated calls create at
        /// most one collider.
        /// </summary>
        public void CreateCollider(Vector3i chunkletPosition)
        {
            if (_chunkletColliderObjects.ContainsKey(chunkletPosition)) return;
            var chunkletMesh = _chunkletsController.GetChunkletMesh(chunkletPosition);
            var colliderGameObject = _chunkletColliderFactory.CreateChunkletCollider(chunkletMesh, chunkletPosition);
            _chunkletColliderObjects[chunkletPosition] = colliderGameObject;
        }

        public void DeleteCollider(Vector3i chunkletPosition)
        {
            // The entry is removed before the collider goes back to the factory, so the dictionary
            // never keeps a pooled object.
            if (!_chunkletColliderObjects.ContainsKey(chunkletPosition)) return;
            var colliderGameObject = _chunkletColliderObjects[chunkletPosition];
            _chunkletColliderObjects.Remove(chunkletPosition);
            _chunkletColliderFactory.PutChunkletCollider(colliderGameObject);
        }

        /// <summary>
        /// Both ChunkSet handlers are removed because which one is attached depends on the phase;
        /// removing a handler that is not attached does nothing. The return when there are no
        /// chunks still runs the finally block, so Reset is always queued and pending data, build
        /// and rebuild tasks are always cleared.
        /// </summary>
        public void Destroy()
        {
            try
            {
                _chunkContentProvider.ChunkSet -= ContentProviderOnChunkSet;
                _chunkContentProvider.ChunkSet -= ChunkProviderOnInitialChunkSet;
                _chunkContentProvider.ChunkMetadataUpdated -= ChunkMetadataContentProviderOnChunkMetadataUpdated;
                _chunkletsController.Destroy();
                if (_map.Chunks == null) return;
                for (int i = 0; i < _map.Chunks.GridArray.Length; i++)
                for (int j = 0; j < _map.Chunks.GridArray[i].Length; j++)
                {
                    var chunk = _map.Chunks.GridArray[i][j];
                    // Grid cells can be null; DisposeChunk itself skips stubs and chunks already
                    // disposed.
                    if (chunk != null) DisposeChunk(chunk);
                }
            }
            catch (Exception e)
            {
                SLogger.LogException(e);
            }
            finally
            {
				// Reset queues a Critical task, and Dispose tasks from DisposeChunk are of their
				// own type, so the Clear below removes neither.
				Reset();
                _threadController.Clear(TaskType.ChunkData | TaskType.BuildChunklet | TaskType.RebuildMap);
            }
        }

        /// <summary>
        /// Writes the last subscribe and unsubscribe lists, the chunk grid, the central chunk and
        /// the map bounds to the error log; RequestChunks calls it when the chunk limit is
        /// exceeded.
        /// </summary>
        public void DumpMapStateToReport()
        {
            string[] chunkPositions = new string[_lastUnsubscribingChunks.Count];
            for (int i = 0; i < _lastUnsubscribingChunks.Count; i++)
            {
                chunkPositions[i] = _lastUnsubscribingChunks[i].ToString();
            }
            SLogger.LogError(SLogger.LogComponents.Map, "Last unsubscribing chunks list: " + string.Join(",", chunkPositions));
            chunkPositions = new string[_lastSubscribingChunks.Count];
            for (int i = 0; i < _lastSubscribingChunks.Count; i++)
            {
                chunkPositions[i] = _lastSubscribingChunks[i].ToString();
            }
            SLogger.LogError(SLogger.LogComponents.Map, "Last subscribing chunks list: " + string.Join(",", chunkPositions));
            SLogger.LogError(SLogger.LogComponents.Map, "LoadBounds: " + _map.Chunks);
            SLogger.LogError(SLogger.LogComponents.Map, "_map.CentralChunk: " + _map.CentralChunk);
            SLogger.LogError(SLogger.LogComponents.Map, "MapBounds: " + (_map.MapBounds.HasValue ? _map.MapBounds.Value.ToString() : ""));
        }

        public void EnableChunkletsRenderer(bool enable)
		{
            _chunkletsController.EnableChunkletsRenderer(enable);
            // The spawn zone is shown only when rendering is switched on and the map has spawn
            // chunks; otherwise it is hidden.
            if (enable && _map.HasSpawnChunks)
            {
                _spawnZoneHighlighter.Show();
            }
            else
            {
                _spawnZoneHighlighter.Hide();
            }
            _portalBuilder.SetEnabled(enable);

            _homePointGameObject.ShouldBeDisplayed = enable;
            _homePointGameObject.UpdateVisibilityState();
        }

        /// <summary>
        /// Manual calls always go through. Automatic calls (manualMode false) are dropped while a
        /// manual highlight is on. For example, a manual enable sets the mode; a later automatic
        /// disable returns at once; a manual disable clears the mode, because manualMode &amp;&amp;
        /// enable is false, and then turns the highlight off.
        /// </summary>
        public void HighlightPlayersRentedChunks(bool enable, bool manualMode = false)
        {
            if (_highlightRentedChunksManualMode && !manualMode) return;
            _highlightRentedChunksManualMode = manualMode && enable;
            // Calls that do not change the state stop here, so the event, the chunklet update and
            // the timer stop only happen on a real change.
            if (_isGrayscaleChunks == enable) return;
            OnHighlightPlayerRentedChunksChanged(enable);
            _isGrayscaleChunks = enable;
            _isPlayerNearbyRentedChunks = enable;
            _chunkletsController.HighlightPlayersRentedChunks(enable);
            AutohideRentedChunksTimerStop();
        }

        /// <summary>
        /// All work runs in one main-thread task. Chunk positions are listed from the player's
        /// chunk outwards ring by ring, each chunklet within the look radius (or all of them while
        /// the rent window is open) is enabled and queued for building, and one progress task per
        /// chunk follows its chunklets.
        /// </summary>
        public void InitialBuildChunklets()
		{
		    _threadController.AddTaskToMainThread(() =>
		    {
		        OnAllRequestedChunksLoaded(TeleportChunkLoadState.AllChunkLoaded);

		        var centerChunkPosition = Chunk.ToChunkPosition(_playerController.Position3I);
		        int distance = _loadDistance;
		        List<Vector2i> chunksPosList = new List<Vector2i>()
		        {
		            centerChunkPosition
		        };
		        // Ring offset adds the four sides of its square without repeating corners, 8 *
		        // offset positions, so distance d gives (2d + 1)^2 in total: 9 for d = 1, 25 for d
		        // = 2.
		        for (int offset = 1; offset <= distance; offset++)
		        {
		            for (int i = -offset; i < offset; i++)
		            {
		                chunksPosList.Add(centerChunkPosition + new Vector2i(-offset, i));
		                chunksPosList.Add(centerChunkPosition + new Vector2i(offset, -i));
		                chunksPosList.Add(centerChunkPosition + new Vector2i(-i, -offset));
		                chunksPosList.Add(centerChunkPosition + new Vector2i(i, offset));
		            }
		        }
		        // Every workerThreads-th chunklet in queue order gets High priority; with 3 worker
		        // threads the modulus is 4, so items 0, 4, 8 and so on go first.
		        int workerThreads = _threadController.WorkerThreads + 1;
				// The loading phase already pushed up to 70 into this accumulator; resetting it
				// lets the build phase emit its own 0 to 30.
				_progressBarValueAccumulator = 0;

                for (int i = 0; i < chunksPosList.Count; i++)
                {
                    var chunk = _map.GetChunk(chunksPosList[i]);
		            if (chunk.IsStub || chunk.IsDisposed) continue;
		            for (int j = 0; j < Planet.Model.Map.Map.MaxChunkletY; j++)
		            {
		                var chunklet = chunk.Chunklets[j];
		                if (IsInLookRadius(chunklet.Position) || _shouldBuildChunkletsBeyondLookCircle)
		                {
		                    chunklet.Enable();
		                    var taskOrder = (i*Planet.Model.Map.Map.MaxChunkletY + j)%workerThreads;
							// Counted before queuing; ChunkletsControllerOnChunkletBuilt
							// decrements it and ends the initial build when it reaches zero.
							_pendingChunkletsCount++;
		                    Action task = () =>
		                    {
		                        chunklet.IsBuilding = true;
		                        _chunkletsController.BuildChunklet(chunklet);
		                    };
		                    _threadController.AddTask(task, taskOrder == 0 ? Priority.High : Priority.Normal, TaskType.BuildChunklet);
		                }
					}
		            // The for variable i is shared by all iterations, so the lambda captures this
		            // copy to report the right index.
		            var tmpIndex = i;
		            _threadController.AddTask(() =>
		                                      UpdateProgressBar(tmpIndex, chunksPosList.Count, ChunksBuildingPercent),
		                                      Priority.MainThread, TaskType.Default);
                }
		    });
		}

        /// <summary>
        /// The window is centred on the chunk from the server's player position, reaching
        /// _loadDistance chunks each way; a distance of 3 gives bounds from centre - 3 to centre +
        /// 3.
        /// </summary>
        public void Initialize(pMapPosition playerPosition, int maxLookRadius, List<pChunkPosition> pChunkPositions = null)
		{
            _lastPlayerPosition3I = _playerController.Position3I;
		    _progressBarValueAccumulator = 0;
            var centralChunk = (Vector2i)playerPosition.chunk_position;
            var minBound = centralChunk + new Vector2i(-_loadDistance, -_loadDistance);
            var maxBound = centralChunk + new Vector2i(_loadDistance, _loadDistance);
            _map.Init(minBound, maxBound, maxLookRadius);
            _playerChunkletPosition = Chunklet.ToChunkletPosition(_playerController.Position3I);
            _chunkletsController.Initialize(_loadDistance, _playerChunkletPosition);
            // Only the initial handler is attached here; it swaps itself for
            // ContentProviderOnChunkSet once every pending chunk has arrived.
            _chunkContentProvider.ChunkSet += ChunkProviderOnInitialChunkSet;
            _chunkContentProvider.ChunkMetadataUpdated += ChunkMetadataContentProviderOnChunkMetadataUpdated;
		}

        public bool IsAllChunksBuilt()
        {
            return _chunkletsController.IsAllInitialChunksBuilt;
        }

        /// <summary>
        /// Returns NotAllChunksLoaded until the map is ready and every valid position between
        /// MinChunk and MaxChunk holds a ready chunk; invalid positions are skipped.
        /// </summary>
        public TeleportChunkLoadState IsAllChunksLoaded()
        {
            if (!_map.Ready) return TeleportChunkLoadState.NotAllChunksLoaded;
            for (int x = _map.MinChunk.X; x <= _map.MaxChunk.X; x++)
                for (int z = _map.MinChunk.Z; z <= _map.MaxChunk.Z; z++)
                {
                    var chunkPos = new Vector2i(x, z);
                    if (_map.IsCorrectChunkPosition(chunkPos) && !_map.GetChunk(chunkPos).IsReady)
                        return TeleportChunkLoadState.NotAllChunksLoaded;
                }
            return TeleportChunkLoadState.AllChunkLoaded;
        }

        public void JoinMap(long roomId, int modeId)
        {
            _processActionService.JoinMapAction(roomId, modeId);
        }

        public void PreCalculateBlockPosArray()
        {
            _chunkContentProvider.PreCalculate();
        }

        /// <summary>
        /// If nothing is pending and the initial build has not finished, both ChunkSet handlers are
        /// detached and the pending count is set to _map.Size as a marker. RestoreSessionProcess
        /// checks for that exact value before it reattaches the regular handler; with a map size of
        /// 49 the count becomes 49 and restore matches it.
        /// </summary>
        public void ProcessConnectionLost()
        {
            SkipSubscriptionChunks = false;
            _chunkletsController.ClearChunksToBuild();
            if (_pendingChunksCount != 0 || _chunkletsController.IsAllInitialChunksBuilt) return;

            _chunkContentProvider.ChunkSet -= ChunkProviderOnInitialChunkSet;
            _chunkContentProvider.ChunkSet -= ContentProviderOnChunkSet;

            _pendingChunksCount = _map.Size;
        }

        /// <summary>
        /// Ignored while SubscribeChunk is tearing down and rebuilding the window, so a tick during
        /// a teleport cannot resubscribe the old area.
        /// </summary>
        public void Rebuild()
        {
            if (_skipSubscribes) return;
            SyncChunkPositions();
            UpdateHomePointGameObject();
        }

        /// <summary>
        /// IsBuilding is cleared first so every chunklet in the window is marked again: dirty
        /// inside the look radius, disabled outside it.
        /// </summary>
        public void RebuildChunklets()
        {
            _playerChunkletPosition = Chunklet.ToChunkletPosition(_playerController.Position3I);
            for (int x = _map.MinChunk.X; x <= _map.MaxChunk.X; x++)
            for (int z = _map.MinChunk.Z; z <= _map.MaxChunk.Z; z++)
            {
                var chunk = _map.GetChunk(new Vector2i(x, z));
                if (chunk.IsStub || chunk.IsDisposed) continue;
                for (int i = 0; i < chunk.Chunklets.Length; i++)
                {
                    chunk.Chunklets[i].IsBuilding = false;
                    BuildChunklet(chunk.Chunklets[i]);
                }
            }
        }

        /// <summary>
        /// The flag also widens BuildChunklet and InitialBuildChunklets until it is set back to
        /// false.
        /// </summary>
        public void RebuildChunkletsForRentWindow(bool show)
        {
            _shouldBuildChunkletsBeyondLookCircle = show;
            _playerChunkletPosition = Chunklet.ToChunkletPosition(_playerController.Position3I);
            for (int x = _map.MinChunk.X; x <= _map.MaxChunk.X; x++)
            for (int z = _map.MinChunk.Z; z <= _map.MaxChunk.Z; z++)
            {
                var chunk = _map.GetChunk(new Vector2i(x, z));
                if (chunk.IsStub || chunk.IsDisposed) continue;
                for (int i = 0; i < chunk.Chunklets.Length; i++)
                {
                    chunk.Chunklets[i].IsBuilding = false;
                    BuildChunkletForRentWindow(chunk.Chunklets[i], show);
                }
            }
        }

        /// <summary>
        /// Only marks lighting dirty; the rebuild happens when the chunklets controller processes
        /// dirty chunklets.
        /// </summary>
        public void RebuildMapLight()
        {
            for (int x = _map.MinChunk.X; x <= _map.MaxChunk.X; x++)
            for (int z = _map.MinChunk.Z; z <= _map.MaxChunk.Z; z++)
            {
                var chunk = _map.GetChunk(new Vector2i(x, z));
                if (chunk.IsStub || chunk.IsDisposed) continue;
                for (int i = 0; i < Planet.Model.Map.Map.MaxChunkletY; i++)
                {
                    chunk.Chunklets[i].SetLightDirty();
                }
            }
        }

        /// <summary>
        /// Reapplies the highlight only if it is already on, for example after chunklets were
        /// rebuilt.
        /// </summary>
        public void RehighlightPlayersRentedChunks()
        {
            if (!_isGrayscaleChunks) return;
            _chunkletsController.HighlightPlayersRentedChunks(true);
        }

        /// <summary>
        /// Reattaches the regular handler only when ProcessConnectionLost left its marker, a
        /// pending count equal to _map.Size.
        /// </summary>
        public void RestoreSessionProcess()
        {
            if (_pendingChunksCount != _map.Size) return;
            _chunkContentProvider.ChunkSet += ContentProviderOnChunkSet;
        }

        public void SetBounds(Bounds2i? bounds)
        {
            // The message is built in a lambda, so the string is only made if the logger uses it.
            SLogger.Log(SLogger.LogComponents.Map, () => "MapController - SetBounds: " + ((bounds.HasValue) ? bounds.Value.ToString() : "null"));
            _map.MapBounds = bounds;
        }

        public void SetHomePoint(Vector3? homePoint)
        {
            _map.HomePoint = homePoint;
            UpdateHomePointGameObject();
        }

        /// <summary>
        /// Load and look distance are set together; a radius of 3 gives a 7x7 window. The trigger
        /// is derived from the algorithm stored at this moment, so SetRequestChunksAlgorithm has to
        /// come first to take effect. A look distance of 3 gives two subscription rounds, 5 gives
        /// three.
        /// </summary>
        public void SetLookRadius(int chunkletLookRadius)
        {
            _lookDistance = _loadDistance = chunkletLookRadius;
            var size = (uint)(_loadDistance*2 + 1);
            _chunkContentProvider.ResizeMap(size);
            _chunkletsController.ResizeMap(size);
            UpdateChunkRequestTriggerSizeSqr();
            _subscriptionRound = MathU.Min(_lookDistance - 1, DefaultSubscriptionRound);
        }

        public void SetPlayerController(IPlayerController playerController)
        {
            _playerController = playerController;
        }

        public void SetRequestChunksAlgorithm(RequestChunksAlgorithm algorithm)
        {
            _currentRequestChunksAlgorithm = algorithm;
        }

        public void SetSpawnZoneHighlightingEnabled(bool enabled)
        {
            _spawnZoneHighlighter.IsEnabled = enabled;
        }

        /// <summary>
        /// Teleport handling. A near teleport drops only chunks outside the new load bounds and
        /// reports FirstChunkLoaded at once. A far teleport unsubscribes the whole old window, with
        /// previous coordinate offsets removed, clears the grid, and subscribes only the target
        /// chunk; ContentProviderOnChunkSet reports FirstChunkLoaded when it arrives.
        /// </summary>
        public void SubscribeChunk(Vector2i chunkPosition, Action delayedSubscription, bool isTeleportToNearChunk)
        {
            _skipSubscribes = true;
            if (isTeleportToNearChunk)
            {
                UnsubscribeAndDispose();
            }
            else
            {
                var oldChunks = new List<Vector2i>();
                var bounds = new Bounds2i(_map.MinChunk, _map.MaxChunk);
                bounds.GetVectorsIntoList(ref oldChunks);
                UnsubscribeAndDispose(oldChunks, removePreviousOffsetForUnsubscription: true);
                _map.Chunks.Clear();
            }
            // Queued data, build and rebuild tasks for the old area are dropped before the
            // caller's subscription step runs.
            _threadController.Clear(TaskType.ChunkData | TaskType.BuildChunklet | TaskType.RebuildMap);
            delayedSubscription();
            if (isTeleportToNearChunk)
            {
                OnAllRequestedChunksLoaded(TeleportChunkLoadState.FirstChunkLoaded);
            }
            else
            {
                _map.SetChunk(_chunkContentProvider.Create(chunkPosition));
                _teleportChunkWaiting = chunkPosition;
                _subscribedChunksCount++;
                SubscribeChunks(new List<Vector2i> {chunkPosition});
            }
            // Storing the position here keeps the next tick from treating the jump as ordinary
            // movement.
            _lastPlayerPosition3I = _playerController.Position3I;
            _skipSubscribes = false;
        }

        /// <summary>
        /// Requests the rest of the window after a teleport, then on the main thread applies
        /// auto-highlighting for the chunk the player landed on and repositions the home point.
        /// </summary>
        public void SubscribeChunksAfterTeleport()
        {
            RequestChunks();
            _threadController.AddTaskToMainThread(() =>
            {
                var chunk = _map.GetChunk(_playerController.ChunkPosition);
                if (chunk != null)
                    if (chunk.RentStatus == ChunkRentStatus.RentedByCurrentPlayer ||
                        chunk.RentStatus == ChunkRentStatus.BonusChunk)
                    {
                        if (EnableAutoHighlightMyChunks)
                            HighlightPlayersRentedChunks(true);
                    }
                UpdateHomePointGameObject();
            });
        }

        /// <summary>
        /// Unsubscribing first lowers _subscribedChunksCount before RequestChunks adds new chunks
        /// and checks the count against _map.Size.
        /// </summary>
        public void SyncChunkPositions(List<Vector2i> oldChunkPositionsToUnsubscribe = null,
             bool forceRequestChunks = false, bool removePreviousOffsetForUnsubscription = false)
        {
            UnsubscribeAndDispose(oldChunkPositionsToUnsubscribe, forceRequestChunks, removePreviousOffsetForUnsubscription);
            RequestChunks(allChunks: forceRequestChunks);
            UpdateSpawnZoneHighlighter();
        }

        /// <summary>
        /// Keeps only positions the map no longer accepts, so chunks still inside the window are
        /// not unsubscribed.
        /// </summary>
        public void SyncChunkPositionsFiltered(List<Vector2i> oldChunkPositionsToUnsubscribe = null,
            bool forceRequestChunks = false, bool removePreviousOffsetForUnsubscription = false)
        {
            List<Vector2i> filteredOldChunkPositionsToUnsubscribe = null;
            if (oldChunkPositionsToUnsubscribe != null)
            {
                filteredOldChunkPositionsToUnsubscribe = new List<Vector2i>();
                for (int i = 0; i < oldChunkPositionsToUnsubscribe.Count; i++)
                {
                    if (!_map.IsCorrectChunkPosition(oldChunkPositionsToUnsubscribe[i]))
                    {
                        filteredOldChunkPositionsToUnsubscribe.Add(oldChunkPositionsToUnsubscribe[i]);
                    }
                }
            }
            SyncChunkPositions(filteredOldChunkPositionsToUnsubscribe, forceRequestChunks, removePreviousOffsetForUnsubscription);
        }

        /// <summary>
        /// Chunks outside the current load bounds are both disposed and unsubscribed; extra
        /// positions are added to both lists without duplicates. The unsubscribe copy may have the
        /// previous coordinate offset removed, and the offset flag passed on is negated so an
        /// already converted position is not converted twice. The map is then resized to the load
        /// bounds.
        /// </summary>
        public void UnsubscribeAndDispose(List<Vector2i> oldChunkPositionsToUnsubscribe = null, 
            bool forceRequestChunks = false, bool removePreviousOffsetForUnsubscription = false)
        {
            // A forced request starts both counters from zero, because every chunk will be
            // requested again.
            if (forceRequestChunks)
            {
                _subscribedChunksCount = 0;
                _pendingChunksCount = 0;
            }
            var chunksToDispose = _map.GetOldChunks(LoadBounds);
            var unsubscribeChunks = new List<Vector2i>(chunksToDispose);

            if (oldChunkPositionsToUnsubscribe != null)
            {
                for (int i = 0; i < oldChunkPositionsToUnsubscribe.Count; i++)
                {
                    var chunkPosition = oldChunkPositionsToUnsubscribe[i];
                    if (!chunksToDispose.Contains(chunkPosition)) chunksToDispose.Add(chunkPosition);
                    if (removePreviousOffsetForUnsubscription)
                    {
                        chunkPosition = _toolsService.CoordinatesOffsetService.RemovePreviousOffset(chunkPosition);
                    }
                    if (!unsubscribeChunks.Contains(chunkPosition))
                        unsubscribeChunks.Add(chunkPosition);
                }
            }
            
            UnsubscribeOldChunks(unsubscribeChunks, !removePreviousOffsetForUnsubscription);
            DisposeChunks(chunksToDispose);
            _map.Resize(LoadBounds);
        }

        /// <summary>
        /// Removes the constructor's event hooks and hands the content provider and collider
        /// factory back to the caller for release. Colliders still in the dictionary are dropped
        /// without being returned to the factory.
        /// </summary>
        public IList<IReleasable> Release()
        {
			_chunkletsController.ChunkletBuilt -= ChunkletsControllerOnChunkletBuilt;
		    _chunkletsController.VisibleStateChanged -= ChunkletsControllerOnVisibleStateChanged;
            _toolsService.TimeController.Tick -= TimeControllerOnTick;
            _chunkletColliderObjects.Clear();
            var list = new List<IReleasable>();
            list.Add(_chunkContentProvider);
            list.Add(_chunkletColliderFactory);
            _chunkContentProvider = null;
            _playerController = null;
            return list;
        }

        /// <summary>
        /// Runs on a timer thread; the switch-off is sent to the main thread and skipped entirely
        /// while manual highlighting is on.
        /// </summary>
        private void AutohideRentedChunksTimerOnElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (_highlightRentedChunksManualMode) return;
            _threadController.AddTaskToMainThread(() =>
            {
                HighlightPlayersRentedChunks(false);
            });
        }

        private void ChunkletsControllerOnChunkletBuilt(Vector3i position)
        {
            OnChunkletBuilt(position);
            CheckChunkletsBuiltAroundPlayer();
			// Clamped at zero because chunklets built outside the initial batch also arrive here.
			_pendingChunkletsCount = MathU.Max(0, _pendingChunkletsCount - 1);
            // The IsAllInitialChunksBuilt flag makes InitialBuildChunksCompleted fire only once
            // per session, until Reset clears it.
            if (_pendingChunkletsCount != 0 || _chunkletsController.IsAllInitialChunksBuilt) return;
            _chunkletsController.IsAllInitialChunksBuilt = true;
            OnInitialBuildChunksCompleted();
        }

        private void ChunkletsControllerOnVisibleStateChanged(Vector3i position, bool isShown)
        {
            if (VisibleStateChanged != null)
                VisibleStateChanged(position, isShown);
        }

        /// <summary>
        /// Copies spawn and rent fields from the server event onto the chunk, unless it has been
        /// disposed, and announces the change.
        /// </summary>
        private void ChunkMetadataContentProviderOnChunkMetadataUpdated(Vector2i chunkPos, pChunkDataEvent chunkData)
        {
            var chunk = _map.GetChunk(chunkPos);
            if (chunk.IsDisposed) return;
            chunk.IsSpawnChunk = chunkData.is_spawn;
            chunk.IsRentable = chunkData.is_rentable;
            chunk.RenterId = chunkData.renter_id;
            chunk.RentLeftTime = chunkData.rent_time_left;
            OnUpdatedChunkMetadata(chunk);
        }

        /// <summary>
        /// Handler for the first full load. Each arriving chunk is stored, marked ready and moves
        /// the loading progress; the last one switches to the regular handler, starts the initial
        /// build and checks highlighting.
        /// </summary>
        private void ChunkProviderOnInitialChunkSet(IChunk chunk)
        {
            Interlocked.Decrement(ref _pendingChunksCount);
            SetChunk(chunk);
            OnUpdatedChunkMetadata(chunk);
            _threadController.AddTaskToMainThread(() =>
            {
				int maxChunks = _map.Size;
				// The count is read when the task runs, not when it was queued. With 49 chunks and
				// 24 still pending, 25/49 of 70 gives 35.
				UpdateProgressBar(maxChunks - _pendingChunksCount, maxChunks, ChunksLoadingPercent);
			});
            SLogger.Log(SLogger.LogComponents.Network, () => "Initial set chunk: " + _toolsService.CoordinatesOffsetService.RemoveOffset(chunk.Position) + " count leaves: " + _pendingChunksCount);
            if (_pendingChunksCount != 0) return;
            _chunkContentProvider.ChunkSet -= ChunkProviderOnInitialChunkSet;
            _chunkContentProvider.ChunkSet += ContentProviderOnChunkSet;
            // InitialBuildChunklets only queues a main-thread task, so the chunklet build starts
            // after the calls already queued.
            InitialBuildChunklets();
            _threadController.AddTaskToMainThread(() =>
            {
                UpdateHomePointGameObject();
                // Reuses the captured parameter to hold the chunk under the player, not the chunk
                // that just arrived.
                chunk = _map.GetChunk(_playerController.ChunkPosition);
                CheckWhetherRentedChunksIntoLookRadius();
                if (chunk.RentStatus == ChunkRentStatus.RentedByCurrentPlayer ||
                    chunk.RentStatus == ChunkRentStatus.BonusChunk)
                {
                    if (EnableAutoHighlightMyChunks)
                        HighlightPlayersRentedChunks(true);
                }
            }, taskType: TaskType.Default);
            UpdateSpawnZoneHighlighter();
        }

        /// <summary>
        /// Handler once the window is loaded. A new chunk can complete the surroundings of itself
        /// and its neighbours, so their chunklets are re-marked. Chunks with stub neighbours get
        /// every layer built. Fully surrounded chunks get the player's layer built first, then the
        /// other layers outward through CheckForChunkletBuild.
        /// </summary>
        private void ContentProviderOnChunkSet(IChunk chunk)
        {
            SetChunk(chunk);
            OnUpdatedChunkMetadata(chunk);
            // Equals takes the nullable as an object, so the match only holds while a teleport
            // target is waiting.
            if (_teleportChunkWaiting.HasValue && chunk.Position.Equals(_teleportChunkWaiting))
            {
                OnAllRequestedChunksLoaded(TeleportChunkLoadState.FirstChunkLoaded);
                _teleportChunkWaiting = null;
            }
            else
            {
                CheckWhetherAllRequestedChunksLoaded();
            }
			var neighborChunks = GetNeighborChunks(chunk.Position);

            _playerChunkletPosition = Chunklet.ToChunkletPosition(_playerController.Position3I);
            for (int i = 0; i < neighborChunks.Second.Count; i++)
            {
                BuildChunklets(neighborChunks.Second[i]);
            }

            for (int i = 0; i < neighborChunks.First.Count; i++)
		    {
                var chunklet = neighborChunks.First[i];
		        BuildChunklet(chunklet.Chunklets[_playerChunkletPosition.Y]);
		        // Covers the farther end of the column. With MaxChunkletY = 8, say, and the player
		        // at layer 2, maxDistance is 5: layers 3 to 7 above and 1, 0 below, with the
		        // out-of-range ones skipped.
		        int maxDistance = MathU.Max((Planet.Model.Map.Map.MaxChunkletY - _playerChunkletPosition.Y) - 1, _playerChunkletPosition.Y);
                for (int o = 1; o <= maxDistance; o++)
		        {
		            int y = _playerChunkletPosition.Y + o;
		            if (y < Planet.Model.Map.Map.MaxChunkletY)
		            {
                        CheckForChunkletBuild(chunklet.Chunklets[y]);
		            }
		            y = _playerChunkletPosition.Y - o;
		            if (y >= 0)
		            {
                        CheckForChunkletBuild(chunklet.Chunklets[y]);
		            }
		        }
		    }

            // Chunks arriving while highlighting is on have to be greyed here, since the earlier
            // highlight pass could not reach them.
            if (_isGrayscaleChunks && chunk.RentStatus != ChunkRentStatus.RentedByCurrentPlayer && chunk.RentStatus != ChunkRentStatus.BonusChunk)
                chunk.IsGrayscale = true;

            // Counted only after the neighbour work, so AllPendingChunksReceived fires after the
            // last chunk has been fully handled.
            Interlocked.Decrement(ref _pendingChunksCount);
            if (_pendingChunksCount == 0)
            {
                UpdateSpawnZoneHighlighter();
                OnAllPendingChunksReceived();
            }
            else
            {
                SLogger.Log(SLogger.LogComponents.Map,() => "_pendingChunksCount: " + _pendingChunksCount);
            }
        }

        /// <summary>
        /// Runs on every time tick. The chunklets controller is updated every time, but the rest
        /// only runs when the player is present, enabled and on a new block. Crossing into another
        /// chunk rechecks rent highlighting. Moving far enough from the map centre, or respawning,
        /// resubscribes the window; otherwise every loaded chunk's chunklets are re-marked for the
        /// new position.
        /// </summary>
        private void TimeControllerOnTick()
		{
            _chunkletsController.Update();

            if (_playerController == null || !_playerController.Enabled || !IsPlayerBlockPositionChanged()) return;
            var newPosition = _playerController.Position3I;
		    _playerChunkletPosition = Chunklet.ToChunkletPosition(newPosition);
		    if (IsPlayerChunkletPositionChanged())
		    {
                if (IsPlayerChunkPositionChanged()) CheckWhetherNearbyChunksAreMine();
		        if (IsNeedRequestChunks() || _playerController.Respawning) Rebuild();
				else
				{
					for (int x = _map.MinChunk.X; x <= _map.MaxChunk.X; x++)
					for (int z = _map.MinChunk.Z; z <= _map.MaxChunk.Z; z++)
					{
						var chunk = _map.GetChunk(new Vector2i(x, z));
                        if (chunk.IsStub || chunk.IsDisposed) continue;
						BuildChunklets(chunk);
					}
				}
                _chunkletsController.UpdateLOD(_playerChunkletPosition);
		    }
		    // Stored only after a block change, so the change checks always compare against the
		    // last position that differed.
		    _lastPlayerPosition3I = newPosition;
		}

        /// <summary>
        /// A running timer is not restarted, so the hide delay counts from the first start; the
        /// interval is in milliseconds, so 5 seconds becomes 5000.
        /// </summary>
        private void AutohideRentedChunksTimerStart()
        {
            if (_autohideRentedChunksTimer.Enabled) return;
            if (TimeAutoHideMyChunks == int.MaxValue) return;
            _autohideRentedChunksTimer.Interval = TimeAutoHideMyChunks*1000;
            _autohideRentedChunksTimer.Start();
        }

        private void AutohideRentedChunksTimerStop()
        {
            _autohideRentedChunksTimer.Stop();
        }

        /// <summary>
        /// Inside the look radius, or while the rent window is open, the chunklet is marked near
        /// and dirty if the map shows it. Otherwise it is disabled on the main thread, and the task
        /// skips chunklets disposed before it runs.
        /// </summary>
        private void BuildChunklet(IChunklet chunklet)
        {
            if (IsInLookRadius(chunklet.Position) || _shouldBuildChunkletsBeyondLookCircle)
            {
                chunklet.NearPlayer = true;
                if (_map.IsVisibleChunklet(chunklet))
                {
                    chunklet.SetDirty();
                }
            }
            else _threadController.AddTaskToMainThread(() =>
            {
                if (chunklet.IsDisposed) return;
                chunklet.NearPlayer = false;
                chunklet.Disable();
            });
        }

        /// <summary>
        /// Touches only chunklets outside the look radius. When showing, only those with a block on
        /// the height map are built; when hiding, all of them are disabled on the main thread.
        /// </summary>
        private void BuildChunkletForRentWindow(IChunklet chunklet, bool show)
        {
            if (show)
            {
                if (chunklet.HasBlockOnHeightMap && !IsInLookRadius(chunklet.Position))
                {
                    chunklet.NearPlayer = true;
                    chunklet.SetDirty();
                }
            }
            else
                if (!IsInLookRadius(chunklet.Position))
                _threadController.AddTaskToMainThread(() =>
                {
                    if (chunklet.IsDisposed) return;
                    chunklet.NearPlayer = false;
                    chunklet.Disable();
                });
        }

        /// <summary>
        /// Marks the player's layer first and then alternates above and below, so nearer layers are
        /// dirtied first; a chunk without chunklets is skipped.
        /// </summary>
        private void BuildChunklets(IChunk chunk)
		{
            _playerChunkletPosition = Chunklet.ToChunkletPosition(_playerController.Position3I);
            var chunklets = chunk.Chunklets;
            if (chunklets == null) return;
            BuildChunklet(chunklets[_playerChunkletPosition.Y]);
			int maxDistance = MathU.Max((Planet.Model.Map.Map.MaxChunkletY - _playerChunkletPosition.Y) - 1, _playerChunkletPosition.Y);
			for (int o = 1; o <= maxDistance; o++)
		    {
		        int y = _playerChunkletPosition.Y + o;
		        if (y < Planet.Model.Map.Map.MaxChunkletY)
		        {
		            BuildChunklet(chunklets[y]);
		        }
		        y = _playerChunkletPosition.Y - o;
		        if (y >= 0)
		        {
		            BuildChunklet(chunklets[y]);
		        }
		    }
        }

        /// <summary>
        /// Looks at each offset in Vector2i.Directions. Any neighbour that is loaded but not ready
        /// gives NotSurrounded at once. Otherwise the result is Surrounded, or SurroundedWithStubs
        /// if a stub was seen.
        /// </summary>
        private CheckChunksAroundResult Check4ChunksAround(Vector2i checkCoords)
        {
            var hasStub = false;
            for (int i = 0; i < Vector2i.Directions.Length; i++)
            {
                Vector2i checkedChunkPos = checkCoords + Vector2i.Directions[i];
                var curChunk = _map.GetChunk(checkedChunkPos);
                if (curChunk.IsStub)
                {
					hasStub = true;
                }
                else
                {
                    if (!curChunk.IsReady)
                        return CheckChunksAroundResult.NotSurrounded;
                }
            }
            if (!hasStub) return CheckChunksAroundResult.Surrounded;
            return CheckChunksAroundResult.SurroundedWithStubs;
        }

        /// <summary>
        /// NotSurrounded adds nothing, so that chunk is left for a later arrival to complete.
        /// </summary>
        private void CheckAndAddNeighborChunks(ref Couple<List<IChunk>, List<IChunk>> chunkCollection, Vector2i pos)
        {
            switch (Check4ChunksAround(pos))
            {
                case CheckChunksAroundResult.Surrounded:
                    chunkCollection.First.Add(_map.GetChunk(pos));
                    break;
                case CheckChunksAroundResult.SurroundedWithStubs:
                    chunkCollection.Second.Add(_map.GetChunk(pos));
                    break;
            }
        }

        /// <summary>
        /// A chunklet with an empty mesh goes through the full radius check; one that already has a
        /// mesh is only marked dirty.
        /// </summary>
        private void CheckForChunkletBuild(IChunklet chunklet)
		{
            if (chunklet.IsMeshEmpty) BuildChunklet(chunklet);
		    else chunklet.SetDirty();
		}

        private bool ChunkletContainsPortal(Vector3i chunkletPosition)
        {
            if (!_portalBuilder.ChunkletPosition.HasValue) return false;
            return chunkletPosition == _portalBuilder.ChunkletPosition.Value;
        }

        /// <summary>
        /// One immediate main-thread task per chunklet deactivates a portal inside it and disposes
        /// it; a final task, queued after them, disposes the chunk and announces it. Each task
        /// checks the chunk again because it may have been disposed or become a stub before the
        /// task runs.
        /// </summary>
        private void DisposeChunk(IChunk chunk)
        {
            if (chunk.IsDisposed) return;
            if (chunk.IsStub) return;
            for (int i = 0; i < chunk.Chunklets.Length; i++)
            {
                // Copies the loop index so each queued task disposes its own chunklet.
                int index = i;
                _threadController.AddTaskToMainThread(() =>
                {
                    if (chunk.IsDisposed) return;
                    if (chunk.IsStub) return;
                    var chunklet = chunk.Chunklets[index];
                    if (ChunkletContainsPortal(chunklet.Position))
                    {
                        _portalBuilder.DeactivatePortal();
                    }
				    _chunkletsController.DisposeChunklet(chunklet);
                }, immediate: true, taskType: TaskType.Dispose);
            }
            _threadController.AddTaskToMainThread(() =>
            {
                if (chunk.IsDisposed) return;
                if (chunk.IsStub) return;
                chunk.Dispose();
                OnDisposedChunk(chunk.Position);
            }, immediate: true, taskType: TaskType.Dispose);
        }

        private void DisposeChunks(List<Vector2i> chunksToDispose)
        {
            for (int i = 0; i < chunksToDispose.Count; i++)
            {
                var chunk = _map.GetChunk(chunksToDispose[i]);
                DisposeChunk(chunk);
            }
        }

        /// <summary>
        /// First is the list of fully surrounded chunks, Second the list of chunks surrounded with
        /// stubs. The arriving chunk and each loaded neighbour in Vector2i.AllDirections are
        /// checked, because its arrival can complete their surroundings.
        /// </summary>
        private Couple<List<IChunk>, List<IChunk>> GetNeighborChunks(Vector2i pos)
		{
            var neighborChunks = new Couple<List<IChunk>, List<IChunk>>(new List<IChunk>(), new List<IChunk>());
		    CheckAndAddNeighborChunks(ref neighborChunks, pos);
            var directions = Vector2i.AllDirections;
            for (int i = 0; i < directions.Length; i++)
            {
                var currentPos = pos + directions[i];
                var curChunk = _map.GetChunk(currentPos);
                if (!curChunk.IsStub && curChunk.Chunklets != null)
                {
                    CheckAndAddNeighborChunks(ref neighborChunks, currentPos);
                }
            }
            return neighborChunks;
		}

        /// <summary>
        /// Compares chunklet coordinates, layer included, with _loadDistance, so the radius is
        /// measured in chunklets, not whole chunks.
        /// </summary>
        private bool IsInLookRadius(Vector3i chunkletPosition)
        {
            return Vector3i.Distance(_playerChunkletPosition, chunkletPosition) <= _loadDistance;
        }

        /// <summary>
        /// With the trigger at 1 (distance 3 or 4), one step sideways gives 1 and does not
        /// resubscribe, while a diagonal step gives 2 and does.
        /// </summary>
        private bool IsNeedRequestChunks()
        {
            return (_map.CentralChunk - _playerController.ChunkPosition).SqrMagnitude > _chunkRequestTriggerSizeSqr;
        }

        private bool IsPlayerBlockPositionChanged()
        {
            return _lastPlayerPosition3I != _playerController.Position3I;
        }

        private bool IsPlayerChunkletPositionChanged()
        {
            return Chunklet.ToChunkletPosition(_lastPlayerPosition3I) != Chunklet.ToChunkletPosition(_playerController.Position3I);
        }

        private bool IsPlayerChunkPositionChanged()
        {
            // The old chunk is derived from the last stored block position, because only the block
            // position is kept.
            return Chunk.ToChunkPosition(_lastPlayerPosition3I) != _playerController.ChunkPosition;
        }

        /// <summary>
        /// Each On* helper below raises its event only when a handler is attached.
        /// </summary>
        private void OnAllPendingChunksReceived()
        {
            if (AllPendingChunksReceived != null)
            {
                AllPendingChunksReceived();
            }
        }

        private void OnAllRequestedChunksLoaded(TeleportChunkLoadState teleportChunkLoadState)
        {
            if (AllRequestedChunksLoaded != null)
            {
                AllRequestedChunksLoaded(teleportChunkLoadState);
            }
        }

        private void OnChunkletBuilt(Vector3i position)
        {
            if (ChunkletBuilt != null)
            {
                ChunkletBuilt(position);
            }
        }

        private void OnChunkReady(Vector2i chunkPosition)
        {
            if (ChunkReady != null)
                ChunkReady(chunkPosition);
        }

        private void OnDisposedChunk(Vector2i chunkPosition)
        {
            if (DisposedChunk != null)
                DisposedChunk(chunkPosition);
        }

        private void OnHighlightPlayerRentedChunksChanged(bool highlighted)
        {
            if (HighlightPlayerRentedChunksChanged != null)
                HighlightPlayerRentedChunksChanged(highlighted);
        }

        private void OnInitialBuildChunksCompleted()
        {
            if (InitialBuildChunksCompleted != null)
                InitialBuildChunksCompleted();
        }

        private void OnMaxChunksCountExceeded()
        {
            if (MaxChunksCountExceeded != null)
                MaxChunksCountExceeded();
        }

        private void OnProgressBarValueChanged(int diff)
        {
            if (ProgressBarValueChanged != null)
                ProgressBarValueChanged(diff);
        }

        private void OnRentedChunksInLookRadiusChanged(bool existRented)
        {
            if (RentedChunksInLookRadiusChanged != null)
                RentedChunksInLookRadiusChanged(existRented);
        }

	    private void OnUpdatedChunkMetadata(IChunk chunk)
	    {
	        if (UpdatedChunkMetadata != null)
	            UpdatedChunkMetadata(chunk);
	    }

        /// <summary>
        /// Positions the map does not accept are skipped. A missing chunk is created, stored and
        /// counted. An existing chunk is requested again only when allChunks is set. Every chunk
        /// that is requested is marked not ready.
        /// </summary>
        private void PrepareChunkForLoading(bool allChunks, Vector2i position, List<Vector2i> loadChunks)
        {
            if (!_map.IsCorrectChunkPosition(position))
                return;
			IChunk chunk = _map.Chunks.Get(position);
			if (chunk == null)
			{
				chunk = _chunkContentProvider.Create(position);
				_map.SetChunk(chunk);
				_subscribedChunksCount++;
			}
			else if (!allChunks)
			{
                return;
			}
            chunk.IsReady = false;
            loadChunks.Add(position);
        }

        /// <summary>
        /// Lists chunks from the central chunk outward ring by ring and sends them in batches. The
        /// player's own chunk goes alone and first. Round r then takes up to 8 * r chunks in ring
        /// order, each batch sent sorted by angle to the look direction, until round reaches
        /// _subscriptionRound. What remains goes as one batch sorted by angle. With three rounds
        /// and 30 chunks, that is 8, then 16, then the last 6.
        /// </summary>
        private void RequestChunks(bool allChunks = false)
        {
            if (SkipSubscriptionChunks) return;
            List<Vector2i> loadChunks = new List<Vector2i>();
            var centralChunk = _map.CentralChunk;

            SLogger.Log(SLogger.LogComponents.Map, () => "RequestChunks _map.CentralChunk: " + _map.CentralChunk);
            SLogger.Log(SLogger.LogComponents.Map, () => "RequestChunks - MapBounds: " + ((_map.MapBounds.HasValue) ? _map.MapBounds.Value.ToString() : ""));
            
            PrepareChunkForLoading(allChunks, centralChunk, loadChunks);
            for (int o = 1; o <= _lookDistance; o++)
            {
                for (int i = -o; i < o; i++)
                {
                    PrepareChunkForLoading(allChunks, centralChunk + new Vector2i(-o, i), loadChunks);
                    PrepareChunkForLoading(allChunks, centralChunk + new Vector2i(o, -i), loadChunks);
                    PrepareChunkForLoading(allChunks, centralChunk + new Vector2i(-i, -o), loadChunks);
                    PrepareChunkForLoading(allChunks, centralChunk + new Vector2i(i, o), loadChunks);
                }
            }

            // Overflow stops the request: the state is logged, and a problem report plus
            // MaxChunksCountExceeded are sent as a Critical main-thread task.
            if (_subscribedChunksCount > _map.Size)
            {
                var reason = string.Format("max chunks count exceeded: {0} > {1}", _subscribedChunksCount, _map.Size);
                SLogger.LogError(SLogger.LogComponents.Map, reason);
                SLogger.LogError(SLogger.LogComponents.Map, "Chunks bounds: " + _map.Chunks);
                SLogger.LogError(SLogger.LogComponents.Map, "Subscribe chunks list: " + string.Join(",", loadChunks.Select(v => v.ToString()).ToArray()));
                DumpMapStateToReport();
                _threadController.AddTaskToMainThread(() =>
                {
                    ProblemReportSender.SendReportAProblem(reason);
                    OnMaxChunksCountExceeded(); 
                }, true, TaskType.Critical);
                return;
            }
            // Nothing new to request can still mean every chunk is loaded, so the loaded check
            // runs before returning.
            if (loadChunks.Count == 0)
            {
                CheckWhetherAllRequestedChunksLoaded();
                return;
            }
            // The central chunk is prepared first, so index 0 can only match the player chunk when
            // that chunk needed loading.
            if (loadChunks[0] == _playerController.ChunkPosition)
            {
                SubscribeChunks(new List<Vector2i> { loadChunks[0] });
                loadChunks.RemoveAt(0);
            }
            var playerLookDirection = _playerController.LookDirection.ToV2ByAxis(Vector3.up);
            var selectedChunks = new List<Vector2i>(_subscriptionRound*8);
            var round = 1;
            var restChunks = loadChunks
                .OrderBy(chunk => MathU.Abs(Vector2.Angle(chunk - _playerController.ChunkPosition, playerLookDirection)))
                .ToList();

            foreach (var loadChunk in loadChunks)
            {
                // With one round or none (a look distance of 2 or less), this breaks at once and
                // every chunk goes in the final sorted batch.
                if (round >= _subscriptionRound) break;
                var maxChunksInRound = 8*round;
                if (selectedChunks.Count < maxChunksInRound)
                {
                    selectedChunks.Add(loadChunk);
                    restChunks.Remove(loadChunk);
                    if (selectedChunks.Count == maxChunksInRound || restChunks.Count == 0)
                    {
                        SubscribeChunks(selectedChunks
                            .OrderBy(chunk => MathU.Abs(Vector2.Angle(chunk - _playerController.ChunkPosition, playerLookDirection)))
                            .ToList());
                        selectedChunks.Clear();
                        round++;
                    }
                }
            }

            if (restChunks.Count > 0)
            {
                SubscribeChunks(restChunks);
            }
        }

        /// <summary>
        /// Queued as a Critical main-thread task so the Clear in Destroy, which covers other task
        /// types, does not drop it.
        /// </summary>
        private void Reset()
        {
            _threadController.AddTask(() =>
            {
                _chunkletsController.IsAllInitialChunksBuilt = false;
                _subscribedChunksCount = 0;
            }, Priority.MainThread, TaskType.Critical);
        }

        /// <summary>
        /// The chunk is marked ready before ChunkReady is raised, so handlers see it as ready.
        /// </summary>
        private void SetChunk(IChunk chunk)
		{
		    _map.SetChunk(chunk);
            chunk.IsReady = true;
            OnChunkReady(chunk.Position);
        }

        /// <summary>
        /// The pending count grows by the batch size before the request is sent, so an early reply
        /// cannot push the count below zero; an empty batch sends nothing.
        /// </summary>
        private void SubscribeChunks(List<Vector2i> loadChunks)
        {
            Interlocked.Add(ref _pendingChunksCount, loadChunks.Count);
            if (loadChunks.Count > 0)
            {
                _processActionService.SubscribeChunksAction(loadChunks);
            }
            _lastSubscribingChunks = loadChunks;
        }

        private void UnsubscribeOldChunks(List<Vector2i> oldChunks, bool removeOffset = true)
        {
            // The short counter is clamped to zero when more chunks are unsubscribed than were
            // counted.
            _subscribedChunksCount -= (short) oldChunks.Count;
            _subscribedChunksCount = _subscribedChunksCount >= 0 ? _subscribedChunksCount : (short) 0;
            if (oldChunks.Count > 0)
            {
                _processActionService.UnsubscribeChunksAction(oldChunks, removeOffset);
            }
            _lastUnsubscribingChunks = oldChunks;
        }

        /// <summary>
        /// The Simple algorithm, and any distance not listed, use 0, which resubscribes on every
        /// chunk change. Distances 3 and 4 use 1, and 5 and 6 use 4, which allows a step of two
        /// chunks in a straight line.
        /// </summary>
        private void UpdateChunkRequestTriggerSizeSqr()
        {
            switch (_currentRequestChunksAlgorithm)
            {
                case RequestChunksAlgorithm.Simple:
                    _chunkRequestTriggerSizeSqr = 0;
                    break;
                default:
                    switch (_loadDistance)
                    {
                        case 2:
                            _chunkRequestTriggerSizeSqr = 0;
                            break;
                        case 3:
                        case 4:
                            _chunkRequestTriggerSizeSqr = 1;
                            break;
                        case 5:
                        case 6:
                            _chunkRequestTriggerSizeSqr = 4;
                            break;
                        default:
                            _chunkRequestTriggerSizeSqr = 0;
                            break;
                    }
                    break;
            }
        }

		/// <summary>
		/// The home point is moved into the current coordinate offset and cleared when its chunk is
		/// outside the map; null is then passed to the game object.
		/// </summary>
		private void UpdateHomePointGameObject()
		{
			Vector3? position = _map.HomePoint;
			if (position.HasValue)
			{
			    position = _toolsService.CoordinatesOffsetService.ApplyOffset(position.Value);
				Vector2i chunkPosition = Chunk.ToChunkPosition((Vector3i)position.Value);
				if (!_map.IsCorrectChunkPosition(chunkPosition))
				{
					position = null;
				}
			}
            _homePointGameObject.UpdatePosition(position);
        }

        /// <summary>
        /// Only runs on the main thread, and only reports increases. For example, chunk 10 of 49 in
        /// the 30 percent build range gives 6; if the accumulator holds 4, a diff of 2 is raised.
        /// </summary>
        private void UpdateProgressBar(int chunkIndex, int chunksCount, int percentRange)
        {
            if (!_threadController.IsMainThread) return;
            float relativeProgress = (float) chunkIndex/chunksCount;
            int newValue = (int)(percentRange*relativeProgress);
            if (newValue > _progressBarValueAccumulator)
            {
                OnProgressBarValueChanged(newValue - _progressBarValueAccumulator);
                _progressBarValueAccumulator = newValue;
            }
        }

        /// <summary>
        /// Does nothing while highlighting is disabled; otherwise it refreshes the zone when spawn
        /// chunks exist, or hides a zone still on screen, both on the main thread.
        /// </summary>
        private void UpdateSpawnZoneHighlighter()
        {
            if (!_spawnZoneHighlighter.IsEnabled) return;
            if (_map.HasSpawnChunks)
            {
                SLogger.Log(SLogger.LogComponents.Map, () => "MapController - UpdateSpawnZoneHighlighter()");
                _threadController.AddTaskToMainThread(() => _spawnZoneHighlighter.UpdateAndShow(_map));
            }
            else if (_spawnZoneHighlighter.IsDisplayed)
            {
                _threadController.AddTaskToMainThread(() => _spawnZoneHighlighter.Hide());
            }
        }
	}
}
