// Stand-in for the Unity engine: Mesh, the vertex data of a model. It holds what is set on it; nothing draws it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        private Vector3[] m_Vertices = new Vector3[0];
        private Vector3[] m_Normals = new Vector3[0];
        private Vector4[] m_Tangents = new Vector4[0];
        private Vector2[] m_UV = new Vector2[0];
        private Vector2[] m_UV2 = new Vector2[0];
        private Color[] m_Colors = new Color[0];
        // The triangle indices of each sub-mesh.
        private List<int[]> m_SubMeshes = new List<int[]> {new int[0]};

        public Mesh()
        {
        }

        public Vector3[] vertices
        {
            get => (Vector3[]) m_Vertices.Clone();
            set
            {
                // Shrinking the vertices below what the triangles index is not checked here, while
                // Unity refuses it with a logged error.
                m_Vertices = (Vector3[]) (value ?? new Vector3[0]).Clone();
                RecalculateBounds();
            }
        }

        public int vertexCount => m_Vertices.Length;

        public Vector3[] normals
        {
            get => (Vector3[]) m_Normals.Clone();
            set => m_Normals = (Vector3[]) (value ?? new Vector3[0]).Clone();
        }

        public Vector4[] tangents
        {
            get => (Vector4[]) m_Tangents.Clone();
            set => m_Tangents = (Vector4[]) (value ?? new Vector4[0]).Clone();
        }

        public Vector2[] uv
        {
            get => (Vector2[]) m_UV.Clone();
            set => m_UV = (Vector2[]) (value ?? new Vector2[0]).Clone();
        }

        public Vector2[] uv2
        {
            get => (Vector2[]) m_UV2.Clone();
            set => m_UV2 = (Vector2[]) (value ?? new Vector2[0]).Clone();
        }

        public Color[] colors
        {
            get => (Color[]) m_Colors.Clone();
            set => m_Colors = (Color[]) (value ?? new Color[0]).Clone();
        }

        public Color32[] colors32
        {
            get => Array.ConvertAll(m_Colors, c => (Color32) c);
            set => m_Colors = Array.ConvertAll(value ?? new Color32[0], c => (Color) c);
        }

        // All sub-meshes' triangles; setting it makes a single sub-mesh.
        public int[] triangles
        {
            get => m_SubMeshes.SelectMany(t => t).ToArray();
            set
            {
                var checkedTriangles = CheckedTriangles(value ?? new int[0]);
                if (checkedTriangles != null)
                    m_SubMeshes = new List<int[]> {checkedTriangles};
            }
        }

        // Growing adds empty sub-meshes; shrinking drops the last ones.
        public int subMeshCount
        {
            get => m_SubMeshes.Count;
            set
            {
                while (m_SubMeshes.Count < value)
                    m_SubMeshes.Add(new int[0]);
                if (m_SubMeshes.Count > value)
                    m_SubMeshes.RemoveRange(value, m_SubMeshes.Count - value);
            }
        }

        public void SetTriangles(List<int> triangles, int submesh)
        {
            if (submesh < 0 || submesh >= m_SubMeshes.Count)
                throw new IndexOutOfRangeException("Mesh.SetTriangles: sub-mesh index out of range.");
            m_SubMeshes[submesh] = CheckedTriangles(triangles) ?? m_SubMeshes[submesh];
        }

        // The indices, or null (with the engine's error logged) when they don't fit the vertices.
        private int[] CheckedTriangles(IEnumerable<int> indices)
        {
            var result = indices.ToArray();
            if (result.Length % 3 != 0) {
                Debug.LogError("Failed setting triangles. The number of supplied triangle indices must be a multiple of 3.");
                return null;
            }
            foreach (var index in result)
                if (index < 0 || index >= m_Vertices.Length) {
                    Debug.LogError("Failed setting triangles. Some indices are referencing out of bounds vertices.");
                    return null;
                }
            return result;
        }

        internal override void AfterCopy()
        {
            m_SubMeshes = new List<int[]>(m_SubMeshes);
        }

        public Bounds bounds { get; set; }

        // Mesh data is always kept in memory here.
        public bool isReadable => true;

        public void Clear()
        {
            m_Vertices = new Vector3[0];
            m_Normals = new Vector3[0];
            m_Tangents = new Vector4[0];
            m_UV = new Vector2[0];
            m_UV2 = new Vector2[0];
            m_Colors = new Color[0];
            m_SubMeshes = new List<int[]> {new int[0]};
            bounds = default(Bounds);
        }

        public void RecalculateBounds()
        {
            if (m_Vertices.Length == 0) {
                bounds = default(Bounds);
                return;
            }
            var b = new Bounds(m_Vertices[0], Vector3.zero);
            foreach (var v in m_Vertices)
                b.Encapsulate(v);
            bounds = b;
        }

        // Each vertex normal is the normalised sum of the normals of the triangles that use it.
        public void RecalculateNormals()
        {
            var normals = new Vector3[m_Vertices.Length];
            var all = triangles;
            for (var i = 0; i + 2 < all.Length; i += 3) {
                int a = all[i], b = all[i + 1], c = all[i + 2];
                var n = Vector3.Cross(m_Vertices[b] - m_Vertices[a], m_Vertices[c] - m_Vertices[a]);
                normals[a] += n;
                normals[b] += n;
                normals[c] += n;
            }
            for (var i = 0; i < normals.Length; i++)
                normals[i] = normals[i].normalized;
            m_Normals = normals;
        }

    }
}
