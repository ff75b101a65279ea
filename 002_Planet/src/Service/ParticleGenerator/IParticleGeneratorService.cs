/*
 * Creates particle effects at world positions, including splash and cauldron-explosion kinds, and
 * removes them by block position. The service can also be activated, deactivated, hidden through
 * EnableRenderers, or disposed.
 */
using UnityEngine;
using Zenjector.Interface;
using Planet.Enums;
using Planet.Tools.Map;

namespace Planet.Service.ParticleGenerator {
	public interface IParticleGeneratorService : IReleasable {
		void Activate();
		/// <summary>
		/// yaw defaults to 0 when a caller omits rotation.
		/// </summary>
		void CreateParticle(ParticleType particleType, Vector3 worldPosition, int yaw = 0);
		void CreateSplashParticle(Vector3 worldPosition, int metadata);
		void Deactivate();
		void Dispose();
		void EnableRenderers(bool value);
		void CreateExplosionCauldronParticle(Vector3 worldPosition);

		/// <summary>
		/// Removes particles by block position
		/// </summary>
		/// <param name="position">Position of the block</param>
		void RemoveParticle(Vector3i position);
	}
}
