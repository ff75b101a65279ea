/*
 * Armor slots numbered 0 to 3, so each one casts to an index into a four-element array.
 */
namespace Planet.Enums
{
    public enum ArmorType
    {
        Helmet = 0,
        ChestPlate = 1,
        Leggins = 2,
        Boots = 3
    }
}
