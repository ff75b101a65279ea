/*
 * Tracks the player's rented chunks and reacts to game events around them. Server updates from the
 * event service replace the model's chunk list and bonus positions, raise Updated, and then
 * reschedule local expiry notifications; saving options also reschedules them. When the player
 * enters a new chunk, the service requests renewal of nearby bonus chunks, at most once per
 * position until Release clears the record. Building or digging on a chunk that is available for
 * rent either rents it automatically as a bonus chunk while the map's limit allows, or records a
 * rent suggestion. Release detaches every subscription made in the constructor and resets the
 * model.
 */
namespace Planet.Service.RentChunk
{
    using Planet.Controller;
    using Planet.Controller.Entity;
    using Planet.Controller.Game;
    using Planet.Enums;
    using Planet.Enums.View;
    using static Planet.Enums.LangResources;
    using Planet.Model.Map;
    using Planet.Model.RentChunk;
    using Planet.Service.Network;
    using Planet.Service.Options;
    using Planet.Service.Tools;
    using Planet.Tools;
    using Planet.Tools.Map;
    using Planet.View.Entity;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using Zenjector.Interface;

    public class RentChunkService : IRentChunkService, IReleasable
    {
        /// <summary>
        /// An exact-expiry notification is skipped when any notification already scheduled in the
        /// same pass has a delay within this many minutes of it.
        /// </summary>
        private const int MinMinutesBetweenNotifications = 30;

        /// <summary>
        /// Digging this block id never triggers an automatic rent and never raises
        /// ChunkRentSuggestion, but the suggestion is still recorded in the model.
        /// </summary>
        private const byte BedrockBlockId = 200;

        private readonly IBlockInteractionController _blockInteractionController;

        /// <summary>
        /// Bonus chunk positions already sent for renewal, so moving back and forth across chunk
        /// borders does not repeat the request. Only Release clears this list.
        /// </summary>
        private readonly List<Vector2i> _bonusChunksRequestedForRenew;

        private readonly IMap _map;

        private readonly IOptionsService _optionsService;

        private readonly IPlayerController _playerController;

        private readonly IProcessActionService _processActionService;

        private readonly IProcessEventService _processEventService;

        private readonly IRentChunkModel _rentChunkModel;

        private readonly IThreadController _threadController;

        private readonly IToolsService _toolsService;

        /// <summary>
        /// The int.MaxValue sentinel makes the first block-changing move always count as entering a
        /// new chunk.
        /// </summary>
        private Vector2i _previousPlayerChunkPosition = new Vector2i(int.MaxValue, int.MaxValue);

        public RentChunkService(
            IRentChunkModel rentChunkModel,
            IPlayerController player,
            IProcessActionService processActionService,
            IToolsService toolsService,
            IThreadController threadController,
            IProcessEventService processEventService,
            IOptionsService optionsService,
            IBlockInteractionController blockInteractionController,
            IMap map)
        {
            this._bonusChunksRequestedForRenew = new List<Vector2i>();
            this._map = map;
            this._optionsService = optionsService;
            this._threadController = threadController;
            this._playerController = player;
            this._rentChunkModel = rentChunkModel;
            this._processActionService = processActionService;
            this._toolsService = toolsService;
            this._processEventService = processEventService;
            this._blockInteractionController = blockInteractionController;
            // Every subscription made here is removed in Release. BuiltOnChunk and DigStarted both
            // lead into the same auto-rent logic.
            this._optionsService.OptionsSaved += this.OptionsServiceOnOptionsSaved;
            this._processEventService.RentedChunksUpdated += this.ProcessEventServiceOnRentedChunksUpdated;
            this._playerController.TransformChanged += this.PlayerControllerOnTransformChanged;
            this._blockInteractionController.BuiltOnChunk += this.TryAutoChunkRent;
            this._blockInteractionController.DigStarted += this.TryAutoChunkRentAfterDig;
        }

        public event Action<IRentedChunk, bool> ChunkExpiring;

        public event Action ChunkRentSuggestion;

        public event Action Updated;

        public IRentChunkModel Model
        {
            get
            {
                return this._rentChunkModel;
            }
        }

        public IList<IReleasable> Release()
        {
            // Clearing the events drops all outside subscribers before the internal handlers are
            // detached and the model is reset.
            this.Updated = null;
            this.ChunkExpiring = null;
            this.ChunkRentSuggestion = null;
            this._optionsService.OptionsSaved -= this.OptionsServiceOnOptionsSaved;
            this._processEventService.RentedChunksUpdated -= this.ProcessEventServiceOnRentedChunksUpdated;
            this._playerController.TransformChanged -= this.PlayerControllerOnTransformChanged;
            this._blockInteractionController.BuiltOnChunk -= this.TryAutoChunkRent;
            this._blockInteractionController.DigStarted -= this.TryAutoChunkRentAfterDig;
            this._bonusChunksRequestedForRenew.Clear();
            this.Model.Reset();
            return null;
        }

        public IRentedChunk GetRentedChunk(Vector2i chunkPosition)
        {
            // Returns null when no chunk is at that position. Expired chunks are still returned.
            return this._rentChunkModel.RentedChunks.FirstOrDefault(x => x.Position == chunkPosition);
        }

        public void IgnoreLastChunkRentSuggestion()
        {
            this.Model.IgnoreLastChunkRentSuggestion();
        }

        public bool IsChunkMineAndNotExpired(Vector2i position)
        {
            // Only a non-expired match counts, so a chunk that is rented but expired yields false.
            return this._rentChunkModel.RentedChunks.FirstOrDefault(x => x.Position == position && !x.IsExpired) != null;
        }

        public void UpdateRentedChunks(List<protocol.pRentedChunk> rentedChunks)
        {
            // This is a full replacement rather than a merge: a chunk missing from the server list
            // disappears from the model and from the bonus positions.
            this._rentChunkModel.RentedChunks.Clear();
            this._rentChunkModel.BonusChunksPositions.Clear();
            foreach (var rentedChunk in rentedChunks)
            {
                SLogger.Log(SLogger.LogComponents.Options, () => "title: " + rentedChunk.title + "; " + new Vector2i(rentedChunk.position.x, rentedChunk.position.z) + "; timeleft: " + rentedChunk.rent_time_left);
                var rentChunk = new RentedChunk(new Vector2i(rentedChunk.position.x, rentedChunk.position.z), rentedChunk.rent_time_left, rentedChunk.daily_rent_price, rentedChunk.title, rentedChunk.is_bonus);
                // The chunk's Expiring event is forwarded through ChunkOnExpiring, which queues it
                // for the main thread.
                rentChunk.Expiring += this.ChunkOnExpiring;
                this._rentChunkModel.RentedChunks.Add(rentChunk);
                if (rentChunk.IsBonusChunk)
                {
                    this._rentChunkModel.BonusChunksPositions.Add(rentChunk.Position);
                }
            }

            this.OnUpdated();
        }

        private void ChunkOnExpiring(IRentedChunk rentedChunk, bool expired)
        {
            // Forwarding through AddTaskToMainThread means ChunkExpiring subscribers run on the
            // thread the thread controller treats as main, whatever thread raised Expiring.
            this._threadController.AddTaskToMainThread(() => { this.OnChunkExpiring(rentedChunk, expired); });
        }

        private void OptionsServiceOnOptionsSaved()
        {
            this.UpdateChunkRentNotifications();
        }

        private void PlayerControllerOnTransformChanged(PlayerMove move)
        {
            var playerPositionInMapCoordinates = Vector3i.Unity2MapPosition(move.MoveData.WorldPosition);
            // Converts the world position to map coordinates, then to a chunk position, and
            // removes the coordinate offset so it matches the positions stored in the model.
            var playerChunkPosition = this._toolsService.CoordinatesOffsetService.RemoveOffset(Chunk.ToChunkPosition(playerPositionInMapCoordinates));
            // Moves that stay inside one block are ignored. The chunk check below runs only when a
            // block boundary is crossed.
            if (!move.ChangedBlock)
            {
                return;
            }

            if (this._previousPlayerChunkPosition != playerChunkPosition)
            {
                this._previousPlayerChunkPosition = playerChunkPosition;
                // The bounds are built around the player's chunk with the map's
                // BonusChunksRenewRadius. Each bonus chunk inside them that has not been requested
                // yet gets a single-chunk RentChunks call and is recorded, so it is requested only
                // once.
                var bonusDownloadBounds = new Bounds2i(playerChunkPosition, this._map.BonusChunksRenewRadius);
                for (int i = 0; i < this._rentChunkModel.BonusChunksPositions.Count; i++)
                {
                    Vector2i chunkPosition = this._rentChunkModel.BonusChunksPositions[i];
                    if (bonusDownloadBounds.Contains(chunkPosition) && 
                        !this._bonusChunksRequestedForRenew.Contains(chunkPosition))
                    {
                        this._processActionService.RentChunks(new List<Vector2i>() { chunkPosition }, 0, true, false);
                        this._bonusChunksRequestedForRenew.Add(chunkPosition);
                    }
                }
            }
        }

        private void ProcessEventServiceOnRentedChunksUpdated(List<protocol.pRentedChunk> rentedChunks)
        {
            // The model is refreshed and Updated raised first, because notification scheduling
            // reads Model.RentedChunks.
            this.UpdateRentedChunks(rentedChunks);
            this.UpdateChunkRentNotifications();
        }

        private void TryAutoChunkRent(IChunk chunk)
        {
            // Building passes byte.MinValue (0) as the block id, so it is never treated as a
            // bedrock dig.
            this.TryAutoChunkRentAfterDig(chunk, byte.MinValue);
        }

        private void TryAutoChunkRentAfterDig(IChunk chunk, byte blockId)
        {
            var position = this._toolsService.CoordinatesOffsetService.RemoveOffset(chunk.Position);
            // The offset is removed so the position compares with the model's positions. Chunks
            // that are already bonus chunks, or whose status is not AvailableForRent, are left
            // alone.
            if (this.Model.BonusChunksPositions.Contains(position) || chunk.RentStatus != ChunkRentStatus.AvailableForRent)
            {
                return;
            }

            // Below the bonus limit, and for any block except bedrock, the chunk is rented
            // directly with no suggestion. For example, with a limit of 3 and 2 bonus chunks, a
            // rent request is sent.
            if (this.Model.BonusChunksPositions.Count < this._map.MaxBonusChunksCount && blockId != BedrockBlockId)
            {
                this._processActionService.RentChunks(new List<Vector2i>() { position }, 0, true, false);
                return;
            }

            // Positions the player chose to ignore are never suggested again.
            if (this.Model.IgnoredChunkRentSuggestions.Contains(position))
            {
                return;
            }

            // The suggestion is recorded even for a bedrock dig, but only other blocks raise
            // ChunkRentSuggestion.
            this.Model.AddChunkRentSuggestion(chunk, position);
            if (blockId != BedrockBlockId)
            {
                this.OnChunkRentSuggestion();
            }
        }

        private void CancelChunkRentNotifications()
        {
            // Cancels every notification id saved by the previous scheduling, then stores an empty
            // list.
            foreach(var id in this._optionsService.Options.NotificationIds)
            {
                SLogger.Log(SLogger.LogComponents.Options, () => "CancelNotifications id: " + id);
                LocalNotification.CancelNotification(id);
            }

            this._optionsService.SetNotificationIds(new List<int>());
        }

        private int GenerateNotificationId()
        {
            // Keeps the low 32 bits of the current tick count, casts them to int and passes the
            // result through MathU.Abs.
            var id = MathU.Abs((int)(DateTime.Now.Ticks & 0x000000000ffffffffL));
            SLogger.Log(SLogger.LogComponents.Options, () => "Generated NotificationId: " + id);
            return id;
        }

        private void OnChunkExpiring(IRentedChunk rentedChunk, bool expired)
        {
            // The handler is copied to a local before the null check, so an unsubscribe between
            // the check and the call cannot null it.
            var handler = this.ChunkExpiring;
            if (handler != null)
            {
                handler(rentedChunk, expired);
            }
        }

        private void OnChunkRentSuggestion()
        {
            var handler = this.ChunkRentSuggestion;
            if (handler != null)
            {
                handler();
            }
        }

        private void OnUpdated()
        {
            var handler = this.Updated;
            if (handler != null)
            {
                handler();
            }
        }

        /// <summary>
        /// Rebuilds notifications from scratch. All old ones are cancelled first; if notifications
        /// are disabled, nothing new is scheduled and the id list stays empty.
        /// </summary>
        private void UpdateChunkRentNotifications()
        {
            SLogger.Log(SLogger.LogComponents.Options, () => "UpdateChunkRentNotifications!!!");
            this.CancelChunkRentNotifications();
            var idList = new List<int>();
            if (this._optionsService.Options.IsNotificationEnabled)
            {
                var added10AmNotifications = new List<int>();
                var addedExactTimeNotifications = new List<TimeSpan>();
                var now = DateTime.Now;
                // Today at 10:00 local time. Each day's 10 am reminder is offset from this value.
                var today10AmDateTime = new DateTime(now.Year, now.Month, now.Day, 10, 0, 0);
                foreach (var chunk in this.Model.RentedChunks)
                {
                    if (chunk.TimeLeft <= TimeSpan.Zero)
                    {
                        continue;
                    }

                    var date = now + chunk.TimeLeft;

                    // If a chunk expires before 10:00, the 10 am reminder on that day would come
                    // after the expiry, so the first pass skips it.
                    if (date.Hour < 10)
                    {
                        continue;
                    }

                    // Counts days from midnight today to the expiry. For example, now Monday 14:00
                    // with 30h left gives expiry Tuesday 20:00 and deltaDays 1, so the reminder
                    // fires Tuesday 10:00, 20h from now.
                    var deltaDays = (date - DateTime.Today).Days;

                    // Skips a chunk that expires today once the current hour is past 10, because
                    // today's 10 am time has already gone.
                    if (deltaDays == 0 && now.Hour > 10)
                    {
                        continue;
                    }

                    // At most one 10 am reminder is scheduled per day, however many chunks expire
                    // that day.
                    if (added10AmNotifications.Contains(deltaDays))
                    {
                        continue;
                    }

                    added10AmNotifications.Add(deltaDays);
                    var notificationTimeSpan = today10AmDateTime.AddDays(deltaDays) - now;
                    // The 10 am delay is recorded so the exact-expiry pass can skip chunks
                    // expiring within 30 minutes of it.
                    addedExactTimeNotifications.Add(notificationTimeSpan);
                    var currentNotificationId = this.GenerateNotificationId();

                    SLogger.Log(SLogger.LogComponents.Options, () => "Set 10am Notification to: " + notificationTimeSpan + " in " + (long)notificationTimeSpan.TotalMilliseconds + " with id: " + currentNotificationId);
                    idList.Add(currentNotificationId);
                    LocalNotification.SendNotification(currentNotificationId, notificationTimeSpan, "PlanetCraft", Messages.ChunkExpirationNotification);
                }

                SLogger.Log(SLogger.LogComponents.Options, () => "added 10Am Notifications count: " + added10AmNotifications.Count);
                foreach (var rentedChunk in this.Model.RentedChunks)
                {
                    if (rentedChunk.TimeLeft <= TimeSpan.Zero)
                    {
                        continue;
                    }

                    // For example, with a 10 am reminder 20h away, a chunk with 20h15m left
                    // differs by 15 minutes and is skipped, while one with 21h left is scheduled.
                    if (addedExactTimeNotifications.Any(x => MathU.Abs((float)(x.TotalMinutes - rentedChunk.TimeLeft.TotalMinutes)) < MinMinutesBetweenNotifications))
                    {
                        continue;
                    }

                    addedExactTimeNotifications.Add(rentedChunk.TimeLeft);
                    var currentNotificationId = this.GenerateNotificationId();

                    SLogger.Log(SLogger.LogComponents.Options, () => "Set Exact Notification to: " + rentedChunk.TimeLeft + " in " + (long)rentedChunk.TimeLeft.TotalMilliseconds + " with id: " + currentNotificationId);
                    idList.Add(currentNotificationId);
                    // This notification fires at the moment of expiry and uses the expired
                    // message, unlike the 10 am reminders.
                    LocalNotification.SendNotification(currentNotificationId, rentedChunk.TimeLeft, "PlanetCraft", Messages.ChunkExpiredNotification);
                }

                SLogger.Log(SLogger.LogComponents.Options, () => "Total Notifications count: " + addedExactTimeNotifications.Count);
                // These ids are what CancelChunkRentNotifications cancels on the next reschedule.
                this._optionsService.SetNotificationIds(idList);
            }
        }
    }
}
