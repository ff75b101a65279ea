/*
 * Runs the client side of a teleport. Each TeleportTo* method calls StartTeleport, which freezes
 * the player, mutes audio, shows the spinner, hooks map chunk loading and sets IsTeleporting. It
 * then sends the request through the action service. Server results arrive from the event service.
 * A failure undoes every StartTeleport step and raises TeleportFailed. A success only clears
 * SkipSubscriptionChunks and raises TeleportSucceeded, and IsTeleporting stays true until
 * FinishTeleport. Chunk-load notifications are relayed as AllRequestedChunksLoaded. A spinner
 * interruption or a remote logout leads to InterruptTeleport.
 */
using System;
using System.Collections.Generic;
using Planet.Ads;
using Planet.Controller;
using Planet.Controller.Audio;
using Planet.Controller.Entity;
using Planet.Controller.Map;
using Planet.Controller.Shared.Spinner;
using Planet.Enums;
using Planet.Model.Options;
using Planet.Scripts.Enums.View;
using Planet.Service.Network;
using Planet.Tools;
using Planet.Tools.Map;
using protocol;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.Service.Map
{
    public class TeleportService : ITeleportService, IReleasable
    {
        private readonly IAdsManager _adsManager;
        private readonly IAudioController _audioController;
        private readonly IOptions _options;
        private readonly IPlayerController _playerController;
        private readonly IProcessEventService _processEventService;
        private readonly ISpinnerController _spinnerController;
        private readonly IThreadController _threadController;
        /// <summary>
        /// Not readonly because Release sets these to null.
        /// </summary>
        private IMapController _mapController;
        private IProcessActionService _processActionService;

        public TeleportService(
            IProcessEventService processEventService,
            IProcessActionService processActionService,
            IMapController mapController,
            IOptions options,
            IAudioController audioController,
            ISpinnerController spinnerController,
            IThreadController threadController,
            IAdsManager adsManager,
            IPlayerController playerController)
        {
            _processEventService = processEventService;
            _processActionService = processActionService;
            _mapController = mapController;
            _options = options;
            _audioController = audioController;
            _spinnerController = spinnerController;
            _threadController = threadController;
            _adsManager = adsManager;
            _playerController = playerController;

            _spinnerController.Interrupted                  += SpinnerControllerOnInterrupted;
            processEventService.TeleportFailed              += ProcessEventServiceOnTeleportFailed;
            processEventService.TeleportSucceeded           += ProcessEventServiceOnTeleportSucceeded;
            processEventService.RemoteLogout                += ProcessEventServiceOnRemoteLogout;
        }

        public event Action<TeleportChunkLoadState> AllRequestedChunksLoaded;
        public event Action<ActionError> TeleportFailed;
        public event Action<pMapPosition> TeleportSucceeded;

        public bool IsTeleporting
        {
            get; private set;
        }

        /// <summary>
        /// Returns null, so there are no dependent releasables. After this, any TeleportTo* call
        /// dereferences the nulled _mapController.
        /// </summary>
        public IList<IReleasable> Release()
        {
            _spinnerController.Interrupted                  -= SpinnerControllerOnInterrupted;
            _processEventService.TeleportFailed             -= ProcessEventServiceOnTeleportFailed;
            _processEventService.TeleportSucceeded          -= ProcessEventServiceOnTeleportSucceeded;
            _processEventService.RemoteLogout               -= ProcessEventServiceOnRemoteLogout;

            _processActionService                            = null;
            _mapController                                  = null;

            return null;
        }

        /// <summary>
        /// Ends a successful teleport by detaching the chunk handler and clearing the flags. It
        /// does not re-enable the player or audio and does not close the spinner.
        /// </summary>
        public void FinishTeleport()
        {
            _mapController.AllRequestedChunksLoaded         -= MapControllerOnAllRequestedChunksLoaded;
            IsTeleporting                                    = false;
            _mapController.SkipSubscriptionChunks           = false;
        }

        /// <summary>
        /// Runs the action only while AllRequestedChunksLoaded has no handlers. If the action
        /// subscribes, repeated calls add at most one subscription.
        /// </summary>
        public void ForceSubscribe(Action action)
        {
            if (AllRequestedChunksLoaded == null)
            {
                action.Invoke();
            }
        }

        public void TeleportToChunk(Vector2i chunkPos, bool ignoreTimeLimit = false)
        {
            // StartTeleport comes first so the chunk-load handler is attached before the request
            // goes out.
            StartTeleport();
            _processActionService.TeleportAction(chunkPos, ignoreTimeLimit);
        }

        public void TeleportToNearestRentableChunk(bool ignoreTimeLimit = false)
        {
            // Set before the game-type check, so it is also set on the failure path.
            _adsManager.SkipDisplayingFullscreenAd = true;

            // In OwnedRooms nothing is sent to the server, and the failure is produced locally
            // with NotRentableChunk.
            if (_options.LastGameType == GameType.OwnedRooms)
            {
                FailTeleport($"Try to teleport to nearest rentable chunk");
                return;
            }

            StartTeleport();
            _processActionService.TeleportAction(ignoreTimeLimit, true);
        }

        public void TeleportToPlayer(long playerId, bool ignoreTimeLimit = false)
        {
            StartTeleport();
            _processActionService.TeleportAction(playerId, ignoreTimeLimit);
        }

        public void TeleportToSpawn(bool ignoreTimeLimit = false)
        {
            StartTeleport();
            // TeleportAction overloads are picked by argument list: chunk position, player id,
            // (bool, true) for the nearest rentable chunk, or a single bool for spawn.
            _processActionService.TeleportAction(ignoreTimeLimit);
        }

        private void MapControllerOnAllRequestedChunksLoaded(TeleportChunkLoadState teleportChunkLoadState)
        {
            // Both the first-chunk and all-chunks states are forwarded. NotAllChunksLoaded throws
            // inside the map controller's event raise.
            switch (teleportChunkLoadState)
            {
                case TeleportChunkLoadState.AllChunkLoaded:
                case TeleportChunkLoadState.FirstChunkLoaded:
                    OnAllRequestedChunksLoaded(teleportChunkLoadState);
                    break;
                case TeleportChunkLoadState.NotAllChunksLoaded:
                    throw new NotSupportedException(nameof(teleportChunkLoadState));
                default:
                    throw new ArgumentOutOfRangeException(nameof(teleportChunkLoadState));
            }
        }

        private void ProcessEventServiceOnRemoteLogout(pRemoteLogoutReason remoteLogoutReason)
        {
            InterruptTeleport();
        }

        /// <summary>
        /// Reverses each StartTeleport step (audio, chunk handler, player, flags, spinner) before
        /// telling listeners, so they see a usable player.
        /// </summary>
        private void ProcessEventServiceOnTeleportFailed(ActionError actionError)
        {
            _audioController.Enabled                        = true;
            _mapController.AllRequestedChunksLoaded         -= MapControllerOnAllRequestedChunksLoaded;
            _playerController.Enabled                       = true;
            IsTeleporting                                   = false;
            _mapController.SkipSubscriptionChunks           = false;
            _spinnerController.Close(SpinnerPriority.None);
            OnTeleportFailed(actionError);
        }

        private void ProcessEventServiceOnTeleportSucceeded(pMapPosition pMapPosition)
        {
            // Success leaves IsTeleporting true and the chunk handler attached; FinishTeleport
            // clears them later.
            _mapController.SkipSubscriptionChunks = false;
            TeleportSucceeded?.Invoke(pMapPosition);
        }

        private void SpinnerControllerOnInterrupted(WaitingType waitingType)
        {
            InterruptTeleport();
        }

        protected virtual void OnAllRequestedChunksLoaded(TeleportChunkLoadState teleportChunkLoadState)
        {
            AllRequestedChunksLoaded?.Invoke(teleportChunkLoadState);
        }

        protected virtual void OnTeleportFailed(ActionError actionError)
        {
            TeleportFailed?.Invoke(actionError);
        }

        /// <summary>
        /// Takes the same start-then-fail path as a server rejection. TeleportFailed fires later on
        /// the main thread, not inside the calling method.
        /// </summary>
        private void FailTeleport(string text)
        {
            SLogger.LogError(text, true);

            StartTeleport();
            _threadController.AddTask(() =>
            {
                ProcessEventServiceOnTeleportFailed(ActionError.NotRentableChunk);
            }, Enums.Thread.Priority.MainThread);
        }

        /// <summary>
        /// Unlike a failure, this does not re-enable the player, close the spinner or raise
        /// TeleportFailed.
        /// </summary>
        private void InterruptTeleport()
        {
            _audioController.Enabled = true;
            IsTeleporting = false;

            // Guarded because Release sets _mapController to null.
            if (_mapController != null)
            {
                _mapController.SkipSubscriptionChunks = false;
                _mapController.AllRequestedChunksLoaded         -= MapControllerOnAllRequestedChunksLoaded;
            }
        }

        private void StartTeleport()
        {
            _playerController.Stop();
            _playerController.Enabled = false;

            _audioController.Enabled = false;
            // Each call adds another subscription; only the failure, finish and interrupt paths
            // remove it.
            _mapController.AllRequestedChunksLoaded += MapControllerOnAllRequestedChunksLoaded;
            // If the spinner is interrupted, SpinnerControllerOnInterrupted runs
            // InterruptTeleport.
            _spinnerController.Show(WaitingType.Teleporting, waitingSeconds: 3);

            IsTeleporting = true;
            _mapController.SkipSubscriptionChunks = true;
        }
    }
}
