/*
 * Brewing window slot kinds; Fuel is 4, so 2 and 3 are unnamed.
 */
namespace Planet.Enums.View
{
    public enum BrewingButtonType
    {
        Source = 0,
        Result = 1,
        Fuel = 4
    }
}
