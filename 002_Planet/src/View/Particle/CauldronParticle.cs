/*
 * Cauldron particle effect that reuses the Particle base's pool handling and can be tinted with a
 * potion colour before it starts playing.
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
    public class CauldronParticle : Particle, ICauldronParticle
    {
        /// <summary>
        /// Set through the Specify attribute rather than in this class; SetColor reads it.
        /// </summary>
        [Specify("Particle")]
        private ParticleSystem _particle;

        public CauldronParticle([Resource("Prefabs/Particles/CauldronParticle"
            , ScenePath = "ParticlePoolContainer/Cauldron")]
            TestableGameObject obj)
            : base(obj)
        {
        }

        public override ParticleType ParticleType
        {
            get { return ParticleType.Cauldron; }
        }

        /// <summary>
        /// Ignored while the system plays, so tint it before playback; each 0–255 channel of the
        /// potion colour is divided by 255, e.g. 51 gives 0.2.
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
