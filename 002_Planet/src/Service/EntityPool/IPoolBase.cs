/*
 * Operations common to the entity pools and the pool service: initialization, clearing one chunk
 * or everything, renderer toggling, visibility checks and light updates.
 */
using Planet.Tools.Map;
using Zenjector.Interface;

namespace Planet.Service.EntityPool
{
	public interface IPoolBase : IReleasable
	{
		void CheckVisibilityEntity(Vector3i position, bool nearPlayer);
		void ClearChunkEntities(Vector2i chunkPosition);
		void ClearEntityPools();
		void EnableEntityRenderers(bool enable);
		void Initialize();
		/// <summary>
		/// Two overloads update entity light: one for a single chunklet position, one with no
		/// argument.
		/// </summary>
		void UpdateEntityLight(Vector3i chunkletPosition);
		void UpdateEntityLight();
	}
}
