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

        private float m_StartTime;

        private float m_PausedAt;

        public AudioClip clip { get; set; }

        public float volume { get; set; } = 1f;

        public float pitch { get; set; } = 1f;

        public bool loop { get; set; }

        public float spatialBlend { get; set; }

        public float maxDistance { get; set; } = 500f;

        // A clip that isn't looped ends once its length has passed at the source's pitch.
        public bool isPlaying => m_Playing && clip != null &&
                                 (loop || Time.realtimeSinceStartup - m_StartTime < clip.length / Mathf.Abs(pitch));

        public void Play()
        {
            m_Playing = true;
            m_StartTime = Time.realtimeSinceStartup;
        }

        public void Stop() => m_Playing = false;

        public void Pause()
        {
            m_Playing = false;
            m_PausedAt = Time.realtimeSinceStartup;
        }

        public void UnPause()
        {
            m_StartTime += Time.realtimeSinceStartup - m_PausedAt;
            m_Playing = true;
        }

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
