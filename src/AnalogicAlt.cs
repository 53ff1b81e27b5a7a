/*
 * Drives an altimeter needle: a coroutine started in OnEnable samples the active state manager's
 * altitude as feet every half second, and Update eases the shown value toward that sample and
 * turns the object about local Z, with RotationInverted flipping the sign.
 */
using UnityEngine;
using System.Collections;
public class AnalogicAlt:MonoBehaviour{
	public bool mode100; // mostra solo unità
	float currentAltitude , altitude; // feets
	public bool RotationInverted;
	private float rotationInversion;
	void Awake()
	{
		rotationInversion = RotationInverted ? -1 : 1;
	}
	void OnEnable () { // can be turn off
		StartCoroutine(updateValue()); // update every 0.5f sec
	}
	System.Collections.IEnumerator updateValue(){
		while(true){
			if (StateManager.ActiveStateManager != null)
			{
				// Dividing by 0.3048 converts metres to feet.
				altitude = StateManager.ActiveStateManager.Altitude / 0.3048f;
			}
			yield return new WaitForSeconds(0.5f);
		}	
	}
	void Update (){
		currentAltitude = Mathf.Lerp (currentAltitude,altitude ,Time.deltaTime*2);
		// In mode100 the needle turns 36 degrees per 100 ft, otherwise 36 degrees per 1000 ft, so
		// 2500 ft gives 900 or 90 degrees.
		if (mode100)
			transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, 
			                                     transform.localEulerAngles.y,
			                                     rotationInversion * (currentAltitude / 100) * 36);
		else
			transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, 
			                                     transform.localEulerAngles.y,
			                                     rotationInversion * (currentAltitude / 1000) * 36); // the mask is fixed to the 1000 dial size
		               
	}
}
