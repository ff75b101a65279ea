/*
 * Creates collider objects from a chunklet mesh at a chunklet position. PutChunkletCollider takes
 * them back, and the factory also takes part in IReleasable handling.
 */
using Planet.Tools.Map;
using Planet.View.Map;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Model.Factory
{
	public interface IChunkletColliderFactory : IReleasable
	{
		IChunkletColliderGameObject CreateChunkletCollider(Mesh mesh, Vector3i chunkletPosition);
		void PutChunkletCollider(IChunkletColliderGameObject chunkletCollider);
	}
}
