using UnityEngine;

/// <summary>
/// An object that a level adds to the world at an airport (a zone, a net, a crashed aircraft, the
/// rings of a flight path...). The levels list them in Level.worldAdditionalObjects before
/// Level.Awake, and RW_WorldManager.LoadWorld makes each one from its resource once the airport is
/// built: at position and eulerAngles in the frame of the airport's ILS (runwayOrder 1 with
/// reverse, 0 without), whose forward runs along the runway in the landing direction.
/// </summary>
public class RW_AdditionalLevelObject
{
	public string airportIdent;
	public bool reverse;
	public Vector3 position;
	public Vector3 eulerAngles;

	/// <summary>
	/// Resource path of the prefab, e.g. "Scene/TargetCylinder".
	/// </summary>
	public string resourceName;

	/// <summary>
	/// True to make the object a child of the ILS, so that it goes with it; otherwise it is a
	/// child of the airport.
	/// </summary>
	public bool linkedToILS;

	/// <summary>
	/// Name of the made object; null keeps the name the instance gets.
	/// </summary>
	public string name;

	public RW_AdditionalLevelObject(string _airportIdent, bool _reverse, Vector3 _position, Vector3 _eulerAngles, string _resourceName)
	{
		Init(_airportIdent, _reverse, _position, _eulerAngles, _resourceName, false, null);
	}

	public RW_AdditionalLevelObject(string _airportIdent, bool _reverse, Vector3 _position, Vector3 _eulerAngles, string _resourceName, bool _linkedToILS)
	{
		Init(_airportIdent, _reverse, _position, _eulerAngles, _resourceName, _linkedToILS, null);
	}

	/// <summary>
	/// The int and the second bool (only mission 0602 passes them, 1 and true) are not used by
	/// the world loading.
	/// </summary>
	public RW_AdditionalLevelObject(string _airportIdent, bool _reverse, Vector3 _position, Vector3 _eulerAngles, string _resourceName, bool _linkedToILS, int _unusedIndex, bool _unusedFlag, string _name)
	{
		Init(_airportIdent, _reverse, _position, _eulerAngles, _resourceName, _linkedToILS, _name);
	}

	private void Init(string _airportIdent, bool _reverse, Vector3 _position, Vector3 _eulerAngles, string _resourceName, bool _linkedToILS, string _name)
	{
		airportIdent = _airportIdent;
		reverse = _reverse;
		position = _position;
		eulerAngles = _eulerAngles;
		resourceName = _resourceName;
		linkedToILS = _linkedToILS;
		name = _name;
	}
}
