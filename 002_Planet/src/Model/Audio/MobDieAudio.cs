/*
 * Maps mob types to clip containers for death sounds and returns a random clip for the requested
 * type, or null when the type is not mapped. All containers are built in the constructor with
 * paths only and load on first request. Related types share a single container, so one load serves
 * all of them. UnloadResources releases every container's clips so they load again on the next
 * request.
 */
using System.Collections.Generic;
using Planet.Enums;
using UnityEngine;
using Zenject;

namespace Planet.Model.Audio
{
    public class MobDieAudio : ManagedAudio, IMobDieAudio
    {
        private readonly Dictionary<MobType, AudioClipContainer> _mobDie =
            new Dictionary<MobType, AudioClipContainer>(new MobTypeComparer());

        /// <summary>
        /// Each Add uses a distinct key; adding the same type twice would throw and the object
        /// could not be built.
        /// </summary>
        public MobDieAudio()
        {
            // Zombie, ZombiePigman and Creeper share four clips, Audio/zombie_die1 to
            // Audio/zombie_die4.
            var zombie = new AudioClipContainer("Audio", 4, "zombie_die");
            _mobDie.Add(MobType.Zombie, zombie);
            _mobDie.Add(MobType.ZombiePigman, zombie);
            _mobDie.Add(MobType.Creeper, zombie);

            // The baby variants share their own four-clip series instead of the adult one.
            var zombieBaby = new AudioClipContainer("Audio", 4, "zombie_baby_die");
            _mobDie.Add(MobType.ZombieBaby, zombieBaby);
            _mobDie.Add(MobType.ZombiePigmanBaby, zombieBaby);

            _mobDie.Add(MobType.Rabbit, new AudioClipContainer("Audio", 2, "rabbit_die"));
            _mobDie.Add(MobType.Spider, new AudioClipContainer("Audio", 2, "spider_die"));

            // Eight numbered clips, WitchDeath1 to WitchDeath8, under Audio/Witch/Death.
            _mobDie.Add(MobType.Witch, new AudioClipContainer("Audio/Witch/Death", 8, "WitchDeath"));

            // Ocelot and OcelotKitten share one clip loaded from this exact path.
            var ocelotAudioClipContainer = new AudioClipContainer("Audio/Ocelot/Die/OcelotDie");
            _mobDie.Add(MobType.Ocelot, ocelotAudioClipContainer);
            _mobDie.Add(MobType.OcelotKitten, ocelotAudioClipContainer);

            // Two clips, WolfDie1 and WolfDie2, shared by Wolf and Wolfling.
            var wolfAudioClipContainer = new AudioClipContainer("Audio/Wolf/Die", 2, "WolfDie");
            _mobDie.Add(MobType.Wolf, wolfAudioClipContainer);
            _mobDie.Add(MobType.Wolfling, wolfAudioClipContainer);

            _mobDie.Add(MobType.Enderman, new AudioClipContainer("Audio/Enderman/Death"));
            _mobDie.Add(MobType.Ghast, new AudioClipContainer("Audio/Ghast/GhastDeath"));
            _mobDie.Add(MobType.Lamb, new AudioClipContainer("Audio/lamb_die"));
            // Unknown has its own entry, so it gets a clip rather than the null returned for
            // unmapped types.
            _mobDie.Add(MobType.Unknown, new AudioClipContainer("Audio/unknown_die"));
            _mobDie.Add(MobType.Goat, new AudioClipContainer("Audio/goat_die"));
            _mobDie.Add(MobType.Goatling, new AudioClipContainer("Audio/goatling_die"));
            _mobDie.Add(MobType.MagmaCube, new AudioClipContainer("Audio/magmacube_die"));
            _mobDie.Add(MobType.IronGolem, new AudioClipContainer("Audio/irongolem_die"));
            _mobDie.Add(MobType.Camel, new AudioClipContainer("Audio/camel_die"));
            _mobDie.Add(MobType.CamelBaby, new AudioClipContainer("Audio/camelbaby_die"));
            _mobDie.Add(MobType.Blaze, new AudioClipContainer("Audio/blaze_die"));
            _mobDie.Add(MobType.Calf, new AudioClipContainer("Audio/calf_die"));
            _mobDie.Add(MobType.Slime, new AudioClipContainer("Audio/slime_die"));
            _mobDie.Add(MobType.Ostrich, new AudioClipContainer("Audio/ostrich_die"));
            _mobDie.Add(MobType.OstrichBaby, new AudioClipContainer("Audio/ostrichbaby_die"));
            _mobDie.Add(MobType.Pig, new AudioClipContainer("Audio/pig_die"));
            _mobDie.Add(MobType.Scorpion, new AudioClipContainer("Audio/scorpion_die"));
            _mobDie.Add(MobType.Skeleton, new AudioClipContainer("Audio/skeleton_die"));
            // Numbered series are mixed with single paths: Cow picks among three clips, while
            // Sheep always plays the same one.
            _mobDie.Add(MobType.Cow, new AudioClipContainer("Audio", 3, "cow_die"));
            _mobDie.Add(MobType.Sheep, new AudioClipContainer("Audio/sheep_die"));
            _mobDie.Add(MobType.Chick, new AudioClipContainer("Audio", 3, "chick_die"));
            _mobDie.Add(MobType.Chicken, new AudioClipContainer("Audio", 2, "chicken_die"));
            _mobDie.Add(MobType.Piglet, new AudioClipContainer("Audio", 4, "piglet_die"));
            _mobDie.Add(MobType.Silverfish, new AudioClipContainer("Audio", 2, "silverfish_die"));
        }

        /// <summary>
        /// Shared containers are visited once per key; repeated Unload calls on them do nothing
        /// once they are no longer Ready.
        /// </summary>
        public override void UnloadResources()
        {
            foreach (var container in _mobDie.Values)
            {
                container.Unload();
            }
        }

        /// <summary>
        /// The first request for a type loads its container; unmapped types return null.
        /// </summary>
        public AudioClip GetRandomSound(MobType mobType)
        {
            if (_mobDie.ContainsKey(mobType))
                return _mobDie[mobType].RandomClip;

            return null;
        }
    }
}
