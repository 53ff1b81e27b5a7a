using UnityEngine;

public class UVWave : MonoBehaviour 
{
	private Material mat;

	public float speed = 10.0f;

	public float size = 20.0f;

	private float angle;

	// Use this for initialization
	void Awake () 
	{
		mat = GetComponent<Renderer>().sharedMaterial;
	}
	
	// Update is called once per frame
	void Update () 
	{
		angle += speed * Time.deltaTime;
		// The offset swings between -size and +size. A speed of 10 rad/s gives about 1.6 cycles
		// per second, and the change affects every renderer sharing this material.
		mat.SetTextureOffset( "_Sea", new Vector2( Mathf.Cos( angle ) * size, 0 ) );
	}
}
