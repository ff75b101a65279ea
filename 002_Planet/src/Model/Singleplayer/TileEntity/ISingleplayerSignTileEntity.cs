/*
 * Sign tile entity with a title string set through SetTitle.
 */
namespace Planet.Model.Singleplayer.TileEntity
{
    public interface ISingleplayerSignTileEntity : ISingleplayerTileEntity
    {
        string Title { get; }
        void SetTitle(string title);
    }
}
