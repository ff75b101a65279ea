/*
 * Enumerates input event kinds in the Benchmark namespace. Most are the touch controller's event
 * names prefixed with On.
 */
namespace Planet.Service.UserInput.Benchmark
{
    public enum InputEventType
    {
        OnBuild,
        OnDig,
        OnDigStart,
        OnDigStop,
        OnFlyDown,
        OnFlyModeSet,
        OnFlyUp,
        OnMove,
        OnLook,
        OnReady,
        OnSelect,
        OnSneakMode
    }
}
