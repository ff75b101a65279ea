/*
 * Splash particle effect that, like the cauldron effect, can be tinted from potion metadata before
 * it plays; pooling and placement come from the Particle base.
 */
using Planet.Enums;
using Planet.Model.Map.Block.Data;
using Planet.Model.Map.Item.Data;
using Planet.View.Game.Shared;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Module;
using Object = UnityEngine.Object;

namespace Planet.View.Particle
{
    public class SplashParticle : Particle, ISplashParticle
    {
        /// <summary>
        /// Set through the Specify attribute; SetColor reads it.
        /// </summary>
        [Specify("Particle")]
        private ParticleSystem _particle;

        public SplashParticle([Resource("Prefabs/Particles/SplashParticle"
            , ScenePath = "ParticlePoolContainer/Explosion")]
            TestableGameObject obj)
            : base(obj)
        {
        }

        public override ParticleType ParticleType
        {
            get { return ParticleType.Splash; }
        }

        /// <summary>
        /// Has no effect while playing; metadata selects an entry of PotionHelper.InfoPotionColors,
        /// and each channel is scaled by 1/255, e.g. 255 becomes 1.0.
        /// </summary>
        public void SetColor(int metadata)
        {
            if (!_particle.isPlaying)
            {
                var infoColors = PotionHelper.InfoPotionColors[metadata];
                var main = _particle.main;
                main.startColor = new Color(infoColors.r / 255.0f, infoColors.g / 255.0f, infoColors.b / 255.0f,
                    infoColors.a / 255.0f);
            }
        }
    }
}
