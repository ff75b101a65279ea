/*
 * A poolable view exposing its AudioSource. Play defaults to non-looping, volume 1, pitch 1 and
 * 3D, and returns a float.
 */
using Planet.Tools.Pool;
using UnityEngine;

namespace Planet.View.Audio
{
    public interface ISoundSourceView : IPoolable
    {
        AudioSource Source { get; }

        float Play(AudioClip clip, float maxDistance, bool isLoop = false, float volume = 1.0f, float pitch = 1.0f, bool is3D = true);
    }
}
