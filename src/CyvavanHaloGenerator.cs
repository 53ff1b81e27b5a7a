/*
 * Builds one mesh that draws many halos, one quad per halo, and wraps it in a new GameObject whose
 * MeshRenderer uses the given material. All four vertices of a quad sit on the halo's center. The
 * corner offsets, scaled by the halo size, go in uv2, with texture coordinates in uv and the halo
 * color in the vertex colors. Because the positions alone span no area, the bounds are widened in
 * y from the lowest and highest corner heights gathered in the vertex loop. The generated arrays
 * stay in the public fields until the next call.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class CyvavanHaloGenerator
{

    public Vector3[] verts;
    public Vector3[] normals;
    public Vector2[] uvs;
    public Vector2[] uvs2;
    public Color[] colors;
    public int[] indices;
    public float minY = float.PositiveInfinity;
    public float maxY = float.NegativeInfinity;

    /// <summary>
    /// One halo: its center, its half-width (corners lie at plus or minus size), and the color
    /// given to all four of its vertices.
    /// </summary>
    public class CyvavanHaloDef
    {
        public Vector3 position;
        public float size;
        public Color color;

        public CyvavanHaloDef(Vector3 pos, float _size, Color _color )
        {
            position = pos;
            size = _size;
            color = _color;
        }
    }

    public GameObject CreateHaloGameObject( CyvavanHaloDef[] halos, Material material )
    {

        // one quads in-plane
        Vector2 uvTL 	= new Vector2(1.0f, 0.0f); 
        Vector2 uvTR 	= new Vector2(0.0f, 0.0f); 
        Vector2 uvBR	= new Vector2(0.0f, 1.0f); 
        Vector2 uvBL 	= new Vector2(1.0f, 1.0f); 
        float scale 	= 1f; 

        // Unit corners, counterclockwise in the xy plane from bottom left; each is scaled by the
        // halo size into uv2.
        Vector3 p1 = new Vector3(-1, -1, 0) * scale; 
        Vector3 p2 = new Vector3(1, -1, 0) * scale; 
        Vector3 p3 = new Vector3(1, 1, 0) * scale;  
        Vector3 p4 = new Vector3(-1, 1, 0) * scale;  

		// Generate Verts
        verts 	= new Vector3[halos.Length*4]; 
        uvs 	= new Vector2[halos.Length*4]; 
        uvs2 	= new Vector2[halos.Length*4]; 
        colors 	= new Color[halos.Length*4]; 
        indices = new int[halos.Length*6]; 

        // Something to make sure we calc the bound box right
        minY = float.PositiveInfinity;
        maxY = float.NegativeInfinity;

        for( int h = 0; h < halos.Length; h++ )
        {
            var halodef = halos[h];

            // Halo h owns vertices 4h to 4h+3 and indices 6h to 6h+5, so halo 2 uses vertices 8 to
            // 11.
            int firstVertex = h*4;

            float scaleFactor = halodef.size;
            var center = halodef.position; 

            uvs2[firstVertex+0] = p1 * scaleFactor; 
            uvs2[firstVertex+1] = p2 * scaleFactor; 
            uvs2[firstVertex+2] = p3 * scaleFactor; 
            uvs2[firstVertex+3] = p4 * scaleFactor;

            // Record the min/max y for constructing the right bounding box
            minY = Mathf.Min(center.y + uvs2[firstVertex+0].y,  minY);
            maxY = Mathf.Max(center.y + uvs2[firstVertex+2].y, maxY);

            uvs[firstVertex+0] = uvTL; 
            uvs[firstVertex+1] = uvTR; 
            uvs[firstVertex+2] = uvBR; 
            uvs[firstVertex+3] = uvBL;
            
            //
            // Tris
            //
            var firstIdx = h*6;
            // Two triangles, 0-1-2 and 2-3-0, meet along the diagonal from corner 0 to corner 2.
            indices[firstIdx+0] = firstVertex+0; 
            indices[firstIdx+1] = firstVertex+1; 
            indices[firstIdx+2] = firstVertex+2;
            indices[firstIdx+3] = firstVertex+2;
            indices[firstIdx+4] = firstVertex+3;
            indices[firstIdx+5] = firstVertex+0;

            // Every corner is the center, so the quad has no area until a shader adds the uv2
            // offset.
            verts[firstVertex+0] = center; 
            verts[firstVertex+1] = center; 
            verts[firstVertex+2] = center; 
            verts[firstVertex+3] = center;
            
            colors[firstVertex+0] = halodef.color; 
            colors[firstVertex+1] = halodef.color; 
            colors[firstVertex+2] = halodef.color; 
            colors[firstVertex+3] = halodef.color;
        }

        var go = new GameObject("CyvavanHalo");

        //
        // Mesh
        //
        var mf = go.AddComponent<MeshFilter>();
        mf.sharedMesh = new Mesh();
        mf.sharedMesh.vertices = verts;
        mf.sharedMesh.normals = normals;
        mf.sharedMesh.uv = uvs;
        mf.sharedMesh.uv2 = uvs2;
        mf.sharedMesh.colors = colors;
        mf.sharedMesh.triangles = indices;

        // Adjust the bounds to be the proper size.  Normally the bounds are calculated from the
        // position of the verts - we need them to be bigger.
        var boundingBox = mf.sharedMesh.bounds;
        var bbSize = boundingBox.size;
        // Halos at y 0 with size 2 and at y 10 with size 1 give minY -2, maxY 11 and a height of
        // 13; x, z and the center still come from the vertex positions.
        bbSize.y = maxY - minY;
        boundingBox.size = bbSize;
        mf.sharedMesh.bounds = boundingBox;

        // Passing true frees the CPU-side copy, so script can no longer read or change the mesh
        // data afterwards.
        mf.sharedMesh.UploadMeshData(true);

        var mr = go.AddComponent<MeshRenderer>();
        mr.shadowCastingMode = ShadowCastingMode.Off;
        mr.sharedMaterial = material;
        mr.receiveShadows = false;
        mr.useLightProbes = false;
        mr.reflectionProbeUsage = ReflectionProbeUsage.Off;

        return go;
    }
}
