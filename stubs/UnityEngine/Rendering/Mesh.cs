// Stand-in for the Unity engine: Mesh, the vertex data of a model. It holds what is set on it; nothing draws it.
using System;

namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        private Vector3[] m_Vertices = new Vector3[0];
        private Vector3[] m_Normals = new Vector3[0];
        private Vector4[] m_Tangents = new Vector4[0];
        private Vector2[] m_UV = new Vector2[0];
        private Color[] m_Colors = new Color[0];
        private int[] m_Triangles = new int[0];

        public Mesh()
        {
        }

        public Vector3[] vertices
        {
            get => (Vector3[]) m_Vertices.Clone();
            set
            {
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

        public int[] triangles
        {
            get => (int[]) m_Triangles.Clone();
            set
            {
                foreach (var index in value ?? new int[0])
                    if (index < 0 || index >= m_Vertices.Length)
                        throw new ArgumentException("Mesh.triangles is out of bounds of the vertices.");
                m_Triangles = (int[]) (value ?? new int[0]).Clone();
            }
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
            m_Colors = new Color[0];
            m_Triangles = new int[0];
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
            for (var i = 0; i + 2 < m_Triangles.Length; i += 3) {
                int a = m_Triangles[i], b = m_Triangles[i + 1], c = m_Triangles[i + 2];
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
