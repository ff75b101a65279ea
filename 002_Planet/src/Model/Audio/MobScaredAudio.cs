/*
 * Maps each listed mob type to its own container of scared sounds and returns a random clip for a
 * given type. The constructor fills the map once and nothing changes it afterwards, so
 * GetRandomSound and UnloadResources both work over the same fixed set of fifteen keys.
 */
using System.Collections.Generic;
using Planet.Enums;
using UnityEngine;

namespace Planet.Model.Audio
{
    /// <summary>
    /// Represents a scared sound for a class, implements <see cref="IMobScaredAudio"/>.
    /// </summary>
    public class MobScaredAudio : ManagedAudio, IMobScaredAudio
    {
        /// <summary>
        /// A dictionary containing audio clip containers for scared sounds.
        /// </summary>
        private readonly Dictionary<MobType, AudioClipContainer> _mobScared = new Dictionary<MobType, AudioClipContainer>(new MobTypeComparer());

        /// <summary>
        /// Default constructor.
        /// </summary>
        public MobScaredAudio()
        {
            // Dictionary.Add throws on a repeated key, so each MobType may appear only once in
            // this list. Keys are compared through MobTypeComparer rather than the default enum
            // comparison.
            _mobScared.Add(MobType.Chicken, new AudioClipContainer("Audio/chicken_scared"));
            _mobScared.Add(MobType.Pig, new AudioClipContainer("Audio/pig_scared"));
            _mobScared.Add(MobType.Cow, new AudioClipContainer("Audio/cow_scared"));
            _mobScared.Add(MobType.Sheep, new AudioClipContainer("Audio/sheep_scared"));
            _mobScared.Add(MobType.Camel, new AudioClipContainer("Audio/camel_scared"));
            // CamelBaby reuses the camel path but gets its own container instance, so it is
            // unloaded separately from the Camel one.
            _mobScared.Add(MobType.CamelBaby, new AudioClipContainer("Audio/camel_scared"));
            _mobScared.Add(MobType.Unknown, new AudioClipContainer("Audio/unknown_scared"));
            _mobScared.Add(MobType.Piglet, new AudioClipContainer("Audio/piglet_scared"));
            _mobScared.Add(MobType.Goat, new AudioClipContainer("Audio/goat_scared"));
            _mobScared.Add(MobType.OstrichBaby, new AudioClipContainer("Audio/ostrichbaby_scared"));
            _mobScared.Add(MobType.Lamb, new AudioClipContainer("Audio/lamb_scared"));
            _mobScared.Add(MobType.Calf, new AudioClipContainer("Audio/calf_scared"));
            _mobScared.Add(MobType.Goatling, new AudioClipContainer("Audio/goatling_scared"));
            _mobScared.Add(MobType.Ostrich, new AudioClipContainer("Audio/ostrich_scared"));
            _mobScared.Add(MobType.Chick, new AudioClipContainer("Audio/chick_scared"));
        }
        
        /// <inheritdoc />
        public AudioClip GetRandomSound(MobType mobType)
        {
            // A type with no entry yields null instead of falling back to the Unknown entry, so
            // callers must handle a missing clip.
            return _mobScared.ContainsKey(mobType) ? _mobScared[mobType].RandomClip : null;
        }

        /// <inheritdoc />
        public override void UnloadResources()
        {
            foreach (AudioClipContainer audioClipContainer in _mobScared.Values)
            {
                audioClipContainer.Unload();
            }
        }
    }
}
