using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

/// <summary>
/// The real world's data: the airports with their runways, the weather stations, the cities, the
/// buildings and the waypoints, read from the text asset Resources/rworld/airports, and the flight
/// plan of the free flight.
/// </summary>
public class RW_Main
{
	/// <summary>
	/// The airports of the world, read once by Init.
	/// </summary>
	public static List<RW_Airport> Airports;

	/// <summary>
	/// The weather station reports, one at each airport that has one; "real" weather comes from
	/// them.
	/// </summary>
	public static List<RW_Weather> Weathers;

	/// <summary>
	/// The cities the world map names.
	/// </summary>
	public static List<RW_City> Cities;

	/// <summary>
	/// Landmark buildings, which the world tiles hand to the world manager with their airports.
	/// </summary>
	public static List<RW_Waypoint> Buildings;

	/// <summary>
	/// The flight plan that the free flight flies: the user's plan.
	/// </summary>
	public static RW_FlightPlan FlightPlan;

	/// <summary>
	/// The plan the player builds on the world map; SaveData keeps it and LoadData brings the
	/// kept one back.
	/// </summary>
	public static RW_FlightPlan UserFlightPlan;

	/// <summary>
	/// A route from airport to airport. Targets are the airports the player added, in order;
	/// Points are the points flown, one per target, the first the take-off and the last the
	/// landing.
	/// </summary>
	public class RW_FlightPlan
	{
		public List<RW_Airport> Targets = new List<RW_Airport>();
		public List<RW_Waypoint> Points = new List<RW_Waypoint>();

		private string prefsKey;

		public RW_FlightPlan(string key)
		{
			prefsKey = key;
		}

		public void AddTarget(RW_Airport airport)
		{
			Targets.Add(airport);
			BuildPoints();
		}

		/// <summary>
		/// Removes every stop at the airport; false when the plan had none.
		/// </summary>
		public bool RemoveAirport(string ident)
		{
			bool removed = Targets.RemoveAll(a => a.Ident == ident) > 0;
			if (removed)
			{
				BuildPoints();
			}
			return removed;
		}

		public void Reset()
		{
			Targets.Clear();
			BuildPoints();
		}

		private void BuildPoints()
		{
			Points = new List<RW_Waypoint>(Targets);
		}

		/// <summary>
		/// Great-circle length of the route in kilometres.
		/// </summary>
		public float TotalDistance
		{
			get
			{
				float distance = 0f;
				for (int i = 1; i < Points.Count; i++)
				{
					distance += (RW_Coordinate)Points[i] - (RW_Coordinate)Points[i - 1];
				}
				return distance;
			}
		}

		/// <summary>
		/// Report of the station at the first point, or of the station nearest to it; a copy, so
		/// that the caller can move it to another time.
		/// </summary>
		public RW_Weather GetOriginWeather()
		{
			return StationWeather(Points[0]);
		}

		/// <summary>
		/// Report of the station at the last point, or of the station nearest to it; a copy.
		/// </summary>
		public RW_Weather GetDestinationWeather()
		{
			return StationWeather(Points[Points.Count - 1]);
		}

		private static RW_Weather StationWeather(RW_Waypoint airport)
		{
			RW_Coordinate place = (RW_Coordinate)airport;
			RW_Weather station = Weathers.FirstOrDefault(w => w.Ident == airport.Ident);
			if (station == null)
			{
				station = Weathers.OrderBy(w => new RW_Coordinate(w.Longitude, w.Latitude) - place).FirstOrDefault();
			}
			return (station == null) ? null : station.Clone();
		}

		/// <summary>
		/// Reads the kept plan: the idents of its targets joined by ';'. With none kept the plan
		/// holds the current airport alone.
		/// </summary>
		public void LoadData()
		{
			Targets.Clear();
			foreach (string ident in PlayerPrefs.GetString(prefsKey, Master.CurrentAirport).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
			{
				RW_Airport airport = getAirport(ident);
				if (airport != null)
				{
					Targets.Add(airport);
				}
			}
			BuildPoints();
		}

		public void SaveData()
		{
			PlayerPrefs.SetString(prefsKey, string.Join(";", Targets.Select(a => a.Ident).ToArray()));
		}
	}

	/// <summary>
	/// Reads the airports and the weather stations and the user's flight plan; later calls keep
	/// what was read.
	/// </summary>
	public static void Init()
	{
		if (Airports != null)
		{
			return;
		}

		Airports = LoadAirports();
		Weathers = LoadWeathers();
		Cities = LoadCities();
		Buildings = LoadPoints("B");

		UserFlightPlan = new RW_FlightPlan("UserFlightPlan");
		UserFlightPlan.LoadData();
		FlightPlan = UserFlightPlan;
	}

	/// <summary>
	/// Lines of the data file without comments ('#') and blank lines, split on ';'.
	/// </summary>
	private static List<string[]> ReadData()
	{
		TextAsset data = (TextAsset)Resources.Load("rworld/airports");
		List<string[]> lines = new List<string[]>();
		foreach (string line in data.text.Split(new char[] { '\n' }))
		{
			string trimmed = line.Trim();
			if (trimmed.Length == 0 || trimmed.StartsWith("#"))
			{
				continue;
			}
			lines.Add(trimmed.Split(new char[] { ';' }));
		}
		return lines;
	}

	private static float ParseFloat(string value)
	{
		return Single.Parse(value, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// A new list of the airports read from the data file: an "A" line for each airport and an
	/// "R" line for each of its runways.
	/// </summary>
	public static List<RW_Airport> LoadAirports()
	{
		List<RW_Airport> airports = new List<RW_Airport>();
		foreach (string[] fields in ReadData())
		{
			if (fields[0] == "A")
			{
				RW_Airport airport = new RW_Airport();
				airport.uid = airports.Count + 1;
				airport.Ident = fields[1];
				airport.Name = fields[2];
				airport.Description = fields[2];
				airport.City = fields[3];
				airport.Country = fields[4];
				airport.Continent = fields[5];
				airport.Latitude = ParseFloat(fields[6]);
				airport.Longitude = ParseFloat(fields[7]);
				airport.Elevation = ParseFloat(fields[8]);
				airports.Add(airport);
			}
			else if (fields[0] == "R")
			{
				RW_Airport.Runway runway = new RW_Airport.Runway();
				runway.Designator1 = fields[2];
				runway.Designator2 = fields[3];
				runway.Latitude = ParseFloat(fields[4]);
				runway.Longitude = ParseFloat(fields[5]);
				runway.Heading = ParseFloat(fields[6]);
				runway.Length = ParseFloat(fields[7]);
				runway.Width = ParseFloat(fields[8]);
				airports.First(a => a.Ident == fields[1]).Runways.Add(runway);
			}
		}
		return airports;
	}

	/// <summary>
	/// The weather stations, one "W" line each: ident, UTC hour, weather type, clouds, cloud base,
	/// wind, wind direction and weather template.
	/// </summary>
	private static List<RW_Weather> LoadWeathers()
	{
		List<RW_Weather> weathers = new List<RW_Weather>();
		foreach (string[] fields in ReadData())
		{
			if (fields[0] == "W")
			{
				weathers.Add(new RW_Weather(ParseFloat(fields[2]),
					(RW_WeatherType)Enum.Parse(typeof(RW_WeatherType), fields[3]),
					(RW_CloudType)Enum.Parse(typeof(RW_CloudType), fields[4]),
					Int32.Parse(fields[5], CultureInfo.InvariantCulture),
					Int32.Parse(fields[6], CultureInfo.InvariantCulture),
					Int32.Parse(fields[7], CultureInfo.InvariantCulture),
					fields[1],
					Int32.Parse(fields[8], CultureInfo.InvariantCulture)));
			}
		}
		return weathers;
	}

	/// <summary>
	/// The cities, one "C" line each: name, latitude and longitude.
	/// </summary>
	private static List<RW_City> LoadCities()
	{
		List<RW_City> cities = new List<RW_City>();
		foreach (string[] fields in ReadData())
		{
			if (fields[0] == "C")
			{
				RW_City city = new RW_City();
				city.Name = fields[1];
				city.Latitude = ParseFloat(fields[2]);
				city.Longitude = ParseFloat(fields[3]);
				cities.Add(city);
			}
		}
		return cities;
	}

	/// <summary>
	/// The points of the lines of this kind: ident, description, icon, latitude and longitude. Their
	/// uid goes on from the airports' (one count over the "B" and "P" lines), so that no point
	/// shares an airport's.
	/// </summary>
	private static List<RW_Waypoint> LoadPoints(string kind)
	{
		List<RW_Waypoint> points = new List<RW_Waypoint>();
		int uid = Airports.Count;
		foreach (string[] fields in ReadData())
		{
			if (fields[0] == "B" || fields[0] == "P")
			{
				uid++;
			}
			if (fields[0] == kind)
			{
				RW_Waypoint point = new RW_Waypoint();
				point.uid = uid;
				point.Ident = fields[1];
				point.Description = fields[2];
				point.IconId = Int32.Parse(fields[3], CultureInfo.InvariantCulture);
				point.Latitude = ParseFloat(fields[4]);
				point.Longitude = ParseFloat(fields[5]);
				points.Add(point);
			}
		}
		return points;
	}

	/// <summary>
	/// The waypoints ("P" lines) inside world tile x, y (RW_WorldManager's 64 x 64 tiles; columns
	/// wrap around the world).
	/// </summary>
	public static List<RW_Waypoint> LoadWaypoints(int quadroX, int quadroY)
	{
		Init();
		int x = ((quadroX % RW_WorldManager.WorldTiles) + RW_WorldManager.WorldTiles) % RW_WorldManager.WorldTiles;
		Rect tile = new Rect();
		tile.xMin = RW_WorldManager.CalculateLongitudeFromPixel(x * RW_WorldManager.TilePixels);
		tile.xMax = RW_WorldManager.CalculateLongitudeFromPixel((x + 1) * RW_WorldManager.TilePixels);
		tile.yMin = RW_WorldManager.CalculateLatitudeFromPixel(quadroY * RW_WorldManager.TilePixels);
		tile.yMax = RW_WorldManager.CalculateLatitudeFromPixel((quadroY + 1) * RW_WorldManager.TilePixels);
		return LoadPoints("P").Where(p => tile.Contains(p.Coordinate)).ToList();
	}

	/// <summary>
	/// The airport with this ident, or null when there is none.
	/// </summary>
	public static RW_Airport getAirport(string ident)
	{
		Init();
		return Airports.FirstOrDefault(a => a.Ident == ident);
	}

	/// <summary>
	/// The other airport closest to this one by great-circle distance.
	/// </summary>
	public static RW_Airport GetNearestAirport(RW_Airport airport)
	{
		Init();
		RW_Coordinate place = (RW_Coordinate)airport;
		return Airports.Where(a => a.Ident != airport.Ident).OrderBy(a => (RW_Coordinate)a - place).FirstOrDefault();
	}
}
