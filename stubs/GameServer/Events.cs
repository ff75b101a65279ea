// Stand-in for the game's online server: builds the event messages it sends (pMessage with its
// type and the one matching field filled in).
using protocol;

namespace GameServer
{
    public static class Events
    {
        public static pMessage ActionFailed(pMessage.Type actionType, ActionError error)
        {
            return new pMessage
            {
                type = pMessage.Type.ACTION_FAILED_EVENT,
                action_failed_event = new pActionFailedEvent { action_type = (int) actionType, error_code = error }
            };
        }

        public static pMessage ActionSucceeded(pMessage.Type actionType)
        {
            return new pMessage
            {
                type = pMessage.Type.ACTION_SUCCEEDED_EVENT,
                action_succeeded_event = new pActionSucceededEvent { action_type = (int) actionType }
            };
        }

        public static pMessage UserAccountUpdated(Account account)
        {
            return new pMessage
            {
                type = pMessage.Type.USER_ACCOUNT_UPDATED_EVENT,
                user_account_updated_event = new pUserAccountUpdatedEvent { user_account = account.ToUserAccount() }
            };
        }

        public static pMessage PlayerUpdated(Player player)
        {
            return new pMessage
            {
                type = pMessage.Type.PLAYER_UPDATED_EVENT,
                player_updated_event = new pPlayerUpdatedEvent { player = player.ToPlayer() }
            };
        }

        public static pMessage PlayerRemoved(Player player)
        {
            return new pMessage
            {
                type = pMessage.Type.PLAYER_REMOVED_EVENT,
                player_removed_event = new pPlayerRemovedEvent { user_id = player.Account.Id }
            };
        }

        public static pMessage PlayerMoved(Player player, long time, int duration, bool isInstant)
        {
            return new pMessage
            {
                type = pMessage.Type.PLAYER_MOVE_EVENT,
                player_move_event = new pPlayerMoveEvent
                {
                    user_id = player.Account.Id,
                    player_position = Player.Copy(player.Position),
                    time = time,
                    duration = duration,
                    is_instant = isInstant
                }
            };
        }

        public static pMessage PutBlock(ChunkKey chunk, int index, byte type, byte data, long userId)
        {
            return new pMessage
            {
                type = pMessage.Type.PUT_BLOCK_EVENT,
                put_block_event = new pPutBlockEvent
                {
                    chunk_position = chunk.ToChunkPosition(),
                    block_index = index,
                    block_tdl = type | data << 16,
                    user_id = userId
                }
            };
        }
    }
}
