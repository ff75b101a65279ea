/*
 * Declares paired Open and Close calls for a singleplayer tile entity. Open also receives the
 * protocol pBlockEntity message.
 */
using Planet.Model.Singleplayer.TileEntity;
using protocol;
using Zenjector.Attributes;
using Zenjector.Interface;

namespace Planet.Service.Singleplayer.TileEntityProcessor
{
    [Wrappable]
    public interface ITileEntityProcessor : IReleasable
    {
        void Close(ISingleplayerTileEntity tileEntity);

        void Open(ISingleplayerTileEntity tileEntity, pBlockEntity pBlockEntity);
    }
}
