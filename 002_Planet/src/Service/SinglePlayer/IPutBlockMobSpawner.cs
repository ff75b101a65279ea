/*
 * Attempts a mob spawn at a world block position, and is releasable through IReleasable.
 */
using Zenjector.Interface;
using Planet.Tools.Map;

namespace Planet.Service.SinglePlayer {
	public interface IPutBlockMobSpawner : IReleasable {
		void TryToSpawn(Vector3i worldPosition);
	}
}
