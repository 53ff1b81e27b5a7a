using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The pins of a map (the world map of MenuViewWorld); ActiveMapManager is the last one woken.
/// The map plane MapMove.Map1 is a Mercator map of the world from longitude -180 to 180 across its
/// width (two lossyScale.x), north up, both axes at that scale; with Polar it is a polar map
/// centred on the North Pole instead. RefCamera's orthographicSize is the zoom.
/// A pin shows while the zoom is between its MinZoom and MaxZoom, unless forced (ShowAlways,
/// ForceHide); a pin of ForceType.None also stays hidden where it would cover a pin of the same or
/// a higher layer. A shown pin is a copy of the prefab Menu/{ResourceName} under this object,
/// labelled with its Label, turned by its Orientation and kept at one size on screen.
/// A tap (a press released where it began) within baseDistanceForClick +
/// variabileDistanceForClick x zoom pixels of an airport pin of pinFixedGroupManager sends
/// MapSelectionChanged(pin) up to the view that holds the map.
/// </summary>
public class MapManager : MonoBehaviour
{
	public static MapManager ActiveMapManager;

	public Camera RefCamera;
	public MapMove MapMove;
	public bool Polar;

	public float baseDistanceForClick = 30f;
	public float variabileDistanceForClick = 300f;

	[HideInInspector]
	public List<MapPin> Pins = new List<MapPin>();

	[HideInInspector]
	public PinFixedGroupManager pinFixedGroupManager;

	// Pixels a pin of ForceType.None keeps from the pins shown before it, and a press may travel
	// and still be a tap.
	private const float OverlapPixels = 30f;
	private const float TapPixels = 10f;

	private Dictionary<MapPin, GameObject> shownPins = new Dictionary<MapPin, GameObject>();
	private float shownZoom;
	private Vector3 shownMapPosition;
	private int shownCount = -1;
	private Vector3 pressPosition;

	void Awake()
	{
		ActiveMapManager = this;
	}

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			pressPosition = Input.mousePosition;
		}
		else if (Input.GetMouseButtonUp(0) && (Input.mousePosition - pressPosition).magnitude < TapPixels)
		{
			Tap(Input.mousePosition);
		}

		if (RefCamera.orthographicSize != shownZoom || MapMove.Map1.position != shownMapPosition || Pins.Count != shownCount)
		{
			RefreshPins();
		}
	}

	/// <summary>
	/// Where the point lies from the centre of the map plane, in world units.
	/// </summary>
	public Vector3 CalculateRelativePosition(float latitude, float longitude)
	{
		float scale = MapMove.Map1.lossyScale.x;
		if (Polar)
		{
			// Distance from the pole grows with the colatitude: the South Pole lies on the rim.
			float radius = (90f - latitude) / 180f * scale;
			return new Vector3(radius * Mathf.Sin(longitude * Mathf.Deg2Rad), -radius * Mathf.Cos(longitude * Mathf.Deg2Rad), 0f);
		}
		float phi = Mathf.Clamp(latitude, -85.0511f, 85.0511f) * Mathf.Deg2Rad;
		float mercator = Mathf.Log(Mathf.Tan(Mathf.PI / 4f + phi / 2f));
		return new Vector3(longitude / 180f * scale, mercator / Mathf.PI * scale, 0f);
	}

	/// <summary>
	/// Centres the map on the point and sets the zoom.
	/// </summary>
	public void Zoom(float latitude, float longitude, float zoom)
	{
		RefCamera.orthographicSize = zoom;
		MapMove.CenterOn(CalculateRelativePosition(latitude, longitude));
		RefreshPins();
	}

	public void ClearPins()
	{
		foreach (GameObject go in shownPins.Values)
		{
			Destroy(go);
		}
		shownPins.Clear();
		Pins.Clear();
		pinFixedGroupManager = null;
	}

	/// <summary>
	/// Moves the pin to the coordinate and shows the pins again as their rules now ask.
	/// </summary>
	public void RefreshPin(MapPin pin, RW_Coordinate coordinate)
	{
		pin.Latitude = coordinate.Latitude;
		pin.Longitude = coordinate.Longitude;
		RemovePinObject(pin);
		RefreshPins();
	}

	/// <summary>
	/// Takes the pin off the screen; it comes back, made anew from its ResourceName, when the pins
	/// are next shown, if its rules show it.
	/// </summary>
	public void HidePin(MapPin pin)
	{
		RemovePinObject(pin);
		shownCount = -1;
	}

	void RouteChanged()
	{
		RefreshPins();
	}

	private void RemovePinObject(MapPin pin)
	{
		GameObject go;
		if (shownPins.TryGetValue(pin, out go))
		{
			Destroy(go);
			shownPins.Remove(pin);
		}
	}

	private void RefreshPins()
	{
		shownZoom = RefCamera.orthographicSize;
		shownMapPosition = MapMove.Map1.position;
		shownCount = Pins.Count;

		foreach (MapPin gone in shownPins.Keys.Where(p => !Pins.Contains(p)).ToList())
		{
			RemovePinObject(gone);
		}

		// Higher layers first, so that they keep their place.
		List<Vector3> placed = new List<Vector3>();
		foreach (MapPin pin in Pins.OrderByDescending(p => p.Layer))
		{
			Vector3 position = PinPosition(pin);
			Vector3 screen = ScreenPoint(position);
			bool show;
			if (pin.Force == MapPin.ForceType.ForceHide)
			{
				show = false;
			}
			else if (pin.Force == MapPin.ForceType.ShowAlways)
			{
				show = true;
			}
			else if (shownZoom < pin.MinZoom || shownZoom > pin.MaxZoom)
			{
				show = false;
			}
			else
			{
				show = pin.Force == MapPin.ForceType.DontMatchColliding || !placed.Any(p => (p - screen).magnitude < OverlapPixels);
			}

			if (!show)
			{
				RemovePinObject(pin);
				continue;
			}
			placed.Add(screen);

			GameObject go;
			if (!shownPins.TryGetValue(pin, out go))
			{
				go = (GameObject)Instantiate(Resources.Load("Menu/" + pin.ResourceName));
				go.name = pin.Id;
				go.transform.parent = transform;
				UILabel label = go.GetComponentInChildren<UILabel>();
				if (label != null)
				{
					label.text = pin.Label;
				}
				shownPins.Add(pin, go);
			}
			go.transform.position = position;
			go.transform.rotation = Quaternion.Euler(0f, 0f, -pin.Orientation);
			go.transform.localScale = Vector3.one * shownZoom;
		}
	}

	/// <summary>
	/// The pin's place in the world on the copy of the map nearest the camera, just in front of the
	/// map, the higher layers nearer.
	/// </summary>
	private Vector3 PinPosition(MapPin pin)
	{
		Vector3 position = MapMove.Map1.position + CalculateRelativePosition(pin.Latitude, pin.Longitude);
		float width = 2f * MapMove.Map1.lossyScale.x;
		position.x -= width * Mathf.Round((position.x - RefCamera.transform.position.x) / width);
		position.z -= 0.01f * (pin.Layer + 1);
		return position;
	}

	private Vector3 ScreenPoint(Vector3 position)
	{
		Vector3 viewport = RefCamera.WorldToViewportPoint(position);
		return new Vector3(viewport.x * Screen.width, viewport.y * Screen.height, 0f);
	}

	private void Tap(Vector3 screen)
	{
		if (pinFixedGroupManager == null)
		{
			return;
		}
		float radius = baseDistanceForClick + variabileDistanceForClick * RefCamera.orthographicSize;

		// The tapped point of the map, and the radius in degrees of longitude, which on a
		// Mercator map also bounds the latitude.
		float unitsPerPixel = 2f * RefCamera.orthographicSize / Screen.height;
		Vector3 camera = RefCamera.transform.position;
		Vector3 relative = new Vector3(camera.x + (screen.x - Screen.width / 2f) * unitsPerPixel, camera.y + (screen.y - Screen.height / 2f) * unitsPerPixel, 0f) - MapMove.Map1.position;
		float scale = MapMove.Map1.lossyScale.x;
		float latitude;
		float longitude;
		if (Polar)
		{
			latitude = 90f - relative.magnitude / scale * 180f;
			longitude = Mathf.Atan2(relative.x, -relative.y) * Mathf.Rad2Deg;
		}
		else
		{
			latitude = Mathf.Atan((float)System.Math.Sinh(relative.y / scale * Mathf.PI)) * Mathf.Rad2Deg;
			longitude = Mathf.Repeat(relative.x / scale * 180f + 180f, 360f) - 180f;
		}
		float radiusDegrees = Polar ? 180f : radius * unitsPerPixel / scale * 180f;

		MapPin nearest = null;
		foreach (MapPin pin in pinFixedGroupManager.PinsAround(latitude, longitude, radiusDegrees))
		{
			float distance = (ScreenPoint(PinPosition(pin)) - screen).magnitude;
			if (distance <= radius)
			{
				nearest = pin;
				radius = distance;
			}
		}
		if (nearest != null)
		{
			SendMessageUpwards("MapSelectionChanged", nearest, SendMessageOptions.DontRequireReceiver);
		}
	}
}
