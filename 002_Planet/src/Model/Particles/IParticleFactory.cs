/*
 * Creates particle effects for specific blocks and events, such as torches, furnaces, lava,
 * redstone and explosions. Particles are handed back through PutToCache. Splash and cauldron
 * explosion particles also have overloads that take a position and an integer yaw.
 */
using Planet.View.Particle;
using UnityEngine;

namespace Planet.Model.Particles
{
	public interface IParticleFactory
	{
		IParticle CreateBrewingStandParticle();
		IParticle CreateEnderChestParticle();
		IParticle CreateExplosionParticle();
		IParticle CreateFertilizerParticle();
		IParticle CreateFireBlockParticle();
		IParticle CreateFurnaceParticle();
		IParticle CreateLavaParticle();
		IParticle CreateLitRedstoneOreParticle();
		IParticle CreateRedstoneTorchParticle();
		IParticle CreateRedstoneWireParticle();
		IParticle CreateSplashParticle();
		/// <summary>
		/// The yaw is an integer and defaults to 0 when omitted.
		/// </summary>
		IParticle CreateSplashParticle(Vector3 position, int yaw = 0);
		IParticle CreateTorchParticle();
		IParticle CreateCauldronParticle();
		void PutToCache(IParticle particle);
		IParticle CreateExplosionCauldronParticle();
		IParticle CreateExplosionCauldronParticle(Vector3 position, int yaw = 0);
	}
}
