/*
 * Fire block particle effect with no behaviour beyond the Particle base, apart from its resource
 * paths and type.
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
    public class FireBlockParticle : Particle, IFireBlockParticle
    {
        public FireBlockParticle([Resource("Prefabs/Particles/FireBlockParticle"
                , ScenePath = "ParticlePoolContainer/FireBlock")]
            TestableGameObject obj)
            : base(obj)
        {
        }

        /// <summary>
        /// Fixed to FireBlock for every instance, so callers can tell this effect from the others.
        /// </summary>
        public override ParticleType ParticleType
        {
            get { return ParticleType.FireBlock; }
        }
    }
}
