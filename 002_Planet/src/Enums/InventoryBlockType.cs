/*
 * Inventory block shapes 0 to 3, with Other covering the rest.
 */
namespace Planet.Enums
{
    public enum InventoryBlockType
    {
        Cube = 0,
        Flat = 1,
        Stairs = 2,
        Other = 3
    }
}
