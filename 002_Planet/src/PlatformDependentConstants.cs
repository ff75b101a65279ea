/// <summary>
/// Flags fixed per build flavour: this build is the main flavour with the store, not the
/// underground one.
/// </summary>
public static class PlatformDependentConstants
{
    public static bool IsPlanetCraft { get; } = true;

    public static bool IsUnderground { get; } = false;

    public static bool StoreEnabled { get; } = true;
}
