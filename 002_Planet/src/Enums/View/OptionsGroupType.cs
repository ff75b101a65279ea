/*
 * Options window groups with explicit values 0 to 5.
 */
namespace Planet.Enums.View
{
    public enum OptionsGroupType
    {
        ParentalControl = 0,
        Profile = 1,
        GraphicsAndSound = 2,
        Controls = 3,
        RentChunk = 4,
        TexturePack = 5
    }
}
