// Stand-in for NGUI's UIKeyNavigation: the base of UIButtonKeys (key/controller navigation between controls).
using UnityEngine;

public class UIKeyNavigation : MonoBehaviour
{
}
