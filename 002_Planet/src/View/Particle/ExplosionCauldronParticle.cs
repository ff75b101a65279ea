/*
 * Particle effect of type ExplosionCauldron, built from the PotionWrongEffect prefab; pooling,
 * position and rotation come from the Particle base.
 */
using Planet.Enums;
using Planet.Model.Map.Block.Data;
using Planet.View.Game.Shared;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Module;
using Object = UnityEngine.Object;

namespace Planet.View.Particle
{
    public class ExplosionCauldronParticle : Particle, IExplosionCauldronParticle
    {
        /// <summary>
        /// The paths live in the Resource attribute; the constructor only forwards the object to
        /// Particle.
        /// </summary>
        public ExplosionCauldronParticle([Resource("Prefabs/Particles/PotionWrongEffect"
                , ScenePath = "ParticlePoolContainer/ExplosionCauldron")]
            TestableGameObject obj)
            : base(obj)
        {
        }

        public override ParticleType ParticleType
        {
            get { return ParticleType.ExplosionCauldron; }
        }
    }
}
