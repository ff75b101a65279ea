/*
 * Inventory tile entity for brewing that exposes its fuel level and progress.
 */
namespace Planet.Model.Singleplayer.TileEntity
{
    public interface ISingleplayerBrewingStandTileEntity : ISingleplayerTileEntityInventory
    {
        float BrewingFuelLevel { get; }
        int BrewingProgress { get; }
    }
}
