/*
 * Publishes this object's transform in a static field during Awake.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Examples/Drag and Drop Root")]
public class DragDropRoot : MonoBehaviour
{
	static public Transform root;
	
	void Awake() { root = transform; }
}
