/*
 * Chunk list window actions with explicit, gapless values 0 to 7; Close is the default.
 */
namespace Planet.Enums.View
{
    public enum RentedChunksListWindowActionType
    {
        Close = 0,
        RenewChunkRent = 1,
        RentAllClicked = 2,
        SetChunkTitle = 3,
        TeleportToChunk = 4,
        RemoveChunkRent = 5,
        RentChunkClicked = 6,
        GoToStore = 7,
    }
}
