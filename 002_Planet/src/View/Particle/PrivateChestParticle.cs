/*
 * Private chest particle effect; the Particle base supplies pooling, position and rotation, and
 * this class adds its resource paths and type.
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
    public class PrivateChestParticle : Particle, IPrivateChestParticle
    {
        public PrivateChestParticle([Resource("Prefabs/Particles/PrivateChestParticle"
                , ScenePath = "ParticlePoolContainer/PrivateChest")]
            TestableGameObject obj)
            : base(obj)
        {
        }

        /// <summary>
        /// Constant PrivateChest, read-only with no backing state.
        /// </summary>
        public override ParticleType ParticleType
        {
            get { return ParticleType.PrivateChest; }
        }
    }
}
