/*
 * Maps mob types to clip containers for attack sounds and returns a random clip for the requested
 * type. The constructor builds containers with only their paths set, so clips load the first time
 * a type is asked for. Several mob types share one container instance.
 */
using System.Collections.Generic;
using Planet.Enums;
using UnityEngine;
using Zenject;

namespace Planet.Model.Audio
{
    public class MobAttackAudio : ManagedAudio, IMobAttackAudio
    {
        private readonly Dictionary<MobType, AudioClipContainer> _mobAttack =
            new Dictionary<MobType, AudioClipContainer>(new MobTypeComparer());

        public MobAttackAudio()
        {
            // Shared by five mob types, so the first attack by any of them loads the three clips
            // for all five.
            var audioClipContainer = new AudioClipContainer("Audio", 3, "zombie_attack");
            _mobAttack.Add(MobType.Zombie, audioClipContainer);
            _mobAttack.Add(MobType.ZombieBaby, audioClipContainer);
            _mobAttack.Add(MobType.ZombiePigman, audioClipContainer);
            _mobAttack.Add(MobType.ZombiePigmanBaby, audioClipContainer);
            _mobAttack.Add(MobType.Creeper, audioClipContainer);

            // Wolf and Wolfling share one fixed clip loaded from this exact path.
            var wolfAudioContainer = new AudioClipContainer("Audio/Wolf/Attack/WolfAttack");
            _mobAttack.Add(MobType.Wolf, wolfAudioContainer);
            _mobAttack.Add(MobType.Wolfling, wolfAudioContainer);

            // A single-path container returns the same clip on every request.
            _mobAttack.Add(MobType.IronGolem, new AudioClipContainer("Audio/irongolem_attack"));
            _mobAttack.Add(MobType.Spider, new AudioClipContainer("Audio", 2, "spider_attack"));
            _mobAttack.Add(MobType.Slime, new AudioClipContainer("Audio", 2, "slime_attack"));
            _mobAttack.Add(MobType.MagmaCube, new AudioClipContainer("Audio", 2, "magmacube_attack"));
            // Four clips named S1 to S4 under Audio/Enderman/Scream.
            _mobAttack.Add(MobType.Enderman, new AudioClipContainer("Audio/Enderman/Scream", 4, "S"));
            _mobAttack.Add(MobType.Scorpion, new AudioClipContainer("Audio", 3, "scorpion_attack"));
            _mobAttack.Add(MobType.Blaze, new AudioClipContainer("Audio", 3, "blaze_attack"));
            _mobAttack.Add(MobType.Silverfish, new AudioClipContainer("Audio", 2, "silverfish_attack"));
        }

        /// <summary>
        /// Mob types with no entry, such as Pig, get null.
        /// </summary>
        public AudioClip GetRandomSound(MobType mobType)
        {
            if (_mobAttack.ContainsKey(mobType))
                return _mobAttack[mobType].RandomClip;

            return null;
        }

        /// <summary>
        /// A container shared by several keys is visited once per key. Later Unload calls on it do
        /// nothing because it is no longer Ready.
        /// </summary>
        public override void UnloadResources()
        {
            foreach (var container in _mobAttack.Values)
            {
                container.Unload();
            }
        }
    }
}
