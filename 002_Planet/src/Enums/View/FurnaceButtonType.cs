/*
 * Furnace slot kinds 0 to 2; unlike the brewing buttons, Fuel is 1.
 */
namespace Planet.Enums.View
{
    public enum FurnaceButtonType
    {
        Source = 0,
        Fuel = 1,
        Result = 2
    }
}
