/*
 * Map kinds 0 to 2; Original is the default value.
 */
namespace Planet.Enums
{
    public enum MapType
    {
        Original = 0,
        Islands = 1,
        Earth = 2
    }
}
