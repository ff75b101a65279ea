/*
 * Dirty states: None (0) and three dirty kinds numbered 1 to 3.
 */
namespace Planet.Enums
{
    public enum DirtyStatus
    {
        None = 0,
        PriorityDirty = 1,
        Dirty = 2,
        LightDirty = 3
    }
}
