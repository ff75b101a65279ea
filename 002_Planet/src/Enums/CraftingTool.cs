/*
 * Where crafting happens: inventory (0, the default), workbench or furnace.
 */
namespace Planet.Enums
{
    public enum CraftingTool
    {
        Inventory = 0,
        Workbench = 1,
        Furnace = 2
    }
}
