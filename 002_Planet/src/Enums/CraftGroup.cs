/*
 * Crafting groups 0 to 5; None is last, so the default value is Block.
 */
namespace Planet.Enums
{
    public enum CraftGroup
    {
        Block = 0,
        Tool = 1,
        Armor = 2,
        Food = 3,
        Other = 4,
        None = 5
    }
}
