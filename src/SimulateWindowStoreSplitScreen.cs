/*
 * Declares no members, so it holds no state and runs no code.
 */
using UnityEngine;

public class SimulateWindowStoreSplitScreen : MonoBehaviour {
}
