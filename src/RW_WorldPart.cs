/*
 * Loads and describes one 256-by-256-pixel tile of a world grid, addressed by tile coordinates.
 * Loading copies the tile's height image into the shared world texture held by RW_WorldManager. It
 * derives the tile's latitude and longitude bounds from pixel positions and reads its texture set
 * and area code from the manager's settings texture. It then registers with the manager the
 * airports, buildings and weather that lie inside those bounds. Waypoints are fetched separately,
 * on the first request after each load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = System.Random;

public class RW_WorldPart
{
    public int TextureSet = 1;
    public string WorldArea = "Europe";
    public float LongitudeWidth;
    public float LatitudeHeight;
    public float M_per_deg_lat;
    public float M_per_deg_lon;
    public float QuadroCenterLongitude;
    public float QuadroCenterLatitude;
    public int QuadroX;
    public int QuadroY;
    public Rect QuadroCoords;
    public List<RW_Waypoint> Waypoints = new List<RW_Waypoint>();
    [HideInInspector]
    protected bool waypointLoaded = false;

    public RW_WorldPart() { }
    public RW_WorldPart(int quadro_x, int quadro_y)
    {
        LoadWorldPart(quadro_x, quadro_y);
    }

    public void LoadWorldPart(int quadro_x, int quadro_y)
    {
        // Keeps the coordinates before x wraps and clears the waypoints so that GetWaypoints
        // fetches them again for this tile.
        QuadroX = quadro_x;
        QuadroY = quadro_y;
        waypointLoaded = false;
        Waypoints = new List<RW_Waypoint>();

        // Wraps only one step, so 64 becomes 0 and -1 becomes 63; y is used as given.
        if (quadro_x > 63)
            quadro_x = 0;
        else if (quadro_x < 0)
            quadro_x = 63;

        // Tile (5, 12) loads "heightdata_05_12"; if that is missing, "heightdata_0" is used
        // instead.
        TextAsset tt = BundleCache.LoadFromResourcesOrBundle("rworld/heights", string.Format("heightdata_{0:00}_{1:00}", quadro_x, quadro_y), "scene6resources") as TextAsset;
        if (tt == null)
            tt = BundleCache.LoadFromResourcesOrBundle("rworld/heights", "heightdata_0", "scene6resources") as TextAsset;

        var t2d = new Texture2D(256, 256, TextureFormat.RGB24, false);

        t2d.LoadImage(tt.bytes);

		// The position is relative to the manager's start pixel, so tile 3 with a start of 512
		// lands at x 256.
		RW_WorldManager.instance.World.SetPixels(256 * quadro_x - RW_WorldManager.instance.PxAbsQuadroStartX, 256 * quadro_y - RW_WorldManager.instance.PxAbsQuadroStartY, 256, 256, t2d.GetPixels());
		RW_WorldManager.instance.World.Apply();
		UnityEngine.Object.Destroy(t2d);

        TextureSet = 1;

        // Adding 128 picks the tile's middle pixel; the bounds use its first pixel and the pixel
        // 256 further on.
        QuadroCenterLatitude = RW_WorldManager.CalculateLatitudeFromPixel(quadro_y * 256 + 128f);
        QuadroCenterLongitude = RW_WorldManager.CalculateLongitudeFromPixel(quadro_x * 256 + 128f);

        QuadroCoords.xMin = RW_WorldManager.CalculateLongitudeFromPixel(quadro_x * 256f);
        QuadroCoords.xMax = RW_WorldManager.CalculateLongitudeFromPixel(quadro_x * 256f + 256f);
        QuadroCoords.yMin = RW_WorldManager.CalculateLatitudeFromPixel(quadro_y * 256f);
        QuadroCoords.yMax = RW_WorldManager.CalculateLatitudeFromPixel(quadro_y * 256f + 256f);

        // Both get the same value, scaled by the cosine of the center latitude, so at 60 degrees
        // it is half its value at the equator.
        LongitudeWidth = LatitudeHeight = Mathf.Cos(Mathf.Abs(QuadroCenterLatitude) * Mathf.Deg2Rad) * 39103f;

        // The red and green channels times 256 give the texture set and the area code; a green
        // byte of 6 gives 6, which is "Europe".
        Color col = RW_WorldManager.instance.settings.GetPixel(quadro_x, quadro_y);
        TextureSet = Mathf.RoundToInt(col.r * 256f);
        WorldArea = GetWorldArea(Mathf.RoundToInt(col.g * 256f));

        var Airports = RW_Main.Airports.Where(a => QuadroCoords.Contains(a.Coordinate)).ToList();
        foreach (var airport in Airports)
        {
            RW_WorldManager.instance.Airports.Add(airport);
            RW_WorldManager.instance.Waypoints.Add(airport);
        }

        RW_WorldManager.instance.Buildings.AddRange(RW_Main.Buildings.Where(a => QuadroCoords.Contains(a.Coordinate)).ToList());

        if (IsCurrent)
            RW_WorldManager.instance.CurrentWorldPart = this;


        foreach (RW_Weather w in RW_Main.Weathers)
        {
            if (QuadroCoords.Contains(new Vector2(w.Longitude, w.Latitude)))
                RW_WorldManager.instance.Weathers.Add(w);
        }


        if (QualitySet.forceMemoryRelease)
            Resources.UnloadUnusedAssets();

    }


    public bool IsCurrent { get { return QuadroCoords.Contains(new Vector2(RW_WorldManager.instance.CurrentLongitude, RW_WorldManager.instance.CurrentLatitude)); } }
    /// <summary>
    /// Any code outside 0 to 9 gives an empty string.
    /// </summary>
    public static string GetWorldArea(int WorldAreaCode)
    {
        var wa = string.Empty;
        switch (WorldAreaCode)
        {
            case 0:
                wa = "Artic";
                break;

            case 1:
                wa = "Pacific Ocean";
                break;

            case 2:
                wa = "Antartica";
                break;

            case 3:
                wa = "Atlantic Ocean";
                break;

            case 4:
                wa = "Indian Ocean";
                break;

            case 5:
                wa = "America";
                break;

            case 6:
                wa = "Europe";
                break;

            case 7:
                wa = "Asia";
                break;

            case 8:
                wa = "Australia";
                break;

            case 9:
                wa = "Africa";
                break;
        }

        return wa;
    }

    /// <summary>
    /// Loads through RW_Main once per LoadWorldPart, using the unwrapped QuadroX; later calls
    /// return the same list.
    /// </summary>
    public List<RW_Waypoint> GetWaypoints()
    {
        if (!waypointLoaded)
        {
            Waypoints = RW_Main.LoadWaypoints(QuadroX, QuadroY);
            waypointLoaded = true;
        }
        return Waypoints;
    }
}
