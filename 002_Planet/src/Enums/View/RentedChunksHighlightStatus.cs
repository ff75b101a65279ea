/*
 * Highlight toggle for rented chunks: hidden (0, the default) or shown (1).
 */
namespace Planet.Enums.View
{
    public enum RentedChunksHighlightStatus
    {
        HighlightHide = 0,
        HighlightShow = 1
    }
}
