using UnityEngine;

namespace Planet.Model.Audio
{
    /// <summary>
    /// Represents the audio for a splash potion, implements <see cref="ISplashPotionAudio"/>.
    /// </summary>
    public class SplashPotionAudio : ISplashPotionAudio
    {
        /// <summary>
        /// Contains the audio clip for the splash potion.
        /// </summary>
        private readonly AudioClipContainer _splashPotionContainer;
        
        /// <summary>
        /// Contains the audio clip for the splash potion in water.
        /// </summary>
        private readonly AudioClipContainer _splashPotionInWaterContainer;
        
        /// <summary>
        /// Default constructor.
        /// </summary>
        public SplashPotionAudio()
        {
            _splashPotionContainer = new AudioClipContainer("Audio/SplashPotion", 3, "SplashPotion");
            _splashPotionInWaterContainer = new AudioClipContainer("Audio/SplashPotion", 7, "SplashPotionInWater");
        }
        
        /// <inheritdoc />
        public AudioClip PlaySplashPotion()
        {
            // Unlike the other audio classes, this one loads on demand the first time a clip is
            // asked for.
            if (!_splashPotionContainer.Ready)
            {
                _splashPotionContainer.Load();
            }
            
            // Once loaded, each call returns a random pick out of three splash clips.
            return _splashPotionContainer.RandomClip;
        }

        /// <inheritdoc />
        public AudioClip PlaySplashPotionInWater()
        {
            // The in-water set reads from the same folder as the plain splash but has its own
            // prefix and seven clips.
            if (!_splashPotionInWaterContainer.Ready)
            {
                _splashPotionInWaterContainer.Load();
            }
            
            return _splashPotionInWaterContainer.RandomClip;
        }

        /// <inheritdoc />
        public void Unload()
        {
            // After Unload, the next play call finds the container not Ready and loads it again.
            _splashPotionContainer.Unload();
            _splashPotionInWaterContainer.Unload();
        }
    }
}
