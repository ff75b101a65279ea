/*
 * Declares the map controller contract: subscribing to and unsubscribing from chunks, building
 * chunklets, colliders and lighting, highlighting rented chunks, and reporting load progress
 * through its events. Initialize takes the player position and a maximum look radius, plus an
 * optional list of chunk positions that defaults to null. Chunk events and methods use Vector2i
 * positions, while chunklet events and collider methods use Vector3i.
 */
using System;
using System.Collections.Generic;
using Planet.Controller.Entity;
using Planet.Enums;
using Planet.Model.Map;
using Planet.Tools;
using Planet.Tools.Map;
using protocol;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Controller.Map
{
    public interface IMapController : IReleasable
    {
        event Action AllPendingChunksReceived;
        event Action<TeleportChunkLoadState> AllRequestedChunksLoaded;
        /// <summary>
        /// This has the same Action&lt;Vector3i&gt; signature as
        /// IChunkletsController.ChunkletBuilt, and VisibleStateChanged below matches that
        /// interface's event as well, so one handler method can be attached to either source.
        /// </summary>
        event Action<Vector3i> ChunkletBuilt;
        event Action ChunkletsAroundPlayerBuilt;
        event Action<Vector2i> ChunkReady;
        event Action<Vector2i> DisposedChunk;
        event Action<bool> HighlightPlayerRentedChunksChanged;
        event Action InitialBuildChunksCompleted;
        event Action MaxChunksCountExceeded;
        event Action<int> ProgressBarValueChanged;
        event Action<bool> RentedChunksInLookRadiusChanged;
        event Action<IChunk> UpdatedChunkMetadata;
        event Action<Vector3i, bool> VisibleStateChanged;

        bool EnableAutoHighlightMyChunks { get; set; }
        bool SkipSubscriptionChunks { get; set; }
        int TimeAutoHideMyChunks { get; set; }

        void CheckChunkletsBuiltAroundPlayer();
        void CheckWhetherAllRequestedChunksLoaded();
        void CheckWhetherNearbyChunksAreMine();
        void CheckWhetherRentedChunksIntoLookRadius();
        void CreateCollider(Vector3i chunkletPosition);
        void DeleteCollider(Vector3i chunkletPosition);
        void Destroy();
        void DumpMapStateToReport();
        void EnableChunkletsRenderer(bool enable);
        /// <summary>
        /// manualMode defaults to false. As with every optional parameter in these interfaces, the
        /// default is compiled into each caller, so callers must be rebuilt for a changed default
        /// to take effect.
        /// </summary>
        void HighlightPlayersRentedChunks(bool enable, bool manualMode = false);
        void InitialBuildChunklets();
        void Initialize(pMapPosition playerPosition, int maxLookRadius, List<pChunkPosition> pChunkPositions = null);
        bool IsAllChunksBuilt();
        TeleportChunkLoadState IsAllChunksLoaded();
        void JoinMap(long roomId, int modeId);
        void PreCalculateBlockPosArray();
        void ProcessConnectionLost();
        void Rebuild();
        void RebuildChunklets();
        void RebuildChunkletsForRentWindow(bool show);
        void RebuildMapLight();
        void RehighlightPlayersRentedChunks();
        void RestoreSessionProcess();
        /// <summary>
        /// The parameter is nullable, so null is a valid argument; SetHomePoint takes a nullable
        /// Vector3 in the same way.
        /// </summary>
        void SetBounds(Bounds2i? bounds);
        void SetLookRadius(int chunkletLookRadius);
        void SetPlayerController(IPlayerController playerController);
        void SetRequestChunksAlgorithm(RequestChunksAlgorithm algorithm);
        void SetSpawnZoneHighlightingEnabled(bool enabled);
        void SubscribeChunk(Vector2i chunkPosition, Action delayedSubscription, bool isTeleportToNearChunk);
        void SubscribeChunksAfterTeleport();
        /// <summary>
        /// SyncChunkPositions, SyncChunkPositionsFiltered and UnsubscribeAndDispose share one
        /// parameter list with the same defaults. A call such as SyncChunkPositions(list, true) can
        /// therefore be switched to either of the other two without changing its arguments.
        /// </summary>
        void SyncChunkPositions(List<Vector2i> oldChunkPositionsToUnsubscribe = null, bool forceRequestChunks = false, bool removePreviousOffsetForUnsubscription = false);
        void SyncChunkPositionsFiltered(List<Vector2i> oldChunkPositionsToUnsubscribe = null, bool forceRequestChunks = false, bool removePreviousOffsetForUnsubscription = false);
        void SetHomePoint(Vector3? homePoint);
        void UnsubscribeAndDispose(List<Vector2i> oldChunkPositionsToUnsubscribe = null, bool forceRequestChunks = false, bool removePreviousOffsetForUnsubscription = false);
    }
}
