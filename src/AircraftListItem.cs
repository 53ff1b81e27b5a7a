/*
 * Shows one aircraft entry in a list. Load stores the aircraft, sets its title and shows a "new"
 * badge until a PlayerPrefs flag marks the aircraft as used. While the entry is enabled, it
 * refreshes the locked or completed status every two seconds, and each frame it slides the badge
 * toward one of two positions depending on whether this aircraft is the one being shown. A click
 * makes this the shown aircraft and asks the parent list manager to reload the slider.
 */
using UnityEngine;

public class AircraftListItem : MonoBehaviour {
	
	public UILabel title;
	public UISprite sprStatus;
	public UISprite sprNew;
	public UIButton button;
	public Color statusAvailable;
	public Color statusNotAvailable;
	
	protected AircraftsData.AircraftData aircraft;
	protected UISprite sprite;
	
	void OnEnable() {
		// The first check runs one second after enabling, then every two seconds; checkAvailable
		// reads aircraft and sprite, so Load must have run by then.
		InvokeRepeating("checkAvailable", 1f, 2f);
	}
	
	void OnDisable() {
		CancelInvoke();
	}

	public void Load(AircraftsData.AircraftData aircraft) {
		this.aircraft = aircraft;
		// The badge is visible while the key is missing or still 0.
		sprNew.enabled = PlayerPrefs.GetInt("AIRCRAFT_IS_USED_" + aircraft.id, 0) == 0;
		sprite = button.GetComponent<UISprite>();
		title.text = aircraft.Title;
		enabled = true;
	}
	
	void Update() {		
		if(aircraft != null && Master.ShowedAircraft == aircraft.id)
		{
			if(sprNew.enabled) {
				// The badge drops to y -34 while this aircraft is shown and returns to y -22
				// otherwise, easing a fraction of the gap each frame.
				sprNew.transform.localPosition = Vector3.Lerp(sprNew.transform.localPosition, new Vector3(43,-34,0f), Time.deltaTime * 4f);
			}
		}else{
			if(sprNew.enabled) {
				sprNew.transform.localPosition = Vector3.Lerp(sprNew.transform.localPosition, new Vector3(43,-22,0f), Time.deltaTime * 4f);
			}
		}
	}

	public void Action() {
		Master.ShowedAircraft = aircraft.id;
		GetComponentInParent<AircraftListManager>().refreshSlideAircraft();
	}
	
	private void checkAvailable () {
		if(AircraftsData.isAircraftPurchased(aircraft.id))
		{
			title.color = sprite.color = sprStatus.color = statusAvailable;
			title.alpha = sprStatus.alpha = 1f;
			sprStatus.spriteName = "icon_completed";
		}else{
			title.color = sprite.color = sprStatus.color = statusNotAvailable;
			title.alpha = sprStatus.alpha = 1f;
			sprStatus.spriteName = "icon_locked_home_small";
		}
	}
	
	
}
