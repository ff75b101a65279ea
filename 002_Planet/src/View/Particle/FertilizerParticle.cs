/*
 * Fertilizer particle effect: a Particle subclass that supplies only its prefab and pool container
 * paths and reports its type.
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
    public class FertilizerParticle : Particle, IFertilizerParticle
    {
        /// <summary>
        /// Builds nothing itself; the Resource attribute names the object that the base receives.
        /// </summary>
        public FertilizerParticle([Resource("Prefabs/Particles/FertilizerParticle"
                , ScenePath = "ParticlePoolContainer/Fertilizer")]
            TestableGameObject obj)
            : base(obj)
        {
        }

        public override ParticleType ParticleType
        {
            get { return ParticleType.Fertilizer; }
        }
    }
}
