using UnityEngine;

/// <summary>
/// Base of the cockpit controls (switches, levers, buttons, displays of the control panels and the
/// tutorial pointers). Level keys each one "{panel}_{object name}" in SingleControls, so missions
/// and tutorials find them by name. Evidence shows one of the hints prepared under the control's
/// "Evidence" child, named after the gesture or part it points at ("click0", "down", "slider",
/// "Value"...), until the control is next pressed. OnPress receives the press and release of the
/// control, from NGUI or from the keyboard bindings.
/// </summary>
public class SingleControlManager : MonoBehaviour
{
	private GameObject evidenceShown;

	public virtual void Evidence(string verb)
	{
		hideEvidence();
		evidenceShown = transform.Find("Evidence/" + verb).gameObject;
		evidenceShown.SetActive(true);
	}

	public virtual void OnPress(bool pressed)
	{
		if (pressed)
		{
			hideEvidence();
		}
	}

	protected void hideEvidence()
	{
		if (evidenceShown != null)
		{
			evidenceShown.SetActive(false);
			evidenceShown = null;
		}
	}
}
