using Planet.Model.Map;
using Planet.Tools.Map;
using Planet.View.Game.Shared;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Module;

namespace Planet.View.Map
{
    /// <summary>
    /// Collider made of a chunklet's mesh, so bodies of dead animals lying there rest on the
    /// ground. Pooled.
    /// </summary>
    internal class ChunkletColliderGameObject : RuntimeInstantiatedItem, IChunkletColliderGameObject
    {
        [Specify]
        private MeshCollider _collider;

        public ChunkletColliderGameObject([Resource("Prefabs/Map/ChunkletCollider", ScenePath = "Map")] TestableGameObject obj) : base(obj)
        {
        }

        public void OnGetFromPool()
        {
            Obj.SetActive(true);
        }

        public void OnPutToPool()
        {
            _collider.sharedMesh = null;
            Obj.SetActive(false);
        }

        /// <summary>
        /// The mesh is local to the chunklet, so the collider moves to the chunklet's corner.
        /// </summary>
        public void SetMesh(Mesh colliderMesh, Vector3i chunkletPosition)
        {
            Obj.name = chunkletPosition.ToString();
            Obj.Transform.Position = (Vector3) Chunklet.ToWorldPosition(chunkletPosition, Vector3i.Zero);
            _collider.sharedMesh = colliderMesh;
        }
    }
}
