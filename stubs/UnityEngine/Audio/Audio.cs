// Stand-in for the Unity engine: audio clips, sources and the listener. They keep what is set on them and the
// play state; no sound is made.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; set; }
    }

    public sealed class AudioSource : Behaviour
    {
        private bool m_Playing;

        public AudioClip clip { get; set; }

        public float volume { get; set; } = 1f;

        public float pitch { get; set; } = 1f;

        public bool loop { get; set; }

        public float spatialBlend { get; set; }

        public float maxDistance { get; set; } = 500f;

        public bool isPlaying => m_Playing && clip != null;

        public void Play() => m_Playing = true;

        public void Stop() => m_Playing = false;

        public void Pause() => m_Playing = false;

        public void UnPause() => m_Playing = true;

        // Nothing is heard, so a delayed start starts now.
        public void PlayDelayed(float delay) => Play();

        public void PlayOneShot(AudioClip clip)
        {
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
        }
    }

    public sealed class AudioListener : Behaviour
    {
    }
}
