/*
 * Waiting screen reasons, implicitly 0 to 4; None is the default.
 */
namespace Planet.Enums
{
    public enum WaitingType
    {
        None,
        Connecting,
        Teleporting,
        Restoration,
        Saving
    }
}
