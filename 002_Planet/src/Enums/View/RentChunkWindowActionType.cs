/*
 * Rent window actions: close (0) or teleport to the chunk (1).
 */
namespace Planet.Enums.View
{
    public enum RentChunkWindowActionType
    {
        Close = 0,
        TeleportToChunk = 1
    }
}
