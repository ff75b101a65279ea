using System.Collections.Generic;
using Planet.Model.Options;
using UnityEngine;

namespace Planet.Service.Audio
{
    /// <summary>
    /// Plays sound clips on a pool of audio sources kept under one scene object: 2D sounds at the
    /// listener, positional sounds placed in the world and heard up to maxDistance. A volume left
    /// null takes the sound volume of the options, and nothing is played while sound is off.
    /// </summary>
    public class AudioService : IAudioService
    {
        private readonly IOptions _options;
        private readonly List<AudioSource> _sources = new List<AudioSource>();
        private readonly List<AudioSource> _pausedSources = new List<AudioSource>();
        private readonly List<AudioSource> _stoppedLoops = new List<AudioSource>();

        private GameObject _root;

        public AudioService(IOptions options)
        {
            _options = options;
        }

        public bool IsPlaying(AudioClip clip)
        {
            foreach (var source in _sources)
            {
                if (source.clip == clip && source.isPlaying)
                {
                    return true;
                }
            }

            return false;
        }

        public void PauseSounds()
        {
            foreach (var source in _sources)
            {
                if (source.isPlaying)
                {
                    source.Pause();
                    _pausedSources.Add(source);
                }
            }
        }

        /// <summary>
        /// Returns the length of the clip in seconds, or 0 when nothing is played.
        /// </summary>
        public float Play2DSoundAudioClip(AudioClip clip, bool isLoop = false, float? volume = null, float delay = 0f, float pitch = 1f)
        {
            return Play(clip, null, isLoop, volume, delay, pitch, 0f);
        }

        public float PlaySoundAudioClip(AudioClip clip, Vector3 position = default, bool isLoop = false, float? volume = null, float delay = 0f, float pitch = 1f, float maxDistance = 15f)
        {
            return Play(clip, position, isLoop, volume, delay, pitch, maxDistance);
        }

        /// <summary>
        /// Starts again the looping sounds that StopSounds ended.
        /// </summary>
        public void PlaySounds()
        {
            foreach (var source in _stoppedLoops)
            {
                if (source != null && source.clip != null)
                {
                    source.Play();
                }
            }

            _stoppedLoops.Clear();
        }

        public void ResumeSounds()
        {
            foreach (var source in _pausedSources)
            {
                if (source != null)
                {
                    source.UnPause();
                }
            }

            _pausedSources.Clear();
        }

        public void StopAudioClip(AudioClip clip)
        {
            foreach (var source in _sources)
            {
                if (source.clip == clip)
                {
                    source.Stop();
                }
            }
        }

        public void StopSounds()
        {
            foreach (var source in _sources)
            {
                if (source.isPlaying)
                {
                    if (source.loop)
                    {
                        _stoppedLoops.Add(source);
                    }

                    source.Stop();
                }
            }

            _pausedSources.Clear();
        }

        /// <summary>
        /// Stops every sound and drops the sources with their clips.
        /// </summary>
        public void UnloadResources()
        {
            foreach (var source in _sources)
            {
                source.Stop();
                source.clip = null;
            }

            _sources.Clear();
            _pausedSources.Clear();
            _stoppedLoops.Clear();

            if (_root != null)
            {
                Object.Destroy(_root);
                _root = null;
            }
        }

        /// <summary>
        /// Reuses a source that has finished, or adds one on its own child object so positional
        /// sounds can be placed apart.
        /// </summary>
        private AudioSource GetFreeSource()
        {
            foreach (var source in _sources)
            {
                if (!source.isPlaying && !_pausedSources.Contains(source) && !_stoppedLoops.Contains(source))
                {
                    return source;
                }
            }

            if (_root == null)
            {
                _root = new GameObject("AudioService");
            }

            var sourceObject = new GameObject("AudioSource" + _sources.Count);
            sourceObject.transform.parent = _root.transform;
            var newSource = sourceObject.AddComponent<AudioSource>();
            _sources.Add(newSource);
            return newSource;
        }

        private float Play(AudioClip clip, Vector3? position, bool isLoop, float? volume, float delay, float pitch, float maxDistance)
        {
            if (clip == null || !_options.IsSoundEnabled)
            {
                return 0f;
            }

            var source = GetFreeSource();
            source.clip = clip;
            source.loop = isLoop;
            source.volume = volume ?? _options.SoundVolume;
            source.pitch = pitch;

            if (position.HasValue)
            {
                // Fully 3D: the sound fades with distance from the listener.
                source.transform.position = position.Value;
                source.spatialBlend = 1f;
                source.maxDistance = maxDistance;
            }
            else
            {
                source.spatialBlend = 0f;
            }

            if (delay > 0f)
            {
                source.PlayDelayed(delay);
            }
            else
            {
                source.Play();
            }

            return clip.length;
        }
    }
}
