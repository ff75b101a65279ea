using Planet.View.Game.Windows.ListWindows.RentedChunksListWindow.ChunkListItem;

namespace Planet.View.Factory
{
    /// <summary>
    /// Pool of the rented chunk rows; each row shows its chunk's rent time and bonus mark.
    /// </summary>
    public interface IChunkListItemFactory : IListItemFactory<IChunkListItem>
    {
    }
}
