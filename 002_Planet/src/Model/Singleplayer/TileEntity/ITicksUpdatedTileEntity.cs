/*
 * Contract for tile entities that expose a parameterless Update method.
 */
namespace Planet.Model.Singleplayer.TileEntity
{
    public interface ITicksUpdatedTileEntity
    {
        void Update();
    }
}
