using System;
using Planet.Enums;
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
    /// Renders one chunklet: its mesh is built with positions local to the chunklet, so the object
    /// stands at the chunklet's corner in the world. Pooled; Destroy hands it back to its pool.
    /// </summary>
    internal class ChunkletGameObject : RuntimeInstantiatedItem, IChunkletGameObject
    {
        [Specify]
        private MeshFilter _meshFilter;

        [Specify]
        private MeshRenderer _meshRenderer;

        private readonly Mesh _mesh;

        public ChunkletGameObject([Resource("Prefabs/Map/Chunklet", ScenePath = "Map")] TestableGameObject obj) : base(obj)
        {
            _mesh = new Mesh();
            _meshFilter.sharedMesh = _mesh;
            IsEmpty = true;
        }

        public event Action<IChunkletGameObject> Dispose;
        public event Action EmptyMeshStateChanged;

        public AtlasType AtlasTypes { get; private set; }

        public bool IsActive => Obj.activeSelf;

        public bool IsEmpty { get; private set; }

        public Mesh Mesh => _mesh;

        /// <summary>
        /// The owner listens to Dispose to take the object back; the object itself stays for reuse.
        /// </summary>
        public void Destroy()
        {
            Dispose?.Invoke(this);
        }

        public void Disable()
        {
            Obj.SetActive(false);
        }

        public void EnableRenderer(bool enable)
        {
            _meshRenderer.enabled = enable;
        }

        public void Init(IChunklet chunklet, string name)
        {
            Obj.name = name;
            Obj.Transform.Position = (Vector3) Chunklet.ToWorldPosition(chunklet.Position, Vector3i.Zero);
            Obj.SetActive(true);
        }

        public void OnGetFromPool()
        {
            Obj.SetActive(true);
        }

        /// <summary>
        /// A returned object drops its mesh and listeners, so the next chunklet starts empty.
        /// </summary>
        public void OnPutToPool()
        {
            Dispose = null;
            EmptyMeshStateChanged = null;
            _mesh.Clear();
            AtlasTypes = AtlasType.None;
            IsEmpty = true;
            Obj.SetActive(false);
        }

        public void SetMaterials(Material[] materials)
        {
            _meshRenderer.sharedMaterials = materials;
        }

        /// <summary>
        /// Takes the built geometry; false when it could not be applied, so the chunklet is built
        /// again. A change between having geometry and having none is reported.
        /// </summary>
        public bool SetMesh(IMeshData meshData)
        {
            var applied = meshData.ToMesh(_mesh, _meshRenderer, out var atlasTypes);
            AtlasTypes = atlasTypes;

            var isEmpty = _mesh.vertexCount == 0;
            if (isEmpty != IsEmpty)
            {
                IsEmpty = isEmpty;
                EmptyMeshStateChanged?.Invoke();
            }

            return applied;
        }
    }
}
