using System.Collections.Generic;
using JetBrains.Annotations;
using Planet.Tools.Map;
using Planet.Tools.Pool;
using Planet.View.Map;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.Model.Factory
{
    /// <summary>
    /// Hands out pooled colliders shaped as a chunklet's mesh and takes them back.
    /// </summary>
    public class ChunkletColliderFactory : IChunkletColliderFactory
    {
        /// <summary>
        /// Colliders kept ready for reuse: the chunklets around the player.
        /// </summary>
        private const uint MaxPooled = 27;

        private readonly GameObjectPool<IChunkletColliderGameObject> _pool;

        public ChunkletColliderFactory([NotNull] Zenject.DiContainer kernel)
        {
            _pool = new GameObjectPool<IChunkletColliderGameObject>(kernel, 0, MaxPooled);
        }

        public IChunkletColliderGameObject CreateChunkletCollider(Mesh mesh, Vector3i chunkletPosition)
        {
            var collider = _pool.Get();
            collider.SetMesh(mesh, chunkletPosition);
            return collider;
        }

        public void PutChunkletCollider(IChunkletColliderGameObject chunkletCollider)
        {
            _pool.Put(chunkletCollider);
        }

        public IList<IReleasable> Release()
        {
            return new List<IReleasable> {_pool};
        }
    }
}
