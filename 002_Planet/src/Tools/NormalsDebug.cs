/*
 * Draws this object's MeshFilter vertex normals, and tangents if enabled, as debug rays every
 * frame. DrawNormals is the shared routine: it moves each vertex and vector into world space and
 * draws a ray scaled by the given length. Start logs an unreadable mesh once, and Update skips it.
 */
using System.Linq;
using UnityEngine;

namespace Planet.Tools
{
    public class MeshNormalsDebug : MonoBehaviour
    {
        [SerializeField]
        private float _normalLength = 0.1f;
        [SerializeField]
        private bool _drawTangents;

        private Mesh _mesh;

        private void Start()
        {
            var meshFilter = GetComponent<MeshFilter>();
            if (meshFilter != null)
            {
                _mesh = meshFilter.mesh;
                if (!_mesh.isReadable)
                {
                    Debug.Log(string.Format("{0} is not readable", _mesh));
                }
            }
        }

        private void Update()
        {
            if (_mesh == null || !_mesh.isReadable)
            {
                return;
            }
            NormalsDebug.DrawNormals(_mesh.vertices, _mesh.normals, transform, _normalLength, Color.green);
            if (_drawTangents)
            {
                // Tangents are Vector4, with handedness in w. The cast to Vector3 drops w so
                // DrawNormals can draw them like normals.
                NormalsDebug.DrawNormals(_mesh.vertices, _mesh.tangents.Select(v => (Vector3)v).ToArray(), transform, _normalLength, Color.red);
            }
        }
    }

    public static class NormalsDebug
    {
        public static void DrawNormals(Vector3[] vertices, Vector3[] normals, Transform transform, float normalLength, Color color)
        {
            // Drawing stops at the shorter array, so a mesh with no normals draws nothing and
            // never indexes out of range.
            int vertexCount = Mathf.Min(vertices.Length, normals.Length);

            for (int i = 0; i < vertexCount; i++)
            {
                var start = transform.TransformPoint(vertices[i]);
                var end = transform.TransformDirection(normals[i]);
                Debug.DrawRay(start, end * normalLength, color);
            }
        }
    }
}
