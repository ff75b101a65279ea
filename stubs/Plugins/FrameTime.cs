// Part of the plug-in stand-ins: this frame's time step before the engine's time scale, for tweens that run
// independently of it.
using UnityEngine;

internal static class FrameTime
{
    public static float Unscaled => Time.timeScale > 0f ? Time.deltaTime / Time.timeScale : 0f;
}
