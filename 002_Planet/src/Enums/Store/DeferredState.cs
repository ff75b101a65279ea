/*
 * Deferred purchase outcome: still deferred (0), failed (1) or processed (2).
 */
namespace Planet.Enums.Store
{
    public enum DeferredState
    {
        Deferred = 0,
        Failed = 1,
        Processed = 2
    }
}
