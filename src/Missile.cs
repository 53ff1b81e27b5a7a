using UnityEngine;

public class Missile : MonoBehaviour {
    /// <summary>
    /// Kept as a shared enum; the component itself has no behaviour.
    /// </summary>
    public enum Mode {
        Follow, Attack
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
