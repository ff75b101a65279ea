using System;
using System.Collections.Generic;
using Planet.Enums;
using Planet.Model.Atlas;
using UnityEngine;

namespace Planet.Model.Map
{
    /// <summary>
    /// Mesh buffers filled by the block and item builders: vertices with their texture uv, light
    /// uv (Uv1: block light, sky light, each 0 to 1) and tint colour, and the triangle indices kept
    /// per atlas, since each atlas becomes one sub-mesh with that atlas's material.
    /// </summary>
    public class MeshData : IMeshData
    {
        /// <summary>
        /// A mesh with nothing in it.
        /// </summary>
        public static readonly IMeshData Empty = new MeshData();

        private readonly Dictionary<IAtlas, List<int>> _indices = new Dictionary<IAtlas, List<int>>();
        private readonly List<IAtlas> _atlases = new List<IAtlas>();
        private IAtlasResources _grayscaleSource;

        public event Action<IMeshData> Disposing;

        public List<Vector3> Vertices { get; } = new List<Vector3>();
        public List<Vector2> Uv { get; } = new List<Vector2>();
        public List<Vector2> Uv1 { get; } = new List<Vector2>();
        public List<Color32> Colors { get; } = new List<Color32>();
        public int PoolIndex { get; private set; }

        /// <summary>
        /// Empties the buffers and makes room for size vertices.
        /// </summary>
        public void Initialize(int size, int poolIndex)
        {
            PoolIndex = poolIndex;
            Clear();
            if (size > Vertices.Capacity)
            {
                Vertices.Capacity = size;
                Uv.Capacity = size;
                Uv1.Capacity = size;
                Colors.Capacity = size;
            }
        }

        public List<int> GetIndices(IAtlas atlas)
        {
            List<int> indices;
            if (!_indices.TryGetValue(atlas, out indices))
            {
                indices = new List<int>();
                _indices.Add(atlas, indices);
                _atlases.Add(atlas);
            }
            return indices;
        }

        public bool ToMesh(Mesh mesh, MeshRenderer renderer = null)
        {
            AtlasType atlasTypes;
            return ToMesh(mesh, renderer, out atlasTypes);
        }

        /// <summary>
        /// Writes the buffers into the mesh, one sub-mesh per atlas that has triangles, and gives
        /// the renderer the matching materials. Returns false and leaves the mesh empty when there
        /// is nothing to draw; atlasTypes tells which atlases were used.
        /// </summary>
        public bool ToMesh(Mesh sharedMesh, MeshRenderer _renderer, out AtlasType atlasTypes)
        {
            atlasTypes = AtlasType.None;
            sharedMesh.Clear();
            if (Vertices.Count == 0)
            {
                return false;
            }

            Prepare();
            sharedMesh.vertices = Vertices.ToArray();
            sharedMesh.uv = Uv.ToArray();
            sharedMesh.uv2 = Uv1.ToArray();
            sharedMesh.colors32 = Colors.ToArray();

            var used = new List<IAtlas>();
            foreach (var atlas in _atlases)
            {
                if (_indices[atlas].Count > 0)
                {
                    used.Add(atlas);
                }
            }
            sharedMesh.subMeshCount = used.Count;
            var materials = new Material[used.Count];
            for (int i = 0; i < used.Count; i++)
            {
                sharedMesh.SetTriangles(_indices[used[i]], i);
                materials[i] = _grayscaleSource != null
                    ? _grayscaleSource.GetGrayscaledMaterialsByAtlasType(used[i].Type)
                    : used[i].Material;
                atlasTypes |= used[i].Type;
            }
            sharedMesh.RecalculateBounds();

            if (_renderer != null)
            {
                _renderer.sharedMaterials = materials;
            }
            return used.Count > 0;
        }

        public void Rotate(Quaternion rotation)
        {
            for (int i = 0; i < Vertices.Count; i++)
            {
                Vertices[i] = rotation * Vertices[i];
            }
        }

        public void Translate(Vector3 translate)
        {
            for (int i = 0; i < Vertices.Count; i++)
            {
                Vertices[i] += translate;
            }
        }

        /// <summary>
        /// Gives every vertex a uv, light and colour: vertices added without light are fully lit
        /// and untinted.
        /// </summary>
        public void Prepare()
        {
            while (Uv.Count < Vertices.Count)
            {
                Uv.Add(Vector2.zero);
            }
            while (Uv1.Count < Vertices.Count)
            {
                Uv1.Add(Vector2.one);
            }
            while (Colors.Count < Vertices.Count)
            {
                Colors.Add(new Color32(255, 255, 255, 255));
            }
        }

        /// <summary>
        /// Announces the disposal, so a pool can take the buffers back, and empties them.
        /// </summary>
        public void Dispose()
        {
            var disposing = Disposing;
            if (disposing != null)
            {
                disposing(this);
            }
            Clear();
        }

        /// <summary>
        /// Later ToMesh calls take the grayscale material of each atlas type from these resources.
        /// </summary>
        public void SetGrayscaledMaterials(IAtlasResources atlasResources)
        {
            _grayscaleSource = atlasResources;
        }

        private void Clear()
        {
            Vertices.Clear();
            Uv.Clear();
            Uv1.Clear();
            Colors.Clear();
            foreach (var indices in _indices.Values)
            {
                indices.Clear();
            }
            _grayscaleSource = null;
        }
    }
}
