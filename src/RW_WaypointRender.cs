using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Draws the waypoints of a route on the world map as one mesh: AddWayPoint adds a quad of the
/// given width and height centred on a point of this object's space, and BuildMesh puts the quads
/// added since Clear into the MeshFilter. Each quad shows the icon IconId of the waypoint atlas,
/// iconColumns by iconRows icons counted row by row from the top left.
/// </summary>
[RequireComponent(typeof(MeshFilter))]
public class RW_WaypointRender : MonoBehaviour
{
	public int iconColumns = 4;
	public int iconRows = 4;

	private List<Vector3> vertices = new List<Vector3>();
	private List<Vector2> uvs = new List<Vector2>();
	private List<int> triangles = new List<int>();

	public void Clear()
	{
		vertices.Clear();
		uvs.Clear();
		triangles.Clear();
	}

	public void AddWayPoint(int iconId, Vector3 position, float sizeX, float sizeY)
	{
		int first = vertices.Count;
		float halfX = sizeX / 2f;
		float halfY = sizeY / 2f;
		vertices.Add(position + new Vector3(-halfX, -halfY, 0f));
		vertices.Add(position + new Vector3(-halfX, halfY, 0f));
		vertices.Add(position + new Vector3(halfX, halfY, 0f));
		vertices.Add(position + new Vector3(halfX, -halfY, 0f));

		float u = (float)(iconId % iconColumns) / iconColumns;
		float v = 1f - (float)(iconId / iconColumns + 1) / iconRows;
		float du = 1f / iconColumns;
		float dv = 1f / iconRows;
		uvs.Add(new Vector2(u, v));
		uvs.Add(new Vector2(u, v + dv));
		uvs.Add(new Vector2(u + du, v + dv));
		uvs.Add(new Vector2(u + du, v));

		triangles.AddRange(new int[] { first, first + 1, first + 2, first, first + 2, first + 3 });
	}

	public void BuildMesh()
	{
		Mesh mesh = new Mesh();
		mesh.vertices = vertices.ToArray();
		mesh.uv = uvs.ToArray();
		mesh.triangles = triangles.ToArray();
		GetComponent<MeshFilter>().sharedMesh = mesh;
	}
}
