using UnityEngine;

namespace Planet.Model.Audio
{
    /// <summary>
    /// Represents some specific sounds for a class, implements <see cref="IMobSpecificAudio"/>.
    /// </summary>
    public class MobSpecificAudio : ManagedAudio, IMobSpecificAudio
    {
        /// <summary>
        /// Contains the endermen portal sounds.
        /// </summary>
        private readonly AudioClipContainer _endermanPortal = new AudioClipContainer("Audio/Enderman/Portal", 3, "P");
      
        /// <summary>
        /// Contains the endermen stare sounds.
        /// </summary>
        private readonly AudioClipContainer _endermanStare = new AudioClipContainer("Audio/Enderman/Stare");

        /// <summary>
        /// Contains the ghasts fireball sound.
        /// </summary>
        private readonly AudioClipContainer _ghastFireball = new AudioClipContainer("Audio/Ghast/Fireball", 3, "GhastFireball");
       
        /// <summary>
        /// Contains the witch ambient sound.
        /// </summary>
        private readonly AudioClipContainer _witchAmbient = new AudioClipContainer("Audio/Witch/Ambient", 3, "WitchAmbient");
       
        /// <summary>
        /// Contains the witch drink sound.
        /// </summary>
        private readonly AudioClipContainer _witchDrink = new AudioClipContainer("Audio/Witch/Drink", 6, "WitchDrink");
       
        /// <summary>
        /// Contains the witch throw sound.
        /// </summary>
        private readonly AudioClipContainer _witchThrow = new AudioClipContainer("Audio/Witch/Throw", 4, "WitchThrow");

        /// <inheritdoc />
        public AudioClip EndermanPortal
        {
            // Each read picks a new random clip, so two reads in a row may return different
            // sounds.
            get => _endermanPortal.RandomClip;
        }

        /// <inheritdoc />
        public AudioClip EndermanStare
        {
            get => _endermanStare.RandomClip;
        }

        /// <inheritdoc />
        public AudioClip GhastFireBall
        {
            get => _ghastFireball.RandomClip;
        }

        /// <inheritdoc />
        public AudioClip WitchAmbient
        {
            get => _witchAmbient.RandomClip;
        }

        /// <inheritdoc />
        public AudioClip WitchDrink
        {
            get => _witchDrink.RandomClip;
        }

        /// <inheritdoc />
        public AudioClip WitchThrow
        {
            get => _witchThrow.RandomClip;
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public MobSpecificAudio() { }

        /// <inheritdoc />
        public override void UnloadResources()
        {
            // Every container field must be unloaded here; a new field left out of this list keeps
            // its clips loaded.
            _endermanPortal.Unload();
            _endermanStare.Unload();
            _ghastFireball.Unload();
            _witchAmbient.Unload();
            _witchDrink.Unload();
            _witchThrow.Unload();
        }
    }
}
