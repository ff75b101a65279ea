/*
 * Torch particle effect, a Particle subclass adding only its prefab and container paths and its
 * Torch type.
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
    public class TorchParticle : Particle, ITorchParticle
    {
        public TorchParticle([Resource("Prefabs/Particles/TorchParticle"
            , ScenePath = "ParticlePoolContainer/Torch")]
            TestableGameObject obj)
            : base(obj)
        {
        }

        /// <summary>
        /// Overrides Particle's abstract ParticleType with the constant Torch.
        /// </summary>
        public override ParticleType ParticleType
        {
            get { return ParticleType.Torch; }
        }
    }
}
