// Stand-in for the Unity engine: renderers and mesh holders. They keep their meshes and materials; nothing draws.
namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material[] m_SharedMaterials = new Material[0];
        private bool m_Instanced;

        public bool enabled { get; set; } = true;

        public Material sharedMaterial
        {
            get
            {
                GiveBlankMaterialOnPlaceholder();
                return m_SharedMaterials.Length > 0 ? m_SharedMaterials[0] : null;
            }
            set
            {
                m_SharedMaterials = new[] {value};
                m_Instanced = false;
            }
        }

        public Material[] sharedMaterials
        {
            get
            {
                GiveBlankMaterialOnPlaceholder();
                return (Material[]) m_SharedMaterials.Clone();
            }
            set
            {
                m_SharedMaterials = (Material[]) (value ?? new Material[0]).Clone();
                m_Instanced = false;
            }
        }

        // The renderer's own copies of its materials, made on first use as the engine does.
        public Material material
        {
            get
            {
                InstantiateMaterials();
                return sharedMaterial;
            }
            set => sharedMaterial = value;
        }

        public Material[] materials
        {
            get
            {
                InstantiateMaterials();
                return sharedMaterials;
            }
            set => sharedMaterials = value;
        }

        // A renderer of a prefab that isn't shipped draws with a blank material, as a shipped one carries its own.
        private void GiveBlankMaterialOnPlaceholder()
        {
            if (m_SharedMaterials.Length == 0 && gameObject != null && gameObject.m_IsPlaceholder)
                m_SharedMaterials = new[] {new Material(Shader.Find("Standard")) {name = "Default-Material"}};
        }

        // A copy shares the materials until it makes its own on first use of .material.
        internal override void AfterCopy()
        {
            m_SharedMaterials = (Material[]) m_SharedMaterials.Clone();
            m_Instanced = false;
        }

        private void InstantiateMaterials()
        {
            GiveBlankMaterialOnPlaceholder();
            if (m_Instanced)
                return;
            for (var i = 0; i < m_SharedMaterials.Length; i++)
                if (m_SharedMaterials[i] != null)
                    m_SharedMaterials[i] = new Material(m_SharedMaterials[i]) {name = m_SharedMaterials[i].name + " (Instance)"};
            m_Instanced = true;
        }

        public Bounds bounds
        {
            get
            {
                var filter = GetComponent<MeshFilter>();
                var mesh = filter != null ? filter.sharedMesh : (this as SkinnedMeshRenderer)?.sharedMesh;
                if (mesh == null)
                    return new Bounds(transform.position, Vector3.zero);
                var local = mesh.bounds;
                var b = new Bounds(transform.TransformPoint(local.min), Vector3.zero);
                for (var i = 0; i < 8; i++) {
                    var corner = new Vector3((i & 1) == 0 ? local.min.x : local.max.x,
                        (i & 2) == 0 ? local.min.y : local.max.y, (i & 4) == 0 ? local.min.z : local.max.z);
                    b.Encapsulate(transform.TransformPoint(corner));
                }
                return b;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }

        // With no skinning here, the current pose is the mesh as it stands.
        public void BakeMesh(Mesh mesh)
        {
            mesh.Clear();
            if (sharedMesh == null)
                return;
            mesh.vertices = sharedMesh.vertices;
            mesh.normals = sharedMesh.normals;
            mesh.uv = sharedMesh.uv;
            mesh.colors = sharedMesh.colors;
            mesh.triangles = sharedMesh.triangles;
        }
    }

    public sealed class MeshFilter : Component
    {
        private Mesh m_Mesh;
        private bool m_Instanced;

        public Mesh sharedMesh
        {
            get => m_Mesh;
            set
            {
                m_Mesh = value;
                m_Instanced = false;
            }
        }

        // The filter's own copy of its mesh, made on first use as the engine does.
        public Mesh mesh
        {
            get
            {
                if (m_Mesh == null) {
                    m_Mesh = new Mesh();
                    m_Instanced = true;
                }
                else if (!m_Instanced) {
                    m_Mesh = Object.Instantiate(m_Mesh);
                    m_Instanced = true;
                }
                return m_Mesh;
            }
            set => sharedMesh = value;
        }

        // A copy shares the mesh until it makes its own on first use of .mesh.
        internal override void AfterCopy()
        {
            m_Instanced = false;
        }
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] m_Positions = new Vector3[0];

        public Color startColor { get; set; } = Color.white;

        public Color endColor { get; set; } = Color.white;

        public int positionCount
        {
            get => m_Positions.Length;
            set => System.Array.Resize(ref m_Positions, value);
        }

        internal override void AfterCopy()
        {
            base.AfterCopy();
            m_Positions = (Vector3[]) m_Positions.Clone();
        }

        public void SetPositions(Vector3[] positions) =>
            System.Array.Copy(positions, m_Positions, System.Math.Min(positions.Length, m_Positions.Length));
    }

    public sealed class Projector : Behaviour
    {
        public float orthographicSize { get; set; } = 2f;
    }
}
