/*
 * Drives the pop-up for a selected map pin. Selecting a pin stores it as nextAirport. If the panel
 * is hidden and still, it is filled at once; if it is visible, the hider is told to hide first.
 * Hided loads the airport from RW_Main, writes the labels, makes it current and shows the panel
 * again. Add and Remove pass the pin to menuViewWorld, swap the two buttons and pick the pointType
 * icon from the pin's place in the flight plan.
 */
using UnityEngine;
using System.Linq;

public class AirportPopUp : MonoBehaviour {
	private SingleControlManager_Hider hider;

	private string currentAirport;
	private string nextAirport;

	public UILabel title;
	public UILabel description;
	public UILabel detail; 

	[HideInInspector]
	public MapPin pin;

	public MenuViewWorld menuViewWorld;

	public GameObject ButtomAdd;
	public GameObject ButtomRemove;

	public UISprite pointType;

	private void Awake()
	{
		this.hider=this.GetComponent<SingleControlManager_Hider>();
	}

	public void ShowAirport(MapPin selectedPin)
	{
		this.pin=selectedPin;
		var selectedAirport=this.pin.Id;

		// While the hider is still moving, Hided is not called from here and nextAirport waits.
		if(this.hider.isHide)
		{
			this.nextAirport=selectedAirport;
			if(!this.hider.isMoving)
			{
				this.Hided();
			}
		}else
		{
			// Reselecting the airport already shown changes nothing.
			if(this.currentAirport!=selectedAirport)
			{
				this.nextAirport=selectedAirport;
				this.hider.isHide=true;
			}
		}	
	}

	public void Hide()
	{
		this.hider.isHide=true;
		// A null nextAirport makes Hided do nothing, so the panel stays hidden.
		this.nextAirport=null;
	}

	private void Hided()
	{
		if(this.nextAirport!=null)
		{
			var airport=RW_Main.getAirport(this.nextAirport);
			this.title.text=airport.Ident;
			this.description.text=airport.Name;
			this.detail.text=string.Format("{0}, {1}, {2} {3}",airport.Continent,airport.Country,airport.City,airport.ToDecimalGradeString());
			this.currentAirport=this.nextAirport;
			this.hider.isHide=false;

			var points=RW_Main.FlightPlan.Points.Where(waypoint=>waypoint.uid==airport.uid);
			var alreadyAdded=points.Count()>0;
			ButtomAdd.SetActive(!alreadyAdded);
			ButtomRemove.SetActive(alreadyAdded);

			// The first match's index picks the icon: index 0 is takeoff, the last index is
			// landing, and anything between is both. With a single point, index 0 is tested first
			// and wins.
			if(alreadyAdded)
			{
				var index=RW_Main.FlightPlan.Points.IndexOf(points.First());
				if (index == 0)
                {
					this.pointType.spriteName="fp_takeoff";
				}else
					if(index == RW_Main.FlightPlan.Points.Count - 1)
					{
						this.pointType.spriteName="fp_land";
					}else
					{
						this.pointType.spriteName="fp_takeoffland";
					}
			}
		}
	}

	private void Showed()
	{
		
	}

	public void Add()
	{
		Debug.Log("Add()");
		// Ignored while the panel is hidden or animating, so a half-shown pop-up can't change the
		// route.
		if(this.hider.isHide||this.hider.isMoving) return;
		Debug.Log("Add() ok");
		this.menuViewWorld.AddToRoute(this.pin);
		ButtomAdd.SetActive(false);
		ButtomRemove.SetActive(true);

		var points=RW_Main.FlightPlan.Points.Where(waypoint=>waypoint.Ident==this.pin.Id).ToList();
		var index=RW_Main.FlightPlan.Points.IndexOf(points.First());
		
		if (index == 0)
		{
			this.pointType.spriteName="fp_takeoff";
		}else
			if(index == RW_Main.FlightPlan.Points.Count - 1)
			{
				this.pointType.spriteName="fp_land";
			}else
			{
				this.pointType.spriteName="fp_takeoffland";
			}
	}

	public void Remove()
	{
		if(this.hider.isHide||this.hider.isMoving) return;
		this.menuViewWorld.RemoveFromRoute(this.pin);
		ButtomAdd.SetActive(true);
		ButtomRemove.SetActive(false);
	}
}
