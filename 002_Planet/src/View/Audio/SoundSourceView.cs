/*
 * Wraps a pooled sound-source prefab and drives its AudioSource: the pool calls OnPutToPool to
 * silence and clear it, and Play configures the source and starts playback.
 */
using Planet.Tools.Pool;
using Planet.View.Game.Shared;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Module;
using UnityEngine;

namespace Planet.View.Audio {
    public class SoundSourceView : RuntimeInstantiatedItem, ISoundSourceView, IPoolable {
        private AudioSource _source;

        public SoundSourceView([Resource("Prefabs/SoundSource", ScenePath = "AudioPoolContainer")] TestableGameObject obj) : base(obj) {}

        public AudioSource Source {
            get {
                // The AudioSource is looked up once and then cached. Obj must be a
                // UnityGameObject, or the cast yields null and this line throws.
                return _source ?? (_source = (Obj as UnityGameObject).obj.GetComponent<AudioSource>());
            }
        }

        public void OnGetFromPool() {}

        public void OnPutToPool() {
            Source.Stop();
            Source.clip = null;
        }

        public float Play(AudioClip clip, float maxDistance, bool isLoop = false, float volume = 1, float pitch = 1, bool is3D = true) {
            Source.volume = volume;
            Source.loop = isLoop;
            Source.pitch = pitch;
            Source.clip = clip;
            Source.spatialBlend = is3D ? 1 : 0;
            Source.maxDistance = maxDistance;
            Source.Play();

            // Returns the clip's length in seconds at normal speed. Pitch is not factored in, so a
            // 4 s clip played at pitch 2 still returns 4.
            return clip.length;
        }
    }
}
