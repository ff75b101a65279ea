/*
 * Particle effect for lit redstone ore; apart from its prefab, container path and type, all
 * behaviour comes from the Particle base.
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
    public class LitRedstoneOreParticle : Particle, ILitRedstoneOreParticle
    {
        public LitRedstoneOreParticle([Resource("Prefabs/Particles/LitRedstoneOreParticle"
                , ScenePath = "ParticlePoolContainer/LitRedstoneOre")]
            TestableGameObject obj)
            : base(obj)
        {
        }

        /// <summary>
        /// Returns LitRedstoneOre on every call, with no state behind it.
        /// </summary>
        public override ParticleType ParticleType
        {
            get { return ParticleType.LitRedstoneOre; }
        }
    }
}
