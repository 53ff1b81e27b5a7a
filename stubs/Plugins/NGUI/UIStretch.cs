// Stand-in for NGUI's UIStretch: keeps the initial size it would stretch from; resizes nothing.
using UnityEngine;

public class UIStretch : MonoBehaviour
{
	public Vector2 initialSize = new Vector2(1f, 1f);
}
