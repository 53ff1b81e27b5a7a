// Stand-in for NGUI's UIRoot: marks the top of an NGUI hierarchy; its transform's scale maps pixels to UI units.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
}
