/*
 * Internal cauldron tile entity that takes metadata with an RGB integer and can reset its color.
 */
namespace Planet.Model.Singleplayer.TileEntity
{
    internal interface ISingleplayerCauldronTileEntity : ISingleplayerTileEntity
    {
        void ChangeData(int metadata, int rgb);
        void ResetColor();
    }
}
