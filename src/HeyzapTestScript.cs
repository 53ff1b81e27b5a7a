/*
 * Declares an empty MonoBehaviour with no fields, callbacks or behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeyzapTestScript : MonoBehaviour
{
}
