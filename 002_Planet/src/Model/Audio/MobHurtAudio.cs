/*
 * Maps mob types to clip containers for hurt sounds and returns a random clip for the requested
 * type, or null for unmapped types. The constructor only sets paths, and each container loads on
 * its first request. Adult and baby zombie types, ocelots and wolves each share one container
 * between several keys. UnloadResources releases the clips of all containers.
 */
using System.Collections.Generic;
using Planet.Enums;
using UnityEngine;
using Zenject;

namespace Planet.Model.Audio
{
    public class MobHurtAudio : ManagedAudio, IMobHurtAudio
    {
        private readonly Dictionary<MobType, AudioClipContainer> _mobHurt =
            new Dictionary<MobType, AudioClipContainer>(new MobTypeComparer());

        public MobHurtAudio()
        {
            // Creeper and ZombiePigman reuse the zombie's five hurt clips.
            var zombieAudioClipContainer = new AudioClipContainer("Audio", 5, "zombie_hurt");
            _mobHurt.Add(MobType.Zombie, zombieAudioClipContainer);
            _mobHurt.Add(MobType.ZombiePigman, zombieAudioClipContainer);
            _mobHurt.Add(MobType.Creeper, zombieAudioClipContainer);

            // Six baby clips, a different count from the adult series.
            var zombieBabyAudioClipContainer = new AudioClipContainer("Audio", 6, "zombie_baby_hurt");
            _mobHurt.Add(MobType.ZombieBaby, zombieBabyAudioClipContainer);
            _mobHurt.Add(MobType.ZombiePigmanBaby, zombieBabyAudioClipContainer);

            // Seven clips, WitchHurt1 to WitchHurt7, under Audio/Witch/Hurt.
            _mobHurt.Add(MobType.Witch, new AudioClipContainer("Audio/Witch/Hurt", 7, "WitchHurt"));
            _mobHurt.Add(MobType.Rabbit, new AudioClipContainer("Audio", 4, "rabbit_hurt"));

            var ocelotAudioClipContainer = new AudioClipContainer("Audio/Ocelot/Hurt", 4, "OcelotHurt");
            _mobHurt.Add(MobType.Ocelot, ocelotAudioClipContainer);
            _mobHurt.Add(MobType.OcelotKitten, ocelotAudioClipContainer);

            _mobHurt.Add(MobType.Scorpion, new AudioClipContainer("Audio", 4, "scorpion_hurt"));

            var wolfAudioClipContainer = new AudioClipContainer("Audio/Wolf/Hurt", 2, "WolfHurt");
            _mobHurt.Add(MobType.Wolf, wolfAudioClipContainer);
            _mobHurt.Add(MobType.Wolfling, wolfAudioClipContainer);

            _mobHurt.Add(MobType.Skeleton, new AudioClipContainer("Audio", 2, "skeleton_hurt"));
            // Four clips named h1 to h4 under Audio/Enderman/Hit.
            _mobHurt.Add(MobType.Enderman, new AudioClipContainer("Audio/Enderman/Hit", 4, "h"));
            _mobHurt.Add(MobType.Spider, new AudioClipContainer("Audio", 4, "spider_hurt"));
            // Ghast, Blaze, IronGolem, Slime and MagmaCube each use one fixed clip.
            _mobHurt.Add(MobType.Ghast, new AudioClipContainer("Audio/Ghast/GhastHit"));
            _mobHurt.Add(MobType.Blaze, new AudioClipContainer("Audio/blaze_hurt"));
            _mobHurt.Add(MobType.IronGolem, new AudioClipContainer("Audio/irongolem_hurt"));
            _mobHurt.Add(MobType.Slime, new AudioClipContainer("Audio/slime_hurt"));
            _mobHurt.Add(MobType.MagmaCube, new AudioClipContainer("Audio/magmacube_hurt"));
            _mobHurt.Add(MobType.Silverfish, new AudioClipContainer("Audio", 3, "silverfish_hurt"));
        }

        /// <summary>
        /// Returns null for types without an entry, such as Cow.
        /// </summary>
        public AudioClip GetRandomSound(MobType mobType)
        {
            if (_mobHurt.ContainsKey(mobType))
                return _mobHurt[mobType].RandomClip;

            return null;
        }

        /// <summary>
        /// A shared container is unloaded on its first visit; its later visits find it not Ready
        /// and do nothing.
        /// </summary>
        public override void UnloadResources()
        {
            foreach (var container in _mobHurt.Values)
            {
                container.Unload();
            }
        }
    }
}
