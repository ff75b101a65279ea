/*
 * Pooled, runtime-created object that takes a collider mesh and the position of the chunklet it
 * belongs to.
 */
using Planet.Model.Map;
using Planet.Tools.Map;
using Planet.Tools.Pool;
using Planet.View.Game.Shared;
using UnityEngine;
using Zenjector.Interface;

namespace Planet.View.Map
{
    public interface IChunkletColliderGameObject : IPoolable, IRuntimeInstantiatedItem
    {
        void SetMesh(Mesh colliderMesh, Vector3i chunkletPosition);
    }
}
