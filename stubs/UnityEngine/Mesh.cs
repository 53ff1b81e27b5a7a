// Stand-in for Unity's Mesh, MeshFilter and Bounds: keep the mesh data the code sets and the bounds of its vertices (blank drawing).
namespace UnityEngine
{
    public struct Bounds
    {
        Vector3 m_Center;
        Vector3 m_Extents;

        public Bounds(Vector3 center, Vector3 size)
        {
            m_Center = center;
            m_Extents = size * 0.5f;
        }

        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        public Vector3 size { get { return m_Extents * 2f; } set { m_Extents = value * 0.5f; } }
        public Vector3 extents { get { return m_Extents; } set { m_Extents = value; } }
    }

    public sealed class Mesh : Object
    {
        Vector3[] m_Vertices = new Vector3[0];

        public Vector3[] normals;
        public Vector2[] uv;
        public Vector2[] uv2;
        public Color[] colors;
        public int[] triangles;
        public Bounds bounds;
        internal bool readable = true;

        // Setting the vertices recomputes the bounds around them.
        public Vector3[] vertices
        {
            // This gives the stored array itself, so writing into it changes the mesh, whereas
            // Unity's getter returns a copy that must be assigned back.
            get { return m_Vertices; }
            set
            {
                m_Vertices = value;
                if (value == null || value.Length == 0) { bounds = new Bounds(Vector3.zero, Vector3.zero); return; }
                Vector3 min = value[0], max = value[0];
                for (int i = 1; i < value.Length; i++)
                {
                    Vector3 v = value[i];
                    if (v.x < min.x) min.x = v.x; if (v.y < min.y) min.y = v.y; if (v.z < min.z) min.z = v.z;
                    if (v.x > max.x) max.x = v.x; if (v.y > max.y) max.y = v.y; if (v.z > max.z) max.z = v.z;
                }
                bounds = new Bounds((min + max) * 0.5f, max - min);
            }
        }

        public void UploadMeshData(bool markNoLongerReadable)
        {
            if (markNoLongerReadable) readable = false;
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }
}
