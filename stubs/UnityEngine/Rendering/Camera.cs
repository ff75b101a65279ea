// Stand-in for the Unity engine: Camera, a perspective view whose point conversions use the real projection maths
// over the Screen size; nothing is rendered.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        private static readonly List<Camera> s_Cameras = new List<Camera>();

        public delegate void CameraCallback(Camera cam);

        /// <summary>
        /// Nothing renders in this stub, so these callbacks are never invoked; Unity calls them
        /// around each camera's render.
        /// </summary>
        public static CameraCallback onPreRender;

        public static CameraCallback onPostRender;

        public Camera()
        {
            s_Cameras.Add(this);
        }

        // The first enabled camera tagged "MainCamera".
        public static Camera main =>
            s_Cameras.FirstOrDefault(c => !c.m_Destroyed && c.isActiveAndEnabled && c.CompareTag("MainCamera"));

        public static Camera[] allCameras => s_Cameras.Where(c => !c.m_Destroyed && c.isActiveAndEnabled).ToArray();

        public static int allCamerasCount => allCameras.Length;

        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;

        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);

        public float fieldOfView { get; set; } = 60f;

        public float nearClipPlane { get; set; } = 0.3f;

        public float farClipPlane { get; set; } = 1000f;

        public int cullingMask { get; set; } = -1;

        /// <summary>
        /// Read-only here and always derived from Screen, whereas Unity also lets aspect be set.
        /// </summary>
        public float aspect => Screen.height > 0 ? (float) Screen.width / Screen.height : 1f;

        internal override void AfterCopy()
        {
            s_Cameras.Add(this);
        }

        internal override void TearDown()
        {
            s_Cameras.Remove(this);
            base.TearDown();
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var local = transform.InverseTransformDirection(position - transform.position);
            var tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            var depth = local.z;
            if (depth == 0f)
                depth = 1e-6f;
            var x = local.x / (depth * tan * aspect);
            var y = local.y / (depth * tan);
            return new Vector3(x * 0.5f + 0.5f, y * 0.5f + 0.5f, local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            var tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            var depth = position.z;
            var local = new Vector3((position.x - 0.5f) * 2f * depth * tan * aspect, (position.y - 0.5f) * 2f * depth * tan,
                depth);
            return transform.position + transform.TransformDirection(local);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) =>
            ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));

        public Ray ScreenPointToRay(Vector3 position)
        {
            var far = ScreenToWorldPoint(new Vector3(position.x, position.y, 1f));
            return new Ray(transform.position, far - transform.position);
        }
    }

    public enum CameraClearFlags
    {
        Skybox = 1,
        SolidColor = 2,
        Depth = 3
    }
}
