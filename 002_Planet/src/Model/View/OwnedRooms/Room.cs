using Planet.Enums;
using Planet.Tools.Extensions;
using protocol;

namespace Planet.Model.View.OwnedRooms
{
    /// <summary>
    /// A room as the owned-rooms lists show it: the server's room together with who looks at it,
    /// how its owner relates to them, and whether they liked it (null when not rated).
    /// </summary>
    public class Room
    {
        public Room(pRoom room, long playerId, FriendshipStatus ownerFriendshipStatus, bool? isLiked)
        {
            PRoom = room;
            PlayerId = playerId;
            OwnerFriendshipStatus = ownerFriendshipStatus;
            IsLiked = isLiked;
        }

        public int DaysTillExpiration => PRoom.days_till_expiration;

        public GameType GameType => PRoom.game_mode.ToGameType();

        public bool? IsLiked { get; set; }

        /// <summary>
        /// The player looking at the list owns this room.
        /// </summary>
        public bool IsOwn => PRoom.owner_id == PlayerId;

        public FriendshipStatus OwnerFriendshipStatus { get; }

        public long PlayerId { get; }

        public pRoom PRoom { get; }
    }
}
