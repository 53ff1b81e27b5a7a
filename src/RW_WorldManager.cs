using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The loaded piece of the real world. LoadWorld puts the world's origin at the level's start
/// coordinates (x metres east, z metres north, y metres above the sea) and builds, over the next
/// frames, the airports of RW_Main with their runways and RW_ILS, nearest first, and then the
/// level's additional objects, reporting the progress to the level's "LoadingTerrain" view,
/// which starts the mission when the world is complete. It also follows the aircraft's
/// coordinates. The object sits in the level scene and must wake before the Level does.
///
/// The world map is Mercator, 64 x 64 tiles of 256 pixels: pixel x 0..16384 runs from longitude
/// -180 to 180 and pixel y 0..16384 from the south to the north.
/// </summary>
public class RW_WorldManager : MonoBehaviour
{
	public const int WorldTiles = 64;
	public const int TilePixels = 256;
	public const float WorldPixels = WorldTiles * TilePixels;

	/// <summary>
	/// Layer of the ground that the aircraft's rays and wheels stand on; 4 is the sea.
	/// </summary>
	public const int TerrainLayer = 15;
	public const int WaterLayer = 4;

	[HideInInspector]
	public static RW_WorldManager instance;

	/// <summary>
	/// Parent of the objects that fly in the world (the scripted aircraft of mission 0603).
	/// </summary>
	public Transform Airs;

	/// <summary>
	/// World yaw of the geographic north; the world's north is +z.
	/// </summary>
	public float PoleHeading = 0f;

	/// <summary>
	/// The terrain of the loaded world: the plain one (SD, its sea a flat plane at height 0) that
	/// this world builds.
	/// </summary>
	[HideInInspector]
	public RW_TerrainMode TerrainMode = RW_TerrainMode.SD;

	[HideInInspector]
	public float CurrentLatitude;
	[HideInInspector]
	public float CurrentLongitude;

	/// <summary>
	/// Map texture of the loaded tiles, 3 x 3 tiles around the start; PxAbsQuadroStartX/Y is the
	/// absolute map pixel of its lower left corner, where the world tiles write their pixels.
	/// </summary>
	[HideInInspector]
	public Texture2D World;
	[HideInInspector]
	public int PxAbsQuadroStartX;
	[HideInInspector]
	public int PxAbsQuadroStartY;

	/// <summary>
	/// One pixel per tile: red is the tile's texture set, green its world area (RW_WorldPart);
	/// read from Resources/rworld/settings when the scene sets none.
	/// </summary>
	public Texture2D settings;

	/// <summary>
	/// Airports, waypoints (the airports among them), buildings and weather stations of the loaded
	/// tiles, which the world tiles add, and the tile under the start.
	/// </summary>
	[HideInInspector]
	public List<RW_Airport> Airports = new List<RW_Airport>();
	[HideInInspector]
	public List<RW_Waypoint> Waypoints = new List<RW_Waypoint>();
	[HideInInspector]
	public List<RW_Waypoint> Buildings = new List<RW_Waypoint>();
	[HideInInspector]
	public List<RW_Weather> Weathers = new List<RW_Weather>();
	[HideInInspector]
	public RW_WorldPart CurrentWorldPart;

	private float originLatitude;
	private float originLongitude;
	private float metersPerDegreeLatitude = 111132.92f;
	private float metersPerDegreeLongitude = 111412.84f;
	private bool worldLoaded = false;
	private List<GameObject> builtAirports = new List<GameObject>();

	void Awake()
	{
		instance = this;
	}

	void Update()
	{
		// The current coordinates follow the aircraft once a world is loaded.
		if (worldLoaded && Level.ActiveLevel != null && Level.ActiveLevel.ActiveAircraft != null)
		{
			Vector3 position = Level.ActiveLevel.ActiveAircraft.transform.position;
			CurrentLatitude = originLatitude + position.z / metersPerDegreeLatitude;
			CurrentLongitude = WrapLongitude(originLongitude + position.x / metersPerDegreeLongitude);
		}
	}

	public Vector3 WorldPositionFromCoords(float latitude, float longitude)
	{
		return WorldPositionFromCoords(latitude, longitude, 0f);
	}

	/// <summary>
	/// Metres east (x) and north (z) of the world's origin, at the height y. The metres of a degree
	/// are those at the origin's latitude, which keeps the plane true near the start; e.g. at
	/// latitude 45 a degree of longitude is about 78.8 km and one of latitude about 111.1 km.
	/// </summary>
	public Vector3 WorldPositionFromCoords(float latitude, float longitude, float y)
	{
		float deltaLongitude = WrapLongitude(longitude - originLongitude);
		return new Vector3(deltaLongitude * metersPerDegreeLongitude, y, (latitude - originLatitude) * metersPerDegreeLatitude);
	}

	/// <summary>
	/// The same longitude in -180..180.
	/// </summary>
	private static float WrapLongitude(float longitude)
	{
		return (((longitude + 180f) % 360f) + 360f) % 360f - 180f;
	}

	public static float CalculateLongitudeFromPixel(float pixelX)
	{
		return pixelX / WorldPixels * 360f - 180f;
	}

	/// <summary>
	/// Inverse Mercator: pixel 8192 is the equator, 0 and 16384 about 85.05 degrees south and north.
	/// </summary>
	public static float CalculateLatitudeFromPixel(float pixelY)
	{
		double mercatorY = Math.PI * (2.0 * pixelY / WorldPixels - 1.0);
		return (float)(Math.Atan(Math.Sinh(mercatorY)) * 180.0 / Math.PI);
	}

	private static float PixelFromLongitude(float longitude)
	{
		return (longitude + 180f) / 360f * WorldPixels;
	}

	private static float PixelFromLatitude(float latitude)
	{
		double phi = latitude * Math.PI / 180.0;
		double mercatorY = Math.Log(Math.Tan(Math.PI / 4.0 + phi / 2.0));
		return (float)((mercatorY / Math.PI + 1.0) / 2.0 * WorldPixels);
	}

	/// <summary>
	/// True when the ground straight below the point is the sea (layer 4) rather than land (15).
	/// </summary>
	public static bool isOverSea(Vector3 position)
	{
		Ray ray = new Ray(new Vector3(position.x, 10000f, position.z), Vector3.down);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, 20000f, (1 << TerrainLayer) | (1 << WaterLayer)))
		{
			return hit.collider.gameObject.layer == WaterLayer;
		}
		return false;
	}

	/// <summary>
	/// Moves the world's origin to the coordinates and builds the world around it. The positions
	/// from WorldPositionFromCoords are valid at once; the airports, their ILS and the level's
	/// additional objects exist only when the loading is complete.
	/// </summary>
	public void LoadWorld(float latitude, float longitude)
	{
		originLatitude = CurrentLatitude = latitude;
		originLongitude = CurrentLongitude = longitude;
		worldLoaded = true;

		// Metres of a degree at the origin's latitude (WGS84 series).
		double phi = latitude * Math.PI / 180.0;
		metersPerDegreeLatitude = (float)(111132.92 - 559.82 * Math.Cos(2 * phi) + 1.175 * Math.Cos(4 * phi) - 0.0023 * Math.Cos(6 * phi));
		metersPerDegreeLongitude = (float)(111412.84 * Math.Cos(phi) - 93.5 * Math.Cos(3 * phi) + 0.118 * Math.Cos(5 * phi));

		int tileX = Mathf.FloorToInt(PixelFromLongitude(longitude) / TilePixels);
		int tileY = Mathf.FloorToInt(PixelFromLatitude(latitude) / TilePixels);
		PxAbsQuadroStartX = (tileX - 1) * TilePixels;
		PxAbsQuadroStartY = (tileY - 1) * TilePixels;
		World = new Texture2D(3 * TilePixels, 3 * TilePixels, TextureFormat.RGB24, false);

		if (settings == null)
		{
			settings = new Texture2D(WorldTiles, WorldTiles, TextureFormat.RGB24, false);
			settings.LoadImage(((TextAsset)Resources.Load("rworld/settings")).bytes);
		}
		// The 3 x 3 tiles around the start write their heights into World and add what lies on
		// them; the one under the start becomes CurrentWorldPart.
		RW_Main.Init();
		Airports.Clear();
		Waypoints.Clear();
		Buildings.Clear();
		Weathers.Clear();
		CurrentWorldPart = null;
		for (int y = tileY - 1; y <= tileY + 1; y++)
		{
			for (int x = tileX - 1; x <= tileX + 1; x++)
			{
				new RW_WorldPart(x, y);
			}
		}

		foreach (GameObject airport in builtAirports)
		{
			Destroy(airport);
		}
		builtAirports.Clear();

		StartCoroutine(BuildWorld());
	}

	private IEnumerator BuildWorld()
	{
		// One frame on, so that the scene's objects, its menu among them, have started.
		yield return null;

		// The loading view shows the progress; it is opened when the scene did not already open it.
		MenuView loadingView = (MenuMaster.instance != null) ? MenuMaster.instance.GetView("LoadingTerrain") : null;
		if (loadingView != null && MenuMaster.instance.ActiveMenuView != loadingView && MenuMaster.instance.MenuViewToLoad != loadingView)
		{
			MenuMaster.instance.LoadViewImmediate("LoadingTerrain");
		}

		// Nearest first, so that the start airport and its ILS come first (RW_ILS.AllILSs).
		RW_Main.Init();
		RW_Coordinate origin = new RW_Coordinate(originLongitude, originLatitude);
		List<RW_Airport> airports = RW_Main.Airports.OrderBy(a => (RW_Coordinate)a - origin).ToList();
		float steps = airports.Count + 1;
		for (int i = 0; i < airports.Count; i++)
		{
			BuildAirport(airports[i]);
			ReportProgress(loadingView, (i + 1) / steps);
			yield return null;
		}

		if (Level.ActiveLevel != null)
		{
			foreach (RW_AdditionalLevelObject item in Level.ActiveLevel.worldAdditionalObjects)
			{
				BuildAdditionalObject(item);
			}
		}
		ReportProgress(loadingView, 1f);

		if (loadingView != null)
		{
			// Completed swaps the views at once, so it waits for the view's own fade to end.
			while (MenuMaster.instance.ActiveMenuView != loadingView || MenuMaster.instance.MenuViewToLoad != null)
			{
				yield return null;
			}
			IUpdateProgress progress = loadingView as IUpdateProgress;
			if (progress != null)
			{
				progress.Completed();
			}
		}
	}

	private void ReportProgress(MenuView loadingView, float complete)
	{
		IUpdateProgress progress = loadingView as IUpdateProgress;
		if (progress != null)
		{
			progress.UpdateProgress(complete);
		}
	}

	/// <summary>
	/// The airport object, named by its ident and tagged with it (TargetTag, AtterratoIn on a
	/// touchdown): child 0 "Model" holds the ground ("AirportBase", a square "streettaxi" around
	/// the runways), the runways ("Ground_Asphalt", a "runway" each) and "Decal_Taxi"; the ground
	/// and the runways are on the terrain layer with their top at the airport's elevation, named
	/// as the aircraft reads the surface it touches.
	/// Each runway end has its own group
	/// "RWY{designator}" with the RW_ILS "ILS{designator}" on its threshold, facing along the
	/// runway: runwayOrder 2k at the Designator1 end of runway k, 2k+1 at the other end. The level
	/// then customizes it.
	/// </summary>
	private void BuildAirport(RW_Airport airport)
	{
		GameObject root = new GameObject(airport.Ident);
		root.transform.parent = transform;
		root.transform.position = WorldPositionFromCoords(airport.Latitude, airport.Longitude, airport.Elevation);
		root.transform.rotation = Quaternion.identity;
		root.AddComponent<TargetTag>().Name = airport.Ident;
		builtAirports.Add(root);

		GameObject model = AddChild(root.transform, "Model");
		GameObject airportBase = AddChild(model.transform, "AirportBase");
		GameObject asphalt = AddChild(model.transform, "Ground_Asphalt");
		AddChild(model.transform, "Decal_Taxi");

		float extent = 0f;
		for (int k = 0; k < airport.Runways.Count; k++)
		{
			RW_Airport.Runway runway = airport.Runways[k];
			Vector3 center = WorldPositionFromCoords(runway.Latitude, runway.Longitude, airport.Elevation);
			Quaternion along = Quaternion.Euler(0f, runway.Heading, 0f);
			Vector3 halfLength = along * Vector3.forward * (runway.Length / 2f);

			GameObject strip = AddChild(asphalt.transform, "runway");
			strip.transform.position = center;
			strip.transform.rotation = along;
			AddGround(strip, new Vector3(runway.Width, 1f, runway.Length));

			AddILS(root.transform, runway.Designator1, 2 * k, center - halfLength, runway.Heading);
			AddILS(root.transform, runway.Designator2, 2 * k + 1, center + halfLength, runway.Heading + 180f);

			extent = Mathf.Max(extent, (center - root.transform.position).magnitude + runway.Length / 2f);
		}
		// A kilometre of ground around the runways, for the starts set beside them.
		AddGround(AddChild(airportBase.transform, "streettaxi"), new Vector3(2f * extent + 2000f, 1f, 2f * extent + 2000f));

		if (Level.ActiveLevel != null)
		{
			Level.ActiveLevel.CustomizeAirport(root, airport);
		}
	}

	private static GameObject AddChild(Transform parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent;
		child.transform.localPosition = Vector3.zero;
		child.transform.localRotation = Quaternion.identity;
		return child;
	}

	/// <summary>
	/// A flat box of the given size whose top face is at the object's height.
	/// </summary>
	private static void AddGround(GameObject ground, Vector3 size)
	{
		ground.layer = TerrainLayer;
		BoxCollider box = ground.AddComponent<BoxCollider>();
		box.size = size;
		box.center = new Vector3(0f, -size.y / 2f, 0f);
	}

	private static void AddILS(Transform airport, string designator, int runwayOrder, Vector3 threshold, float heading)
	{
		GameObject runwayEnd = AddChild(airport, "RWY" + designator);
		GameObject ilsObject = AddChild(runwayEnd.transform, "ILS" + designator);
		ilsObject.transform.position = threshold;
		ilsObject.transform.rotation = Quaternion.Euler(0f, heading, 0f);
		RW_ILS ils = ilsObject.AddComponent<RW_ILS>();
		ils.runwayOrder = runwayOrder;
	}

	private void BuildAdditionalObject(RW_AdditionalLevelObject item)
	{
		int runwayOrder = item.reverse ? 1 : 0;
		Transform airport = GameObject.Find(item.airportIdent).transform;
		Transform ils = airport.GetComponentsInChildren<RW_ILS>().First(a => a.runwayOrder == runwayOrder).transform;

		GameObject go = (GameObject)Instantiate(Resources.Load(item.resourceName));
		go.transform.parent = item.linkedToILS ? ils : airport;
		go.transform.position = ils.TransformPoint(item.position);
		go.transform.rotation = ils.rotation * Quaternion.Euler(item.eulerAngles);
		if (item.name != null)
		{
			go.name = item.name;
		}
	}
}
