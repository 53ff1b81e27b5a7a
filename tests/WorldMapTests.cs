/*
 * Tests route planning on the world map, the airport popup, world tile loading and the map's grid
 * lines. OpenWorld loads the menu scene and opens the World view with the start airport already in
 * the plan. Tap projects an airport's latitude and longitude onto the screen and holds the mouse
 * button for one frame, as a player's tap would. Route reads the current flight plan's idents.
 * Confirm is what moves the plan into PlayerPrefs and the take-off and landing simulators.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A route planned on the world map; the world tiles and the map lines.</summary>
public class WorldMapTests : GameTest
{
    static MenuViewWorld OpenWorld()
    {
        Scenes.Register();
        Application.LoadLevel("menu");
        FrameLoop.RunSeconds(1f);
        // As the free flight's map button asks, from the default airport.
        Master.requestAutoSetMap = true;
        Master.CurrentAirport = "LIPX";
        MenuMaster.instance.LoadView("World");
        FrameLoop.RunSeconds(1f);
        return (MenuViewWorld)MenuMaster.instance.ActiveMenuView;
    }

    /// <summary>Presses and releases the mouse where the map shows the airport, then waits secondsAfter.</summary>
    static void Tap(MenuViewWorld world, string ident, float secondsAfter = 1f)
    {
        RW_Airport airport = RW_Main.getAirport(ident);
        // The airport's world point is the map origin plus the offset computed from its
        // coordinates. It is projected to viewport coordinates in the 0..1 range and scaled to
        // pixels on the next line.
        Vector3 v = world.mapManager.RefCamera.WorldToViewportPoint(world.Map1.position + world.mapManager.CalculateRelativePosition(airport.Latitude, airport.Longitude));
        Input.SetMousePosition(new Vector3(v.x * Screen.width, v.y * Screen.height, 0f));
        Input.SetMouseButton(0, true);
        // The button is down for exactly one step, which registers a single tap.
        FrameLoop.Step();
        Input.SetMouseButton(0, false);
        FrameLoop.RunSeconds(secondsAfter);
    }

    static string[] Route()
    {
        return RW_Main.FlightPlan.Points.Select(p => p.Ident).ToArray();
    }

    [Fact]
    public void TappedAirportsJoinTheRouteWhichConfirmSavesForTheSimulator()
    {
        MenuViewWorld world = OpenWorld();
        Assert.Equal(new[] { "LIPX" }, Route());
        Assert.NotNull(GameObject.Find("ROUTELIPX"));
        // The start airport is drawn as a ROUTE-prefixed object instead of under its plain ident.
        Assert.Null(GameObject.Find("LIPX"));
        Assert.NotNull(GameObject.Find("CITY_Nice"));
        Assert.Null(GameObject.Find("CITY_Verona"));
        Assert.Equal("0.0 nm", world.LblTotalDistance.text);

        Tap(world, "LICJ");
        AirportPopUp popup = world.airportPopup;
        Assert.Equal("LICJ", popup.title.text);
        Assert.Equal("Palermo Falcone Borsellino", popup.description.text);
        Assert.Equal("Europe, Italy, Palermo 38.1760° N 13.0910° E", popup.detail.text);
        Assert.True(popup.ButtomAdd.activeSelf);
        Assert.NotNull(GameObject.Find("PINSELECTION"));
        popup.Add();
        Assert.Equal(new[] { "LIPX", "LICJ" }, Route());
        Assert.Equal("fp_land", popup.pointType.spriteName);
        Assert.NotNull(GameObject.Find("ROUTELICJ"));
        // Adding LICJ sets the total to the LIPX–LICJ leg, formatted to one decimal.
        Assert.Equal("444.5 nm", world.LblTotalDistance.text);
        Assert.True(world.confirmButton.activeSelf);

        world.Confirm();
        // The plan is saved as its idents joined by semicolons. The first point becomes the
        // take-off airport and the last the landing airport.
        Assert.Equal("LIPX;LICJ", PlayerPrefs.GetString("UserFlightPlan"));
        Assert.Equal("LICJ", PlayBox.GetFlightSimulator(FlightSimulator.FlightSimulatorType.Land, false).flightSimulator.airport.Ident);
        Assert.Equal("LIPX", PlayBox.GetFlightSimulator(FlightSimulator.FlightSimulatorType.TakeOff, false).flightSimulator.airport.Ident);
    }

    [Fact]
    public void ARepeatedAirportAndARemovalFromAnEmptyPlanChangeNothingAndHomeDropsUnsavedEdits()
    {
        // A saved plan is loaded when the map opens. LFMN is already in it, so the popup offers
        // Remove, and Add leaves the route without a duplicate.
        PlayerPrefs.SetString("UserFlightPlan", "LIPX;LFMN");
        MenuViewWorld world = OpenWorld();
        Tap(world, "LFMN");
        Assert.True(world.airportPopup.ButtomRemove.activeSelf);
        world.airportPopup.Add();
        Assert.Equal(new[] { "LIPX", "LFMN" }, Route());

        // Reset empties the whole route, the start included, and hides Confirm, while the city
        // markers stay.
        world.Reset();
        FrameLoop.Step();
        Assert.Empty(Route());
        Assert.False(world.confirmButton.activeSelf);
        Assert.Null(GameObject.Find("ROUTELIPX"));
        Assert.NotNull(GameObject.Find("CITY_Nice"));
        world.LblTotalDistance.text = "unchanged";
        // The label is given a marker value first, so the assertion shows that removing from an
        // empty route does not refresh the distance.
        world.RemoveFromRoute(new MapPin("LFMN", 0f, 0f, 0f, 0.04f, 0, "LFMN", "", "AirportLabel", 1, MapPin.ForceType.None));
        Assert.Equal("unchanged", world.LblTotalDistance.text);

        // Home discards the unconfirmed reset, and the route returns to the saved plan.
        world.Home();
        Assert.Equal(new[] { "LIPX", "LFMN" }, Route());
    }

    [Fact]
    public void ThePopupIgnoresAddWhileItMovesAndTappingItsAirportAgainClosesIt()
    {
        MenuViewWorld world = OpenWorld();
        AirportPopUp popup = world.airportPopup;
        popup.Add();
        Assert.Equal(new[] { "LIPX" }, Route());

        // After 0.1 s the popup is still sliding in, and an Add during that time is ignored.
        Tap(world, "LFMN", 0.1f);
        Assert.Equal("LFMN", popup.title.text);
        popup.Add();
        Assert.Equal(new[] { "LIPX" }, Route());

        // Another airport slides the popup out and back in with it.
        FrameLoop.RunSeconds(1f);
        Tap(world, "LICJ", 0.1f);
        // While the popup slides out and back, it keeps the old title until the new airport's
        // content is shown.
        Assert.Equal("LFMN", popup.title.text);
        FrameLoop.RunSeconds(1f);
        Assert.Equal("LICJ", popup.title.text);

        // Tapping the airport the popup already shows hides the popup and removes the selection
        // pin.
        Tap(world, "LICJ");
        Assert.True(popup.GetComponent<SingleControlManager_Hider>().isHide);
        Assert.Null(GameObject.Find("PINSELECTION"));
    }

    [Fact]
    public void TheTilesAroundTheStartLoadAndTheOneUnderItIsCurrent()
    {
        // Verona lies in tile 33, 41; its own height tile is red, the others fall back to the flat one.
        Texture2D red = new Texture2D(256, 256);
        red.SetPixels(0, 0, 256, 256, Enumerable.Repeat(Color.red, 256 * 256).ToArray());
        Directory.CreateDirectory(Path.Combine(Resources.Root, "rworld/heights"));
        File.WriteAllBytes(Path.Combine(Resources.Root, "rworld/heights/heightdata_33_41.png"), red.EncodeToPNG());

        RW_WorldManager manager = FrameLoop.CreateSceneObject("WorldManager", typeof(RW_WorldManager)).GetComponent<RW_WorldManager>();
        // Verona's coordinates, inside tile 33, 41.
        manager.LoadWorld(45.3957f, 10.8885f);

        RW_WorldPart tile = manager.CurrentWorldPart;
        Assert.Equal(new[] { 33, 41 }, new[] { tile.QuadroX, tile.QuadroY });
        Assert.True(tile.IsCurrent);
        Assert.Equal("Europe", tile.WorldArea);
        Assert.Equal(1, tile.TextureSet);
        Assert.Equal(Color.red, manager.World.GetPixel(300, 300));
        Assert.Equal(Color.black, manager.World.GetPixel(100, 300));
        Assert.Equal(new[] { "LFMN", "LIPX" }, manager.Airports.Select(a => a.Ident).OrderBy(i => i));
        Assert.Equal(new[] { "LFMN", "LIPX" }, manager.Weathers.Select(w => w.Ident).OrderBy(i => i));

        // A latitude outside the tile makes IsCurrent false, even though the tile stays the
        // manager's current part object.
        manager.CurrentLatitude = 38.18f;
        Assert.False(tile.IsCurrent);
    }

    [Fact]
    public void MapLinesLieEveryTenDegreesInsideTheMapAndKeepTheirWidthOnScreen()
    {
        MenuViewWorld world = OpenWorld();
        MapLines lines = world.Map1.GetComponentInChildren<MapLines>();
        // Longitudes -170..170 and latitudes 0..70 either side (0 twice): 80 lies off the map.
        Assert.Equal(35 + 16, lines.transform.childCount);
        Transform first = lines.transform.GetChild(0);
        // The line scale is proportional to the camera's orthographic size divided by the screen
        // width, so the lines keep their width in pixels when zooming.
        Assert.Equal(0.2f / Screen.width, first.localScale.x, 5);

        world.mapManager.RefCamera.orthographicSize = 0.1f;
        FrameLoop.Step();
        Assert.Equal(0.1f / Screen.width, first.localScale.x, 5);
    }
}
