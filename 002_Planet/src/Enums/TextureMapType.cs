/*
 * Color map kinds 0 to 3: day light, night light, grass and foliage.
 */
namespace Planet.Enums
{
    public enum TextureMapType
    {
        DayLight = 0,
        NightLight = 1,
        Grass = 2,
        Foliage = 3
    }
}
