/*
 * Drives an airspeed needle like the altimeter: a coroutine samples speed in knots every half
 * second, and Update eases toward it and maps it onto a dial whose scale tightens at higher
 * speeds.
 */
using UnityEngine;
using System.Collections;
public class AnalogicSpeed:MonoBehaviour{
	float currentSpeed , speed;
	public bool RotationInverted;
	private float rotationInversion;
	void Awake()
	{
		rotationInversion = RotationInverted ? -1 : 1;
	}
	void OnEnable () {
		StartCoroutine(updateValue());
	}
	System.Collections.IEnumerator updateValue(){
		while(true){
			if (StateManager.ActiveStateManager != null)
			{
				// Dividing by 0.514444, the metres per second in one knot, gives knots.
				speed = StateManager.ActiveStateManager.Speed / 0.514444f; // knoten
			}
			yield return new WaitForSeconds(0.5f);
		}
	}
	
	void Update (){
		currentSpeed = Mathf.Lerp (currentSpeed,speed ,Time.deltaTime*2);
		
		// The bands meet without jumps. Up to 20 kn the needle stays at 0; from 20 to 180 kn it
		// moves 0.5625 deg/kn and reaches 90; from 180 to 500 it moves 0.28125 and reaches 180;
		// from 500 to 1400 it moves 0.15 and reaches 315; above that it sits at -35. For example,
		// 100 kn gives 0.5625 × 80 = 45 degrees.
		if (currentSpeed <= 20)
			transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, 
			                                         transform.localEulerAngles.y,
			                                         0); // 0 start
		else if (currentSpeed > 20 && currentSpeed <= 180)
			transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, 
			                                     transform.localEulerAngles.y,
			                                     rotationInversion * (0.5625f * (currentSpeed - 20))); // 0 start
		else if (currentSpeed > 180 && currentSpeed <= 500)
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, 
				                                     transform.localEulerAngles.y,
				                                     rotationInversion * (90 + 0.28125f * (currentSpeed - 180)));
		else if (currentSpeed > 500 && currentSpeed <= 1400)
			transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, 
			                                         transform.localEulerAngles.y,
				                                     rotationInversion * (180 + 0.15f * (currentSpeed - 500)));
		else
			transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, 
			                                         transform.localEulerAngles.y,
				                                     rotationInversion * -35);
		
	}
}
