// Stand-in for the Unity engine: Plane (a normal and a distance from the origin) and GeometryUtility's frustum tests.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Plane
    {
        private Vector3 m_Normal;
        private float m_Distance;

        public Plane(Vector3 inNormal, Vector3 inPoint)
        {
            m_Normal = inNormal.normalized;
            m_Distance = -Vector3.Dot(m_Normal, inPoint);
        }

        public Vector3 normal { get => m_Normal; set => m_Normal = value; }

        public float distance { get => m_Distance; set => m_Distance = value; }

        public float GetDistanceToPoint(Vector3 point) => Vector3.Dot(m_Normal, point) + m_Distance;
    }

    public static class GeometryUtility
    {
        // The six planes bounding what the camera sees (left, right, bottom, top, near, far), normals facing inwards.
        public static Plane[] CalculateFrustumPlanes(Camera camera)
        {
            // The planes are built from fieldOfView and aspect alone, while Unity derives them
            // from the camera's projection matrix, so an orthographic camera gets a perspective
            // frustum in this stub instead of Unity's box.
            var t = camera.transform;
            var position = t.position;
            var forward = t.forward;
            var right = t.rotation * Vector3.right;
            var up = t.up;
            var tanY = Mathf.Tan(camera.fieldOfView * 0.5f * Mathf.Deg2Rad);
            var tanX = tanY * camera.aspect;
            var leftEdge = (forward - right * tanX).normalized;
            var rightEdge = (forward + right * tanX).normalized;
            var bottomEdge = (forward - up * tanY).normalized;
            var topEdge = (forward + up * tanY).normalized;
            return new[] {
                new Plane(Vector3.Cross(up, leftEdge), position),
                new Plane(Vector3.Cross(rightEdge, up), position),
                new Plane(Vector3.Cross(bottomEdge, right), position),
                new Plane(Vector3.Cross(right, topEdge), position),
                new Plane(forward, position + forward * camera.nearClipPlane),
                new Plane(-forward, position + forward * camera.farClipPlane)
            };
        }

        // False when the box lies wholly behind any of the planes.
        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            var min = bounds.min;
            var max = bounds.max;
            foreach (var plane in planes) {
                var n = plane.normal;
                var farthest = new Vector3(n.x >= 0f ? max.x : min.x, n.y >= 0f ? max.y : min.y, n.z >= 0f ? max.z : min.z);
                if (plane.GetDistanceToPoint(farthest) < 0f)
                    return false;
            }
            return true;
        }
    }
}
