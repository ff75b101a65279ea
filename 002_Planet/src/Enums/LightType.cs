/*
 * Light channel kinds: sky light is 0 and block light is 1.
 */
namespace Planet.Enums
{
    public enum LightType
    {
        Sky = 0,
        Block = 1
    }
}
