/*
 * Sources of a game configuration, implicitly 0 to 4, with None first.
 */
namespace Planet.Enums
{
    public enum GameConfigurationOrigin
    {
        None,
        Downloaded,
        Cached,
        Assets,
        CodedDefaults
    }
}
