// Stand-in for Unity's Renderer, MeshFilter and Mesh: materials and bounds kept, nothing drawn.
namespace UnityEngine
{
    /// <summary>
    /// material hands out this renderer's own copy of the shared material (made on first use, as
    /// in Unity). bounds are a unit box at the transform, scaled by its world scale.
    /// </summary>
    public class Renderer : Component
    {
        private Material[] m_SharedMaterials = { new Material(Shader.Find("Standard")) };
        private bool m_HasOwnMaterial;

        public bool enabled { get; set; } = true;

        public Material sharedMaterial
        {
            get { return m_SharedMaterials.Length > 0 ? m_SharedMaterials[0] : null; }
            set
            {
                m_SharedMaterials = new[] { value };
                m_HasOwnMaterial = false;
            }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_SharedMaterials.Clone(); }
            set
            {
                m_SharedMaterials = (Material[])value.Clone();
                m_HasOwnMaterial = false;
            }
        }

        public Material material
        {
            get
            {
                if (!m_HasOwnMaterial && sharedMaterial != null)
                {
                    Material[] materials = (Material[])m_SharedMaterials.Clone();
                    materials[0] = new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" };
                    m_SharedMaterials = materials;
                    m_HasOwnMaterial = true;
                }
                return sharedMaterial;
            }
            set { sharedMaterial = value; }
        }

        public Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Mathf.Abs(scale.x), Mathf.Abs(scale.y), Mathf.Abs(scale.z)));
            }
        }
    }

    public class Mesh : Object
    {
        public Color[] colors { get; set; } = new Color[0];
    }

    public class MeshFilter : Component
    {
        private Mesh m_Mesh;

        public Mesh mesh
        {
            get
            {
                if (m_Mesh == null)
                {
                    m_Mesh = new Mesh { name = gameObject.name };
                }
                return m_Mesh;
            }
            set { m_Mesh = value; }
        }
    }
}
