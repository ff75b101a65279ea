/*
 * Tile entity kinds 0 to 6, with None last at 7.
 */
namespace Planet.Enums
{
    public enum TileEntityType
    {
        Chest = 0,
        Furnace = 1,
        Brewing = 2,
        Cauldron = 3,
        Sign = 4,
        Dropper = 5,
        Dispenser = 6,
        None = 7
    }
}
