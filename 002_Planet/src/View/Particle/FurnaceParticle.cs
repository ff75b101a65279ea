/*
 * Furnace particle effect; the Particle base does the pooling and placement, and this class only
 * names its prefab, container and type.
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
    public class FurnaceParticle : Particle, IFurnaceParticle
    {
        public FurnaceParticle([Resource("Prefabs/Particles/FurnaceParticle"
            , ScenePath = "ParticlePoolContainer/Furnace")]
            TestableGameObject obj)
            : base(obj)
        {
        }

        /// <summary>
        /// Constant Furnace, the only value this override ever returns.
        /// </summary>
        public override ParticleType ParticleType
        {
            get { return ParticleType.Furnace; }
        }
    }
}
