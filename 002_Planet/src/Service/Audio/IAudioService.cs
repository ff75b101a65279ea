/*
 * Audio playback contract. It plays clips in 2D or at a position, with looping, a volume that
 * defaults to null, delay and pitch. Positional playback also takes a maximum distance of 15 by
 * default, and both play methods return a float. It also pauses, resumes, stops and unloads
 * sounds.
 */
using UnityEngine;

namespace Planet.Service.Audio
{
    public interface IAudioService
    {
        bool IsPlaying (AudioClip clip);
        void PauseSounds ();

        float Play2DSoundAudioClip (AudioClip clip, bool isLoop = false, float? volume = null, float delay = 0f,
            float pitch = 1f);

        float PlaySoundAudioClip (AudioClip clip, Vector3 position = default, bool isLoop = false, float? volume = null,
            float delay = 0f, float pitch = 1f, float maxDistance = 15f);

        void PlaySounds ();
        void ResumeSounds ();
        void StopAudioClip (AudioClip clip);
        void StopSounds ();

        void UnloadResources ();
    }
}
