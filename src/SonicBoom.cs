/*
 * Plays the attached audio source, and the particle system if present, once each time the active
 * aircraft's Velocita rises above 330.
 */
using UnityEngine;

public class SonicBoom : MonoBehaviour {

	private AudioSource sonicBoom;
	/// <summary>
	/// Starting true means no boom plays until the speed has first dropped below 320; the 320 to
	/// 330 gap stops repeats near the threshold.
	/// </summary>
	private bool Match1 = true;

	void Start() {
		
		sonicBoom = transform.GetComponent<AudioSource>();
	    
	}
	
	void FixedUpdate () {
 
		if(Level.ActiveLevel.ActiveAircraft.Velocita > 330 )
		{
			if(!Match1)
			{
				Match1 = true;
				sonicBoom.Play ();
				if(GetComponent<ParticleSystem>()!=null)
				{
					GetComponent<ParticleSystem>().Play();
				}
			}
		}
		else
		 if(Level.ActiveLevel.ActiveAircraft.Velocita < 320)
			Match1 = false;
		
	}

}
