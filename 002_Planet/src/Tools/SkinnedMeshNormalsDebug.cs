/*
 * Draws the normals of a skinned mesh in its current pose, and tangents if enabled, as debug rays
 * every frame. Update bakes the SkinnedMeshRenderer into a temporary mesh, passes its vertices to
 * NormalsDebug.DrawNormals, then destroys that mesh.
 */
using System.Linq;
using UnityEngine;

namespace Planet.Tools
{
    public class SkinnedMeshNormalsDebug : MonoBehaviour
    {
        [SerializeField]
        private float _normalLength = 0.1f;
        [SerializeField]
        private bool _drawTangents;

        private SkinnedMeshRenderer _renderer;

        private void Start()
        {
            _renderer = GetComponent<SkinnedMeshRenderer>();
        }

        private void Update()
        {
            if (_renderer == null)
            {
                return;
            }
            var mesh = new Mesh();
            _renderer.BakeMesh(mesh);
            NormalsDebug.DrawNormals(mesh.vertices, mesh.normals, transform, _normalLength, Color.green);
            if (_drawTangents)
            {
                NormalsDebug.DrawNormals(mesh.vertices, mesh.tangents.Select(v => (Vector3)v).ToArray(), transform,
                    _normalLength, Color.red);
            }
            // Destroying the baked mesh every frame stops a new Mesh from building up on each
            // Update.
            Destroy(mesh);
        }
    }
}
