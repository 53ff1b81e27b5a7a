/*
 * Logs with this GameObject as context whenever the component is disabled.
 */
using UnityEngine;

public class LogDisable : MonoBehaviour {

	 void OnDisable(){		
		Debug.Log("Disable this",gameObject);
	}
}
