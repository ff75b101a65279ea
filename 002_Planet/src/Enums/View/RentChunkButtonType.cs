/*
 * Rent-chunk panel buttons with explicit values 0 to 4.
 */
namespace Planet.Enums.View
{
    public enum RentChunkButtonType
    {
        HighlightMyChunks = 0,
        HideHighlightingMyChunks = 1,
        RentChunk = 2,
        ChunkList = 3,
        AutohideMyChunks = 4 //Authohide MyChunks hackish logic ((
    }
}
