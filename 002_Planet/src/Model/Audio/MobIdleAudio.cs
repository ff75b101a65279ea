/*
 * Maps mob types to clip containers for idle sounds and returns a random clip for the requested
 * type, or null when the type is not mapped. Unlike the attack, die and hurt sources, it
 * implements IMobIdleAudio directly instead of deriving from ManagedAudio, but it still offers
 * UnloadResources, which Audio calls. The constructor sets paths only, and clips load on first
 * request per container. Zombie, ocelot and wolf variants share containers, while most farm
 * animals get one fixed clip each.
 */
using System.Collections.Generic;
using Planet.Enums;
using UnityEngine;
using Zenject;

namespace Planet.Model.Audio
{
    public class MobIdleAudio : IMobIdleAudio
    {
        private readonly Dictionary<MobType, AudioClipContainer> _mobIdle =
            new Dictionary<MobType, AudioClipContainer>(new MobTypeComparer());

        public MobIdleAudio()
        {
            // Six clips shared by Zombie, ZombiePigman and Creeper.
            var zombieAudioClipContainer = new AudioClipContainer("Audio", 6, "zombie_idle");
            _mobIdle.Add(MobType.Zombie, zombieAudioClipContainer);
            _mobIdle.Add(MobType.ZombiePigman, zombieAudioClipContainer);
            _mobIdle.Add(MobType.Creeper, zombieAudioClipContainer);

            // Four baby clips shared by the two baby zombie types.
            var zombieBabyAudioClipContainer = new AudioClipContainer("Audio", 4, "zombie_baby_idle");
            _mobIdle.Add(MobType.ZombieBaby, zombieBabyAudioClipContainer);
            _mobIdle.Add(MobType.ZombiePigmanBaby, zombieBabyAudioClipContainer);

            _mobIdle.Add(MobType.Rabbit, new AudioClipContainer("Audio", 2, "rabbit_idle"));
            _mobIdle.Add(MobType.Skeleton, new AudioClipContainer("Audio", 2, "skeleton_idle"));
            _mobIdle.Add(MobType.Spider, new AudioClipContainer("Audio", 4, "spider_idle"));
            _mobIdle.Add(MobType.Blaze, new AudioClipContainer("Audio", 3, "blaze_idle"));

            // Seven clips, OcelotIdle1 to OcelotIdle7, shared by Ocelot and OcelotKitten.
            var ocelotAudioClipContainer = new AudioClipContainer("Audio/Ocelot/Idle", 7, "OcelotIdle");
            _mobIdle.Add(MobType.Ocelot, ocelotAudioClipContainer);
            _mobIdle.Add(MobType.OcelotKitten, ocelotAudioClipContainer);

            // Two clips, WolfIdle1 and WolfIdle2, shared by Wolf and Wolfling.
            var wolfAudioClipContainer = new AudioClipContainer("Audio/wolf/Idle", 2, "WolfIdle");
            _mobIdle.Add(MobType.Wolf, wolfAudioClipContainer);
            _mobIdle.Add(MobType.Wolfling, wolfAudioClipContainer);

            _mobIdle.Add(MobType.MagmaCube, new AudioClipContainer("Audio", 2, "magmacube_idle"));
            // Four clips named I1 to I4 under Audio/Enderman/Idle.
            _mobIdle.Add(MobType.Enderman, new AudioClipContainer("Audio/Enderman/Idle", 4, "I"));
            // Five clips, GhastIdle1 to GhastIdle5.
            _mobIdle.Add(MobType.Ghast, new AudioClipContainer("Audio/Ghast/Idle", 5, "GhastIdle"));
            // From here on, every entry is a single-path container that always returns the same
            // clip.
            _mobIdle.Add(MobType.Chicken, new AudioClipContainer("Audio/chicken_idle"));
            _mobIdle.Add(MobType.Pig, new AudioClipContainer("Audio/pig"));
            _mobIdle.Add(MobType.Piglet, new AudioClipContainer("Audio/piglet_idle"));
            _mobIdle.Add(MobType.Cow, new AudioClipContainer("Audio/cow"));
            _mobIdle.Add(MobType.Sheep, new AudioClipContainer("Audio/sheep"));
            _mobIdle.Add(MobType.Chick, new AudioClipContainer("Audio/chick_idle"));
            _mobIdle.Add(MobType.Lamb, new AudioClipContainer("Audio/lamb_idle"));
            _mobIdle.Add(MobType.Calf, new AudioClipContainer("Audio/calf_idle"));
            _mobIdle.Add(MobType.Camel, new AudioClipContainer("Audio/camel_idle"));
            _mobIdle.Add(MobType.Goat, new AudioClipContainer("Audio/goat_idle"));
            _mobIdle.Add(MobType.Goatling, new AudioClipContainer("Audio/goatling_idle"));
            _mobIdle.Add(MobType.Ostrich, new AudioClipContainer("Audio/ostrich_idle"));
            _mobIdle.Add(MobType.OstrichBaby, new AudioClipContainer("Audio/ostrichbaby_idle"));
            _mobIdle.Add(MobType.Scorpion, new AudioClipContainer("Audio/scorpion_idle"));
            _mobIdle.Add(MobType.Unknown, new AudioClipContainer("Audio/unknown_idle"));
            _mobIdle.Add(MobType.IronGolem, new AudioClipContainer("Audio/irongolem_idle"));
            _mobIdle.Add(MobType.Silverfish, new AudioClipContainer("Audio/silverfish_idle"));
            _mobIdle.Add(MobType.CamelBaby, new AudioClipContainer("Audio/camelbaby_idle"));
            _mobIdle.Add(MobType.Slime, new AudioClipContainer("Audio/slime_idle"));
            // A single container pointed at the first numbered witch idle file, so the Witch
            // always plays that one clip.
            _mobIdle.Add(MobType.Witch, new AudioClipContainer("Audio/Witch/Idle/WitchIdle1"));
        }

        /// <summary>
        /// The first request for a type loads its container; unmapped types return null.
        /// </summary>
        public AudioClip GetRandomIdle(MobType mobType)
        {
            if (_mobIdle.ContainsKey(mobType))
                return _mobIdle[mobType].RandomClip;

            return null;
        }

        /// <summary>
        /// Containers shared by several keys are unloaded once; their later visits do nothing
        /// because they are no longer Ready.
        /// </summary>
        public void UnloadResources()
        {
            foreach (var container in _mobIdle.Values)
            {
                container.Unload();
            }
        }
    }
}
