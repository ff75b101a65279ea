/*
 * Applies the room state the server sends for a room. Processing first updates the room, then
 * chooses between a rejoin and a fresh join based on the subscribed chunks. After that it applies
 * a fixed part of day and the weather, but only when those optional fields are flagged as
 * specified. ToString builds a log line piece by piece from whichever parts are present.
 */
namespace Planet.Model.Network.Protobuf.Event
{
    using System.Text;

    using Planet.Service.Network;
    using Planet.Tools.Map;

    using protocol;

    public class RoomDataEvent : ProtoEvent
    {
        private readonly pRoomDataEvent _event;

        protected override pMessage.Type EventType
        {
            get
            {
                return pMessage.Type.ROOM_DATA_EVENT;
            }
        }

        public override bool Logging
        {
            get
            {
                return true;
            }
        }

        public RoomDataEvent(pMessage message) : base(message)
        {
            if (message.room_data_event != null)
            {
                _event = message.room_data_event;
            }
        }

        public override void ProcessEvent(IProcessEventService processEventService)
        {
            // Without a room, the player and chunk handling is skipped as well, even if those
            // fields are present.
            if (_event.room != null)
            {
                // The room update comes before any join handling, and the player passed here may
                // be null.
                processEventService.ProcessRoomUpdatedEvent(_event.room, _event.player);
                if (_event.player != null)
                {
                    // Non-empty subscribed chunks mean a rejoin: a player with 3 chunks calls
                    // ProcessMapRejoinedEvent, while a player with a null or empty list calls
                    // ProcessJoinMapSucceeded.
                    if (_event.subscribed_chunks != null
                        && _event.subscribed_chunks.Count > 0)
                    {
                        processEventService.ProcessMapRejoinedEvent(
                            _event.player,
                            _event.subscribed_chunks);
                    }
                    else
                    {
                        processEventService.ProcessJoinMapSucceeded(_event.player);
                    }
                }
            }

            // The Specified flags distinguish an omitted optional field from one that holds its
            // default value; when a field is omitted, its handler is not called.
            if (_event.fixed_part_of_daySpecified)
            {
                processEventService.ProcessFixedPartOfDay(_event.fixed_part_of_day);
            }

            if (_event.weatherSpecified)
            {
                processEventService.ProcessWeatherUpdatedEvent(_event.weather);
            }
        }

        public override string ToString()
        {
            var stringBuilder = new StringBuilder(string.Format("{0}: [", EventType));
            if (_event.player != null)
            {
                // The stored position goes to world coordinates, then to map coordinates, then to
                // the chunk containing it, so only the chunk is printed.
                stringBuilder.Append(
                    string.Format(
                        "player_position:{0}, ",
                        Model.Map.Chunk.ToChunkPosition(Vector3i.Unity2MapPosition(Model.Map.Chunk.ToWorldPosition(_event.player.position)))));
            }

            if (_event.weatherSpecified)
            {
                stringBuilder.Append(string.Format("weatherstate:{0}, ", _event.weather));
            }

            if (_event.room != null)
            {
                stringBuilder.Append(
                    string.Format(
                        "{0}: [game_mode: {1}, max_bonus_chunks: {2}, bonus_chunks_scan_radius: {3}]",
                        EventType,
                        _event.room.game_mode,
                        _event.room.max_bonus_chunks,
                        _event.room.bonus_chunks_scan_radius));
            }

            if (_event.subscribed_chunks.Count > 0)
            {
                // Chunks are joined as "x,z" pairs, e.g. two chunks give "1,2 ; 3,4".
                var subscribed_chunks = string.Join(
                    " ; ",
                    _event.subscribed_chunks.ConvertAll(
                            (chunk) => string.Format("{0},{1}", chunk.x, chunk.z))
                        .ToArray());

                stringBuilder.Append(string.Format("subscribed_chunks:{0}, ", subscribed_chunks));
            }

            return stringBuilder.ToString();
        }
    }
}
