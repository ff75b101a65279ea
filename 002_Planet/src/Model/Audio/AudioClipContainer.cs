/*
 * Loads either one AudioClip or a numbered series of clips from Unity's Resources on demand, and
 * returns that single clip or a random one from the series. The constructors only build resource
 * paths. Nothing is loaded until RandomClip finds the container not Ready and calls Load. Load
 * picks a private single or multi holder depending on how many paths there are and fills it.
 * Unload drops the holder's references, so the next RandomClip loads again.
 */
using System;
using Planet.Tools;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Planet.Model.Audio
{
    public class AudioClipContainer
    {
        private readonly string[] _audioNames;
        private readonly string _delimiter;
        private readonly string _parentPath;

        /// <summary>
        /// Null until the first Load; each Load replaces it with a fresh holder.
        /// </summary>
        private IAudioContainer _currentAudioContainer;

        /// <summary>
        /// The empty parent and delimiter make the load path exactly clipPath.
        /// </summary>
        public AudioClipContainer(string clipPath)
        {
            _delimiter = string.Empty;
            _parentPath = string.Empty;
            _audioNames = new[] { clipPath };
        }

        /// <summary>
        /// Example: ("Audio", 3, "zombie_attack") yields the paths Audio/zombie_attack1,
        /// Audio/zombie_attack2 and Audio/zombie_attack3.
        /// </summary>
        public AudioClipContainer(string parentPath, int count, string audioName) : this(parentPath, "/", count, audioName)
        {
        }

        private AudioClipContainer(string parentPath, string delimiter, int count, string audioName)
        {
            _delimiter = delimiter;
            _parentPath = parentPath;
            _audioNames = new string[count];

            // Suffixes start at 1, so slot i-1 holds suffix i; a count of 0 leaves the array
            // empty.
            for (var i = 1; i <= count; i++)
                _audioNames[i - 1] = audioName + i;
        }

        public AudioClip RandomClip
        {
            get
            {
                // If a single clip loaded as null, Ready stays false and every read calls Load
                // again.
                if (!Ready)
                    Load();

                return _currentAudioContainer.GetClip();
            }
        }

        public bool Ready => _currentAudioContainer != null && _currentAudioContainer.Ready;

        public void Load()
        {
            // RandomClip calls Load only when not Ready, so this throw is reached only by a direct
            // outside call.
            if (Ready)
                throw new Exception("Don't invoke Load method twice");

            var index = 0;

            // One name, or none when count is 0, gets the single holder. With no names that holder
            // receives no clip and stays not Ready.
            if (_audioNames.Length > 1)
                _currentAudioContainer = new MultiAudioClipContainer(_audioNames.Length);
            else
                _currentAudioContainer = new SingleAudioClipContainer();

            foreach (var audioName in _audioNames)
                _currentAudioContainer.AddClip(
                    Resources.Load<AudioClip>(_parentPath + _delimiter + audioName),
                    index++);
        }

        public void Unload()
        {
            if (Ready)
                _currentAudioContainer.Unload();
        }

        /// <summary>
        /// A null or empty array gives null; otherwise the pick is handed to Tools.GetRandomItem.
        /// </summary>
        private static AudioClip GetRandomSound(AudioClip[] sounds)
        {
            if (sounds == null || sounds.Length == 0)
                return null;

            return Tools.Tools.GetRandomItem(sounds);
        }

        private class MultiAudioClipContainer : IAudioContainer
        {
            private AudioClip[] _audioClips;

            public MultiAudioClipContainer(int count)
            {
                _audioClips = new AudioClip[count];
            }

            /// <summary>
            /// True from construction until Unload, even when some slots hold null clips.
            /// </summary>
            public bool Ready => _audioClips != null;

            public void AddClip(AudioClip clip, int index)
            {
                _audioClips[index] = clip;
            }

            public AudioClip GetClip()
            {
                return GetRandomSound(_audioClips);
            }

            public void Unload()
            {
                _audioClips = null;
            }
        }

        private class SingleAudioClipContainer : IAudioContainer
        {
            private AudioClip _audioClip;

            /// <summary>
            /// True only once a non-null clip has been stored.
            /// </summary>
            public bool Ready => _audioClip != null;

            public void AddClip(AudioClip clip, int index)
            {
                _audioClip = clip;
            }

            public AudioClip GetClip()
            {
                return _audioClip;
            }

            public void Unload()
            {
                _audioClip = null;
            }
        }
    }
}
