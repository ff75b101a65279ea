/*
 * Explosion particle effect whose pooling, placement and rotation all come from the Particle base;
 * it adds only its resource paths and its type.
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
    public class ExplosionParticle : Particle, IExplosionParticle
    {
        public ExplosionParticle([Resource("Prefabs/Particles/ExplosionParticle"
            , ScenePath = "ParticlePoolContainer/Explosion")]
            TestableGameObject obj)
            : base(obj)
        {
        }

        /// <summary>
        /// Returns Explosion, which tells this effect apart from the other Particle subclasses.
        /// </summary>
        public override ParticleType ParticleType
        {
            get { return ParticleType.Explosion; }
        }
    }
}
