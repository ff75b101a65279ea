/*
 * Supplies the base particle with the object that the Resource attribute names by prefab path and
 * scene path, and reports the brewing stand particle type.
 */
using Planet.Enums;
using UnityEngine;
using Zenjector;
using Zenjector.Module;
using Planet.Tools;

namespace Planet.View.Particle
{
	public class BrewingStandParticle : Particle, IBrewingStandParticle
	{
		public BrewingStandParticle(
			[Resource(
				"Prefabs/Particles/BrewingStandParticle",
				ScenePath = "ParticlePoolContainer/BrewingStand")]
			TestableGameObject obj
		) : base(obj) { }

		public override ParticleType ParticleType => ParticleType.BrewingStand;
	}
}
