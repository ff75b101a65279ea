/*
 * Redstone torch particle effect that relies on the Particle base for all behaviour beyond its
 * prefab, container path and type.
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
    public class RedstoneTorchParticle : Particle, IRedstoneTorchParticle
    {
        /// <summary>
        /// Forwards the object unchanged; the Resource attribute carries both paths.
        /// </summary>
        public RedstoneTorchParticle([Resource("Prefabs/Particles/RedstoneTorchParticle"
                , ScenePath = "ParticlePoolContainer/RedstoneTorch")]
            TestableGameObject obj)
            : base(obj)
        {
        }

        public override ParticleType ParticleType
        {
            get { return ParticleType.RedstoneTorch; }
        }
    }
}
