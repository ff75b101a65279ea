/*
 * Holds fixed interface sounds as clips passed into its constructor, each parameter tagged with a
 * Resource attribute that carries its path under Audio. The clips are set once and exposed through
 * properties that are read-only from outside, and nothing here loads or unloads them.
 */
using Planet.Enums;
using Planet.Model.Map.Block.Material;
using UnityEngine;
using Zenjector.Module;

namespace Planet.Model.Audio
{
    public class GuiAudio : IGuiAudio
    {
        /// <summary>
        /// The Blocker clip comes from the Warning path, and Bonus backs Audio.BonusReceive.
        /// </summary>
        public GuiAudio(
            [Resource("Audio/button-30")]
            AudioClip buttonClick,
            [Resource("Audio/photoshoot")]
            AudioClip photoShoot,
            [Resource("Audio/GUI/Notification")]
            AudioClip notification,
            [Resource("Audio/GUI/Warning")]
            AudioClip blocker,
            [Resource("Audio/GUI/Coins")]
            AudioClip coins,
            [Resource("Audio/Bonus")]
            AudioClip bonus)
        {
            ButtonClick = buttonClick;
            PhotoShoot = photoShoot;
            Notification = notification;
            Blocker = blocker;
            Coins = coins;
            Bonus = bonus;
        }

        public AudioClip ButtonClick { get; private set; }

        public AudioClip PhotoShoot { get; private set; }

        public AudioClip Notification { get; private set; }

        public AudioClip Blocker { get; private set; }

        public AudioClip Coins { get; private set; }

        public AudioClip Bonus { get; private set; }
    }
}
