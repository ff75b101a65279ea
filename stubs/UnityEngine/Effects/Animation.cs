// Stand-in for the Unity engine: Animation and Animator. They keep their clips, states and parameters and what
// was last played; no pose is animated and no clip advances, so clip events don't fire.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animation : Behaviour
    {
        private Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
        private AnimationState m_Playing;

        private AnimationClip m_Clip;

        // An animation of a blank placeholder prefab has the prefab's clip, whose art isn't shipped: a blank clip.
        public AnimationClip clip
        {
            get => m_Clip ?? (gameObject != null && gameObject.m_IsPlaceholder ? m_Clip = new AnimationClip {name = "Blank"} : null);
            set => m_Clip = value;
        }

        public bool isPlaying => m_Playing != null;

        // The state of the named clip; a clip that isn't shipped gets a blank state on first use.
        public AnimationState this[string name]
        {
            get
            {
                if (!m_States.TryGetValue(name, out var state)) {
                    state = new AnimationState(name);
                    m_States[name] = state;
                }
                return state;
            }
        }

        public bool Play() => clip != null && Play(clip.name);

        public bool Play(string animation)
        {
            // Returns true for any name, since a missing clip gets a blank state; Unity returns
            // false when no such clip exists.
            m_Playing = this[animation];
            m_Playing.time = 0f;
            return true;
        }

        public void CrossFade(string animation) => Play(animation);

        public AnimationState PlayQueued(string animation)
        {
            var state = this[animation];
            // Nothing is queued: when a state already plays, the call only hands back the state,
            // where Unity plays it after the others end.
            if (m_Playing == null)
                Play(animation);
            return state;
        }

        public bool IsPlaying(string name) => m_Playing != null && m_Playing.name == name;

        public void Stop() => m_Playing = null;

        public void Stop(string name)
        {
            if (IsPlaying(name))
                m_Playing = null;
        }

        public void Rewind()
        {
            foreach (var state in m_States.Values)
                state.time = 0f;
        }

        public void Rewind(string name) => this[name].time = 0f;

        public void Sample()
        {
        }

        // A copied component gets its own states (the playing one is looked up again by name).
        internal override void AfterCopy()
        {
            var states = new Dictionary<string, AnimationState>();
            foreach (var pair in m_States)
                states[pair.Key] = new AnimationState(pair.Key) {
                    wrapMode = pair.Value.wrapMode, time = pair.Value.time, speed = pair.Value.speed, layer = pair.Value.layer
                };
            m_States = states;
            if (m_Playing != null)
                m_Playing = this[m_Playing.name];
        }
    }

    public sealed class AnimationState
    {
        internal AnimationState(string name)
        {
            this.name = name;
        }

        public string name { get; }

        public WrapMode wrapMode { get; set; }

        public float time { get; set; }

        public float speed { get; set; } = 1f;

        /// <summary>
        /// Always zero, unlike Unity, which gives the clip's length.
        /// </summary>
        public float length => 0f;

        public float normalizedTime
        {
            get => length > 0f ? time / length : 0f;
            set => time = value * length;
        }

        public int layer { get; set; }
    }

    public sealed class AnimationClip : Object
    {
        private readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();

        public float length { get; set; }

        public AnimationEvent[] events => m_Events.ToArray();

        public void AddEvent(AnimationEvent evt) => m_Events.Add(evt);
    }

    public sealed class AnimationEvent
    {
        public string functionName { get; set; }

        public float time { get; set; }
    }

    public enum WrapMode
    {
        Once = 1,
        PingPong = 4,
        ClampForever = 8
    }

    public sealed class Animator : Behaviour
    {
        private Dictionary<int, object> m_Parameters = new Dictionary<int, object>();
        private Dictionary<int, int> m_PlayingByLayer = new Dictionary<int, int>();
        private Dictionary<int, float> m_LayerWeights = new Dictionary<int, float>();

        public bool isInitialized => m_GameObject != null && m_GameObject.activeInHierarchy;

        public float speed { get; set; } = 1f;

        public static int StringToHash(string name)
        {
            // FNV-1a over the UTF-16 code units, a stable hash of the name.
            unchecked {
                var hash = (int) 2166136261;
                foreach (var ch in name) {
                    hash ^= ch;
                    hash *= 16777619;
                }
                return hash;
            }
        }

        public void SetBool(string name, bool value) => m_Parameters[StringToHash(name)] = value;

        public void SetBool(int id, bool value) => m_Parameters[id] = value;

        public bool GetBool(int id) => m_Parameters.TryGetValue(id, out var v) && v is bool b && b;

        public void SetFloat(string name, float value) => m_Parameters[StringToHash(name)] = value;

        public void SetFloat(int id, float value) => m_Parameters[id] = value;

        public float GetFloat(int id) => m_Parameters.TryGetValue(id, out var v) && v is float f ? f : 0f;

        public void SetInteger(string name, int value) => m_Parameters[StringToHash(name)] = value;

        public void SetInteger(int id, int value) => m_Parameters[id] = value;

        public int GetInteger(string name) =>
            m_Parameters.TryGetValue(StringToHash(name), out var v) && v is int i ? i : 0;

        public void SetTrigger(string name) => m_Parameters[StringToHash(name)] = true;

        public void Play(string stateName) => Play(StringToHash(stateName), -1);

        public void Play(int stateNameHash) => Play(stateNameHash, -1);

        public void Play(int stateNameHash, int layer) => m_PlayingByLayer[layer < 0 ? 0 : layer] = stateNameHash;

        /// <summary>
        /// Always -1, as if no layer had that name; Unity gives the index of a named layer.
        /// </summary>
        public int GetLayerIndex(string layerName) => -1;

        public void SetLookAtWeight(float weight) => SetLookAtWeight(weight, 0f, 1f, 0f, 0.5f);

        public void SetLookAtWeight(float weight, float bodyWeight, float headWeight, float eyesWeight, float clampWeight) =>
            lookAtWeight = weight;

        public void SetLookAtPosition(Vector3 lookAtPosition) => this.lookAtPosition = lookAtPosition;

        internal float lookAtWeight { get; private set; }

        internal Vector3 lookAtPosition { get; private set; }

        public void SetLayerWeight(int layerIndex, float weight) => m_LayerWeights[layerIndex] = weight;

        internal override void AfterCopy()
        {
            m_Parameters = new Dictionary<int, object>(m_Parameters);
            m_PlayingByLayer = new Dictionary<int, int>(m_PlayingByLayer);
            m_LayerWeights = new Dictionary<int, float>(m_LayerWeights);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo(m_PlayingByLayer.TryGetValue(layerIndex, out var hash) ? hash : 0);
    }

    public struct AnimatorStateInfo
    {
        private readonly int m_Hash;

        internal AnimatorStateInfo(int hash)
        {
            m_Hash = hash;
        }

        public bool IsName(string name) => Animator.StringToHash(name) == m_Hash;

        // Nothing advances, so a played state stays at its start.
        public float normalizedTime => 0f;
    }
}
