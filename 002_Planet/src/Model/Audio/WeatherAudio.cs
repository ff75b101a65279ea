using UnityEngine;

namespace Planet.Model.Audio
{
    /// <summary>
    /// Represents the weather audio (rain, fire extinguishing), implements <see cref="IWeatherAudio"/>.
    /// </summary>
    public class WeatherAudio : ManagedAudio, IWeatherAudio
    {
        
        /// <summary>
        /// Contains the weather rain sound.
        /// </summary>
        private readonly AudioClipContainer _rain = new AudioClipContainer("Audio/rain");
     
        /// <summary>
        /// Contains the weather lightning sound.
        /// </summary>
        private readonly AudioClipContainer _lightning = new AudioClipContainer("Audio/lightning");
       
        /// <summary>
        /// Contains the weather fire extinguishing sound.
        /// </summary>
        private readonly AudioClipContainer _fireExtinguishing = new AudioClipContainer("Audio/fire_extinguishing");

        /// <inheritdoc />
        public AudioClip FireExtinguishing
        {
            // Each read returns a random pick; with one path per container the choice has only one
            // clip to draw from.
            get => _fireExtinguishing.RandomClip;
        }

        /// <inheritdoc />
        public AudioClip Lightning
        {
            get => _lightning.RandomClip;
        }

        /// <inheritdoc />
        public AudioClip Rain
        {
            get => _rain.RandomClip;
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public WeatherAudio() { }

        /// <inheritdoc />
        public override void UnloadResources()
        {
            // All three weather containers are unloaded; a new field left out of this list keeps
            // its clips loaded.
            _rain.Unload();
            _lightning.Unload();
            _fireExtinguishing.Unload();
        }
    }
}
