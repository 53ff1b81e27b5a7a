using UnityEngine;

public class MeshHelper {


  /// <summary>
  /// Names are resolved with Transform.Find relative to the given transform, so paths like "a/b"
  /// work. Names that are not found are skipped.
  /// </summary>
  public static  void Hide(Transform transform, string[] meshes) {
        foreach (string mesh in meshes)
        {
            Transform target = transform.Find(mesh);

            if (target)
            {
                 HideMesh(target);
            }
        }
    }

    public static void Show(Transform transform, string[] meshes)
    {
        foreach (string mesh in meshes)
        {
            Transform target = transform.Find(mesh);

            if (target)
            {
                ShowMesh(target);
            }
        }
    }

    /// <summary>
    /// Hides the main, and all its children techniques.
    /// </summary>
    /// <param name='main'>
    /// Main.</param>
    public static void HideMesh (GameObject main)
	{
		HideMesh(main.transform);
	}

    public static void HideMesh(GameObject[] main)
    {
        foreach (GameObject target in main)
        {
            if (target != null)
            {
                HideMesh(target.transform);
            }
        }
    }


    /// <summary>
    /// Hides the main, and all its children techniques.
    /// </summary>
    /// <param name='main'>
    /// Main.
    /// </param>
    public static void HideMesh (Transform main)
    {
        // Children are handled depth-first before the parent, so the whole subtree is hidden. Only
        // MeshRenderers are touched; skinned or other renderers stay visible.
        foreach (Transform t in main) {
            HideMesh(t);
        }

		MeshRenderer renderer =  main.GetComponent ("MeshRenderer") as MeshRenderer;
		if (renderer) {
			renderer.enabled =false;
		}
	}


	/// <summary>
	/// Shows the mesh.
	/// </summary>
	/// <param name='main'>
	/// Main.
	/// </param>
	public static  void ShowMesh (GameObject main)
	{
		ShowMesh(main.transform);
	}

    /// <summary>
    /// Unlike the HideMesh array overload, a null entry here throws.
    /// </summary>
    public static void ShowMesh(GameObject[] main)
    {
        foreach (GameObject target in main)
        {
            ShowMesh(target.transform);
        }
    }

    /// <summary>
    /// Shows the mesh.
    /// </summary>
    /// <param name='main'>
    /// Main.
    /// </param>
    public static void ShowMesh (Transform main)
	{


        // Mirrors HideMesh: re-enables every MeshRenderer in the subtree, including ones that were
        // disabled on purpose.
        foreach (Transform t in main) {
            ShowMesh(t);
        }

		MeshRenderer renderer=  main.GetComponent ("MeshRenderer") as MeshRenderer;
		if (renderer) {
			renderer.enabled =true;
		}
	}


	/// <summary>
	/// Hides the mesh by name.
	/// </summary>
	/// <param name='names'>
	/// Names.
	/// </param>
	public static void HideMeshByName (string[] names )
	{

        // GameObject.Find searches the whole scene and only finds active objects, so
        // hidden-but-active meshes are found but deactivated objects are not.
        foreach (string name in names)
        {
            GameObject go = GameObject.Find(name);
            if (go)
            {
                HideMesh(go.transform);
            }
        }
    }
	
		public static void ShowMeshByName (string[] names)
	{
        foreach (string name in names)
        {
            GameObject go = GameObject.Find(name);
            if (go)
            {
                ShowMesh(go.transform);
            }
        }
	}
}
