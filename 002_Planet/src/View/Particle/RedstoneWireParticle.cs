/*
 * Redstone wire particle effect; only its resource paths and RedstoneWire type set it apart from
 * the Particle base.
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
    public class RedstoneWireParticle : Particle, IRedstoneWireParticle
    {
        public RedstoneWireParticle([Resource("Prefabs/Particles/RedstoneWireParticle"
                , ScenePath = "ParticlePoolContainer/RedstoneWireParticle")]
            TestableGameObject obj)
            : base(obj)
        {
        }

        /// <summary>
        /// Returns RedstoneWire, fixed for every instance of this class.
        /// </summary>
        public override ParticleType ParticleType
        {
            get { return ParticleType.RedstoneWire; }
        }
    }
}
