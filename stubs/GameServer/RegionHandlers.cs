// Stand-in for the game's online server: the regions a portal offers. A room is cut into square
// regions of RegionSize chunks; the answer is the 3 x 3 regions around the player's, each with its
// centre chunk and the players standing in it. A region where no chunk has been made yet is not
// discovered (template 0); the others are the flat ground template (1).
using System.Collections.Generic;
using protocol;

namespace GameServer
{
    public static class RegionHandlers
    {
        public const int RegionSize = 8;
        public const int FlatTemplate = 1;

        public static void Register(IDictionary<pMessage.Type, Handler> handlers)
        {
            handlers[pMessage.Type.GET_MAP_REGIONS_ACTION] = GetMapRegions;
        }

        private static void GetMapRegions(Session session, pMessage message)
        {
            var player = session.Account?.Player;
            if (player == null)
            {
                session.Send(Events.ActionFailed(message.type, ActionError.UserNotLoggedIn));
                return;
            }
            var room = player.Room;
            var own = RegionOf(new ChunkKey(player.Position.chunk_position));
            var regions = new pMapRegionsEvent();
            for (var x = own.X - 1; x <= own.X + 1; x++)
            {
                for (var z = own.Z - 1; z <= own.Z + 1; z++)
                {
                    var region = new ChunkKey(x, z);
                    regions.regions.Add(new pMapRegion
                    {
                        template_id = IsDiscovered(room, region) ? FlatTemplate : 0,
                        center = new pChunkPosition { x = x * RegionSize + RegionSize / 2, z = z * RegionSize + RegionSize / 2 },
                        players_count = PlayersIn(room, region)
                    });
                }
            }
            session.Send(new pMessage
            {
                type = pMessage.Type.MAP_REGIONS_EVENT,
                map_regions_event = regions
            });
        }

        /// <summary>The region a chunk lies in (rounded down, so chunk -1 is in region -1).</summary>
        public static ChunkKey RegionOf(ChunkKey chunk)
        {
            return new ChunkKey(FloorDiv(chunk.X), FloorDiv(chunk.Z));
        }

        private static int FloorDiv(int value)
        {
            return value >= 0 ? value / RegionSize : (value + 1) / RegionSize - 1;
        }

        private static bool IsDiscovered(Room room, ChunkKey region)
        {
            foreach (var chunk in room.Chunks.Keys)
            {
                if (RegionOf(chunk).Equals(region))
                {
                    return true;
                }
            }
            return false;
        }

        private static int PlayersIn(Room room, ChunkKey region)
        {
            var count = 0;
            foreach (var other in room.Players)
            {
                if (RegionOf(new ChunkKey(other.Position.chunk_position)).Equals(region))
                {
                    count++;
                }
            }
            return count;
        }
    }
}
