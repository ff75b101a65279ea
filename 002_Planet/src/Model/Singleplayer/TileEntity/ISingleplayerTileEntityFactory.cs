/*
 * Releasable factory that creates a singleplayer tile entity from a name string.
 */
using Zenjector.Interface;

namespace Planet.Model.Singleplayer.TileEntity
{
    public interface ISingleplayerTileEntityFactory : IReleasable
    {
        ISingleplayerTileEntity CreateTileEntity(string name);
    }
}
