using UnityEngine;

/// <summary>
/// Container implementation of support for drag & drop functionality.
/// </summary>

[AddComponentMenu("NGUI/Examples/Drag and Drop Container")]
public class DragDropContainer : MonoBehaviour { }
