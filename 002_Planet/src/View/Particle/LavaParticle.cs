/*
 * Lava particle effect, a thin Particle subclass that adds only its resource paths and its Lava
 * type.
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
    public class LavaParticle : Particle, ILavaParticle
    {
        /// <summary>
        /// Only forwards the object; the prefab and container paths sit in the Resource attribute.
        /// </summary>
        public LavaParticle([Resource("Prefabs/Particles/LavaParticle"
            , ScenePath = "ParticlePoolContainer/Lava")]
            TestableGameObject obj)
            : base(obj)
        {
        }

        public override ParticleType ParticleType
        {
            get { return ParticleType.Lava; }
        }
    }
}
