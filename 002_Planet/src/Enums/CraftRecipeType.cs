/*
 * Two recipe kinds; Simple is 0 and therefore the default value.
 */
namespace Planet.Enums
{
    public enum CraftRecipeType
    {
        Simple = 0,
        All = 1
    }
}
