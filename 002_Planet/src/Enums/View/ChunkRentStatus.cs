/*
 * Rent states of a chunk, 0 to 5; AvailableForRent is the default.
 */
namespace Planet.Enums.View
{
    public enum ChunkRentStatus
    {
        AvailableForRent = 0,
        RentedByCurrentPlayer = 1,
        RentedByOtherPlayer = 2,
        SpawnZone = 3,
        NonRentable = 4,
        BonusChunk = 5
    }
}
