/*
 * Binds keyboard keys to cockpit controls and flight inputs. Each KeyMapping names a key, a kind
 * of control, a target object and a signed value. BuildHelpLabel, run from Awake, resolves each
 * key code, caches the target component the mapping's kind needs, and clones a help label beside
 * each clickable, slider, switch or rotor target under HelpObjects. Every frame, Update polls each
 * mapping and pushes the change either into InputManager.ActiveInputManager or into the cached
 * component. It shows the labels only while the help key is held. The multiply field is shared
 * per-mapping state that grows while a key is held and resets on release, so held keys speed up.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// One key binding, edited in the inspector. The hidden fields are filled at runtime by
/// KeyBinder.BuildHelpLabel and Update.
/// </summary>
[Serializable]
public class KeyMapping
{
	public enum KeyMappingType
	{
		Button,
		Slider,
		Brake,
		Rudder,
		Throotle,
		Flap,
		Gear,
		Switch,
		Rotor,
		UIButton,
		Selector
	}
	
	public string KeyCodeString;
	public KeyMappingType MapType;
	public GameObject target;
	/// <summary>
	/// The sign gives the direction and the size gives the rate in units per second for Rudder,
	/// Slider and Throotle. For a Rotor, zero makes the key an on/off toggle.
	/// </summary>
	public float value;
	[HideInInspector]
	public KeyCode keyCode;
	[HideInInspector]
	public UISlider slider;
	[HideInInspector]
	public SingleControlManager button;
	[HideInInspector]
	public float multiply;
	/// <summary>
	/// For example, with value 0.5 and the default 0.1, one second of holding gives multiply of
	/// about 0.05, so the rate rises to about 0.55 per second.
	/// </summary>
	public float progressionFactor=0.1f;
	[HideInInspector]
	public GUI_AutopilotRotor rotor;
	[HideInInspector]
	public UIButton uibutton;
	public override string ToString ()
	{
		return string.Format ("[KeyMapping] {0} ({4}) {1} {2} {3}",KeyCodeString,MapType,target,value,keyCode);
	}
}

public class KeyBinder : MonoBehaviour {
	public KeyMapping[] keyMapping;
	protected KeyCode keyCode;
	private KeyCode keyCodeHelp;
	public GameObject HelpLabelReference;
	public GameObject HelpObjects; 
	/// <summary>
	/// The labels are built first and then hidden, so the help overlay stays off until the help key
	/// is pressed.
	/// </summary>
	protected virtual void Awake ()
	{
		BuildHelpLabel();
		HelpObjects.SetActive(false);
	}

	public void BuildHelpLabel()
	{
		// Removes the labels from any earlier call so they don't pile up. Destroy is deferred to
		// the end of the frame, so childCount stays fixed and the index walk visits every child.
		for(int i=0;i<HelpObjects.transform.childCount;i++)
		{
			Destroy(HelpObjects.transform.GetChild(i).gameObject);
		}
		foreach(KeyMapping kmap in keyMapping)
		{
			// Every mapping gets its key resolved, including the kinds that get no label.
			kmap.keyCode = InputKeys.getKeyCodeOf(kmap.KeyCodeString);
			if(kmap.MapType == KeyMapping.KeyMappingType.Slider)
			{
				kmap.slider = kmap.target.GetComponent<UISlider>();
			}
			if(kmap.MapType ==  KeyMapping.KeyMappingType.UIButton)
			{
				kmap.uibutton = kmap.target.GetComponent<UIButton>();
			}
			if(kmap.MapType == KeyMapping.KeyMappingType.Button)
			{
				kmap.button = kmap.target.GetComponent<SingleControlManager>();
			}
			// A Selector is stored in the button field too. Update later treats it as a
			// SingleControlManager_RotatingSwitch.
			if(kmap.MapType == KeyMapping.KeyMappingType.Selector)
			{
				kmap.button = kmap.target.GetComponent<SingleControlManager>();
			}
			if(kmap.MapType == KeyMapping.KeyMappingType.Rotor)
			{
				kmap.rotor = kmap.target.GetComponent<GUI_AutopilotRotor>();
			}
			// Brake, Flap, Gear, Rudder and Throotle keys get no help label.
			if(kmap.MapType == KeyMapping.KeyMappingType.Button ||
			   kmap.MapType == KeyMapping.KeyMappingType.UIButton ||
			   kmap.MapType == KeyMapping.KeyMappingType.Selector ||
			   kmap.MapType == KeyMapping.KeyMappingType.Switch  ||
			   kmap.MapType == KeyMapping.KeyMappingType.Slider ||
			   kmap.MapType == KeyMapping.KeyMappingType.Rotor)
			{
				
				// Clones HelpLabelReference under HelpObjects and anchors it to the target, so the
				// label follows the control on screen.
				GameObject obj = NGUITools.AddChild(HelpObjects,HelpLabelReference);
				UILabel lab = obj.GetComponent<UILabel>();
				UIAnchor anchor = obj.GetComponent<UIAnchor>();
				anchor.container = kmap.target;
				if(kmap.MapType == KeyMapping.KeyMappingType.Slider )
				{
					// Places the slider label 128 pixels along the fill direction, or 256 pixels
					// when the fill is horizontal. A negative value flips the side, so the
					// increase and decrease keys sit at opposite ends.
					float offs = 128.0f;
					if(kmap.value<0.0f)
						offs*= -1.0f;
					if(kmap.slider.fillDirection == UIProgressBar.FillDirection.BottomToTop)
					{
						anchor.relativePixelOffset = new Vector3(0.0f,offs,0.0f);
					}
					if(kmap.slider.fillDirection == UIProgressBar.FillDirection.TopToBottom)
					{
						anchor.relativePixelOffset = new Vector3(0.0f,-offs,0.0f);
					}
					if(kmap.slider.fillDirection == UIProgressBar.FillDirection.LeftToRight)
					{
						anchor.relativePixelOffset = new Vector3(offs*2.0f,0.0f,0.0f);
					}
					if(kmap.slider.fillDirection == UIProgressBar.FillDirection.RightToLeft)
					{
						anchor.relativePixelOffset = new Vector3(-offs*2.0f,0.0f,0.0f);
					}
				}
				if(kmap.MapType == KeyMapping.KeyMappingType.Switch )
				{
					// A Switch label sits at the centre of the target's BoxCollider.
					anchor.relativePixelOffset = kmap.target.GetComponent<BoxCollider>().center;
				}
				if(kmap.MapType == KeyMapping.KeyMappingType.Rotor )
				{
					// Positive rotor keys are labelled at (45, 30) and negative ones at (-45, 30).
					// The zero-value toggle key is labelled at (0, -30).
					float locX = 45.0f;
					float locY = 30.0f;
					if(kmap.value<0.0f)
						locX*= -1.0f;
					if(kmap.value == 0.0f)
					{
						locX = 0.0f;
						locY *= -1.0f;
					}
					anchor.pixelOffset = new Vector3(locX,locY,0.0f);
				}
				// The error is only logged, and the label still shows the text "None".
				if(kmap.keyCode == KeyCode.None)
				{
					Debug.LogError("NONE FOR :"+kmap.KeyCodeString+"\n"+InputKeys.getKeyCodeOf(kmap.KeyCodeString));	
				}
				lab.text = string.Format("{0}",kmap.keyCode.ToString());		
				obj.SetActive(true);
			}
		}

		// The help key is resolved only here, so Update relies on BuildHelpLabel having run.
		keyCodeHelp = InputKeys.getKeyCodeOf("KeyHelp");
	}

	/// <summary>
	/// Lets Update recentre the rudder only when no rudder key at all is held. Otherwise releasing
	/// one key would pull against the other key that is still held.
	/// </summary>
	private bool AnyRudderHeld()
	{
		foreach(KeyMapping k in keyMapping)
		{
			if(k.MapType == KeyMapping.KeyMappingType.Rudder && Input.GetKey(k.keyCode))
				return true;
		}
		return false;
	}

	void Update () {
		foreach(KeyMapping kmap in keyMapping)
		{
			switch(kmap.MapType)
			{
			case KeyMapping.KeyMappingType.Brake:
				if(Input.GetKey(kmap.keyCode))
				{
					// Lerp with factor 5 * deltaTime moves the airbrake a fixed share of the
					// remaining gap each frame. At 60 fps that is about 8% per frame.
					InputManager.ActiveInputManager.Airbrake = Mathf.Lerp(InputManager.ActiveInputManager.Airbrake,1f,Time.deltaTime*5.0f);
				}
				else
				{
					InputManager.ActiveInputManager.Airbrake = Mathf.Lerp(InputManager.ActiveInputManager.Airbrake,0f,Time.deltaTime*5.0f);
				}
				break;
			case KeyMapping.KeyMappingType.Switch:
				if(Input.GetKeyDown(kmap.keyCode))
				{
					kmap.target.SendMessage("OnClick",SendMessageOptions.DontRequireReceiver);
				}
				break;
			// Flaps step through the detents 0, 10, 15, 25 and 40, going up for a positive value
			// and down otherwise. At either end, or at any value outside these detents, the
			// setting is unchanged.
			case KeyMapping.KeyMappingType.Flap:
				if(Input.GetKeyDown(kmap.keyCode))
				{
					if(kmap.value>0.0f)
					{
						if(InputManager.ActiveInputManager.Flaps==0.0f)
						{
							InputManager.ActiveInputManager.Flaps = 10.0f;
						}
						else if(InputManager.ActiveInputManager.Flaps==10.0f)
						{
							InputManager.ActiveInputManager.Flaps = 15.0f;
						}
						else if(InputManager.ActiveInputManager.Flaps==15.0f)
						{
							InputManager.ActiveInputManager.Flaps = 25.0f;
						}
						else if(InputManager.ActiveInputManager.Flaps==25.0f)
						{
							InputManager.ActiveInputManager.Flaps = 40.0f;
						}
					}
					else
					{
						
						if(InputManager.ActiveInputManager.Flaps==40.0f)
						{
							InputManager.ActiveInputManager.Flaps = 25.0f;
						}
						else if(InputManager.ActiveInputManager.Flaps==10.0f)
						{
							InputManager.ActiveInputManager.Flaps = 0.0f;
						}
						else if(InputManager.ActiveInputManager.Flaps==15.0f)
						{
							InputManager.ActiveInputManager.Flaps = 10.0f;
						}
						else if(InputManager.ActiveInputManager.Flaps==25.0f)
						{
							InputManager.ActiveInputManager.Flaps = 15.0f;
						}
					}
				}
				break;
				
			case KeyMapping.KeyMappingType.Gear:
				if(Input.GetKeyDown(kmap.keyCode))
				{
					// Acts only when StatoAereo is ATTERRATO. Lowering a raised gear also needs a
					// speed under 150, while raising a lowered gear has no speed check. At 150 or
					// more with the gear up, the GearLimit info is shown instead.
					if((InputManager.ActiveInputManager.StatoAereo == eAereoState.ATTERRATO) && 
						(((InputManager.ActiveInputManager.StatoLandingGear == eGearState.UP) 
					    && (StateManager.ActiveStateManager.Speed<150.0f)) || 
					    (InputManager.ActiveInputManager.StatoLandingGear == eGearState.DOWN)))
					{
						if(InputManager.ActiveInputManager.StatoLandingGear == eGearState.UP)
						{
							InputManager.ActiveInputManager.AnimLandingGearDown();
						}
						else
						{
							InputManager.ActiveInputManager.AnimLandingGearUp();
						}
					}
					else if((InputManager.ActiveInputManager.StatoAereo == eAereoState.ATTERRATO) && (InputManager.ActiveInputManager.StatoLandingGear == eGearState.UP) && (StateManager.ActiveStateManager.Speed>=150.0f))
					{
						Level.ActiveLevel.showGenericInfoEvidence("GearLimit");
					}
				}
				break;
			case KeyMapping.KeyMappingType.Rudder:
				if(Input.GetKey(kmap.keyCode))
				{
					if(kmap.value>0.0f)
					{
						// The rate is value + multiply, clamped to [-1, 1]. For example, value 1
						// and multiply 0.5 at 60 fps add 0.025 per frame.
						InputManager.ActiveInputManager.RudderValue = Mathf.Clamp(InputManager.ActiveInputManager.RudderValue+(kmap.value+kmap.multiply)*Time.deltaTime,-1.0f,1.0f);
					}
					else
					{
						InputManager.ActiveInputManager.RudderValue = Mathf.Clamp(InputManager.ActiveInputManager.RudderValue+(kmap.value+kmap.multiply)*Time.deltaTime,-1.0f,1.0f);
					}
					// multiply takes the sign of value, so a held negative key also speeds up
					// toward -1.
					kmap.multiply+= kmap.value*Time.deltaTime*kmap.progressionFactor;
				}
				else
				{
					// Once no rudder key is held the rudder recentres at rate 2 per second.
					if(!AnyRudderHeld())
						InputManager.ActiveInputManager.RudderValue= Mathf.Lerp(InputManager.ActiveInputManager.RudderValue,0.0f,Time.deltaTime*2.0f);
					// Each released rudder key clears its own acceleration, even while the other
					// rudder key is still held.
					kmap.multiply=0.0f;
				}
				break;
			case KeyMapping.KeyMappingType.Slider:
				// A numberOfSteps of zero means a continuous slider that moves while the key is
				// held. Any other number makes one step per key press.
				if(kmap.slider.numberOfSteps == 0)
				{
					if(Input.GetKey(kmap.keyCode))
					{
						// Tells the slider and its parent that a key is driving it, before the
						// value changes.
						kmap.slider.SendMessage("KeyCommand",SendMessageOptions.DontRequireReceiver);
						kmap.slider.transform.parent.gameObject.SendMessage("KeyCommand",SendMessageOptions.DontRequireReceiver);
						kmap.slider.value = Mathf.Clamp01(kmap.slider.value+(kmap.value+kmap.multiply)*Time.deltaTime);
						kmap.multiply+= kmap.value*Time.deltaTime*kmap.progressionFactor;
					}
					else
					{
						kmap.multiply=0.0f;
					}
				}
				else
				{
					if(Input.GetKeyDown(kmap.keyCode))
					{
						if(kmap.value>0.0f)
						{
							// With numberOfSteps 4, each press moves the value by 0.25, clamped to
							// [0, 1].
							kmap.slider.value = Mathf.Clamp01(kmap.slider.value+(1.0f/kmap.slider.numberOfSteps));
						}
						else
						{
							kmap.slider.value = Mathf.Clamp01(kmap.slider.value-(1.0f/kmap.slider.numberOfSteps));
						}
					}
				}
				break;
			case KeyMapping.KeyMappingType.Throotle:
				// A positive key raises Potenza. A negative key lowers it, and once Potenza
				// reaches zero while that key is still held, Inversori rises at 0.3 per second,
				// reaching 1 after about 3.3 seconds.
				if(kmap.value>0.0f)
				{
					if(Input.GetKey(kmap.keyCode))
					{
						InputManager.ActiveInputManager.Potenza = Mathf.Clamp01(InputManager.ActiveInputManager.Potenza + kmap.value*Time.deltaTime);
					}
				}
				else
				{
					if(Input.GetKey(kmap.keyCode))
					{
						InputManager.ActiveInputManager.Potenza = Mathf.Clamp01(InputManager.ActiveInputManager.Potenza + kmap.value*Time.deltaTime);
						if(InputManager.ActiveInputManager.Potenza ==0.0f)
						{
							InputManager.ActiveInputManager.Inversori = Mathf.Clamp01(InputManager.ActiveInputManager.Inversori + 0.3f*Time.deltaTime);
						}
					}
                    // Inversori drains at 0.3 per second whenever the key is released or Stato is
                    // not ATERRA.
                    if ((InputManager.ActiveInputManager.Inversori > 0.0f))
					{
                        if (!Input.GetKey(kmap.keyCode) || Level.ActiveLevel.ActiveAircraft.Stato != eAereoState.ATERRA)
						{
							InputManager.ActiveInputManager.Inversori = Mathf.Clamp01(InputManager.ActiveInputManager.Inversori - 0.3f*Time.deltaTime);		
						}
					}
				}
				
				break;
			case KeyMapping.KeyMappingType.Button:
				// Forwards the key's press and release as OnPress(true) and OnPress(false), so the
				// button tracks the key being held.
				if(Input.GetKeyDown(kmap.keyCode))
				{
					kmap.button.OnPress(true);
				}
				if(Input.GetKeyUp(kmap.keyCode))
				{
					kmap.button.OnPress(false);
				}
				break;
			case KeyMapping.KeyMappingType.Selector:
				// Fires OnClick once per key press, not while the key is held.
				if(Input.GetKeyDown(kmap.keyCode))
				{
					(kmap.button as SingleControlManager_RotatingSwitch).OnClick();
				}
				break;
			case KeyMapping.KeyMappingType.UIButton:
				if(Input.GetKeyDown(kmap.keyCode))
				{
					kmap.uibutton.SendMessage("OnClick");
				}
				break;
			case KeyMapping.KeyMappingType.Rotor:
				if(kmap.value == 0f)
				{
					if(Input.GetKeyDown(kmap.keyCode))
					{
						kmap.rotor.OnOff();
					}
				}
				else
				{
					if(Input.GetKey(kmap.keyCode))
					{
						// Clamping multiply to [0, 10] caps the rotation at 11 times value.
						// multiply grows by 0.5 * progressionFactor per second, so with 0.1 the
						// cap is reached after 200 seconds.
						kmap.rotor.KeyRotate(kmap.value*(1.0f+Mathf.Clamp(kmap.multiply,0.0f,10.0f)));
						kmap.multiply+=kmap.progressionFactor*Time.deltaTime*0.5f;
					}
					else
					{
						kmap.multiply=0.0f;
					}
				}
				break;
			}
		}
		// The labels are shown on key-down and hidden on key-up.
		if(Input.GetKeyDown(keyCodeHelp))
		{
			HelpObjects.SetActive(true);
		}
		if(Input.GetKeyUp(keyCodeHelp))
		{
			HelpObjects.SetActive(false);
		}
		// Also hides the labels on any frame where the help key isn't down, even if no key-up
		// event arrived.
		if(HelpObjects.activeSelf)
		{
			if(!Input.GetKey(keyCodeHelp))
			{
				HelpObjects.SetActive(false);
			}
		}
	}
}
