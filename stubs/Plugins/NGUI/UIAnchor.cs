// Stand-in for NGUI's UIAnchor: keeps the container and offsets it would anchor its object to; moves nothing.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public GameObject container;
	public Vector2 relativePixelOffset = Vector2.zero;
	public Vector2 pixelOffset = Vector2.zero;
}
