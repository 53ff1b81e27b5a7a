/*
 * Flight-plan editor on a world map. InitView initialises RW_Main, takes the current airport from
 * the plan's first target and rebuilds the pins, zooming only once when requested.
 * LoadDefaultMapPins adds the selection, city and airport pins and then calls BuildRoute.
 * BuildRoute keeps the ROUTE-prefixed pins and the waypoint mesh in step with FlightPlan.Points.
 * Add, remove and reset edit the plan and rebuild it; Confirm saves the user plan, while Home
 * reloads the saved one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MenuViewWorld : MenuView
{
    public Transform Map1;
    public MapManager mapManager;
    public MeshFilter airportMap;
    public RW_WaypointRender waypointMap;
    public AirportPopUp airportPopup;
    public GameObject confirmButton;

    public UILabel LblTotalDistance;

    MapPin pinSelector;

    

    public override void InitView()
    {
        base.InitView();

        RW_Main.Init();

        // A non-empty plan overrides the stored current airport with its first target.
        if (RW_Main.FlightPlan.Targets.Count > 0)
        {
            Master.CurrentAirport = RW_Main.FlightPlan.Targets.First().Ident;
        }

        var airport = RW_Main.getAirport(Master.CurrentAirport);

        LoadDefaultMapPins();

        // The request is cleared after one zoom, so later InitView calls keep the user's view.
        if (Master.requestAutoSetMap)
        {
            MapManager.ActiveMapManager.Zoom(airport.Latitude, airport.Longitude, 0.2f);
            Master.requestAutoSetMap = false;
        }


        MapManager.ActiveMapManager.baseDistanceForClick = 30f;
        MapManager.ActiveMapManager.variabileDistanceForClick = 300f;

        airportPopup.Hide();
    }

    public void LoadDefaultMapPins()
    {
        confirmButton.SetActive(false);

        MapManager.ActiveMapManager.ClearPins();

        // The selection pin starts hidden at 0,0; MapSelectionChanged moves it onto the tapped
        // pin.
        pinSelector = new MapPin("PINSELECTION", 0, 0, 0, 0.04f, 0, "", "", "PinSelection", 2, MapPin.ForceType.ForceHide, 0);
        MapManager.ActiveMapManager.Pins.Add(pinSelector);

        foreach (RW_City city in RW_Main.Cities)
        {
            MapManager.ActiveMapManager.Pins.Add(new MapPin(MapPin.CITY_ID_PREFIX + city.Name, city.Latitude, city.Longitude, 0f, 2, 0, city.Name, "", "CityBlack", 0, MapPin.ForceType.None));
        }

        // Every airport pin goes into both this group manager and the map's pin list, and the
        // manager is handed to the map afterwards.
        PinFixedGroupManager pinFixedGroupManager = new PinFixedGroupManager(10, 360);

        foreach (RW_Airport airport in RW_Main.Airports)
        {
            MapPin pin = new MapPin(airport.Ident, airport.Latitude, airport.Longitude, airport.Orientation, 0.04f, 0, airport.Ident, airport.Name, "AirportLabel", 1, MapPin.ForceType.DontMatchColliding, 0, airport);
            pinFixedGroupManager.Add(pin);
            MapManager.ActiveMapManager.Pins.Add(pin);
        }

        MapManager.ActiveMapManager.pinFixedGroupManager = pinFixedGroupManager;

        // Route pins are built after the base pins so that BuildRoute can find and hide the
        // airport labels they cover.
        BuildRoute();
    }

    public void MapSelectionChanged(MapPin pin)
    {
        // Tapping the pin already shown in the popup turns the selection off; any other tap moves
        // the marker there and shows that airport.
        if (pinSelector.Force == MapPin.ForceType.ShowAlways && airportPopup.pin == pin)
        {
            pinSelector.Force = MapPin.ForceType.ForceHide;
            MapManager.ActiveMapManager.RefreshPin(pinSelector, pin.Coordinate);
            airportPopup.Hide();
        }
        else
        {
            pinSelector.Force = MapPin.ForceType.ShowAlways;
            MapManager.ActiveMapManager.RefreshPin(pinSelector, pin.Coordinate);

            airportPopup.ShowAirport(pin);
        }
    }

    public void AddToRoute(MapPin pin)
    {
        Debug.Log("Add Airport " + pin.Id);

        // The current airport changes even when the add is skipped just below.
        Master.CurrentAirport = pin.Id;

        // Adding the airport that is already the last target is ignored, so an airport is never
        // appended twice in a row, though it can still appear elsewhere in the plan.
        if (RW_Main.FlightPlan.Targets.Count > 0 && RW_Main.FlightPlan.Targets.Last().Ident.Equals(pin.Id))
            return;

        RW_Main.FlightPlan.AddTarget(RW_Main.getAirport(pin.Id));

        BuildRoute();

        mapManager.SendMessage("RouteChanged");
    }

    public void RemoveFromRoute(MapPin pin)
    {
        Debug.Log("Remove Airport " + pin.Id);

        // Rebuilds only when RemoveAirport reports a change.
        if (RW_Main.FlightPlan.RemoveAirport(pin.Id))
        {
            BuildRoute();
        }
    }

    void BuildRoute()
    {
        // Every ROUTE pin starts as a removal candidate and every hidden airport label as one to
        // unhide; pins still in the plan are struck from these lists in the loop, and the rest are
        // handled after it.
        List<MapPin> pinToRemove = MapManager.ActiveMapManager.Pins.Where(a => a.Id.StartsWith("ROUTE")).ToList();
        List<MapPin> pinToUnHide = MapManager.ActiveMapManager.Pins.Where(a => a.ResourceName == "AirportLabel" && a.Force == MapPin.ForceType.ForceHide).ToList();

        waypointMap.Clear();
        int waypointCount = 0;

        int fi = 0;

        foreach (RW_Waypoint waypoint in RW_Main.FlightPlan.Points)
        {
            
            string resourceType = "RoutePointMiddle";

            // The first point gets Start, the last gets End and the rest get Middle; a one-point
            // plan gets Start, because the first test wins.
            if(fi == 0)
            {
                resourceType = "RoutePointStart";
            }
            else if (fi == RW_Main.FlightPlan.Points.Count - 1)
            {
                resourceType = "RoutePointEnd";
            }

            fi++;
            
            if (waypoint.isAirport)
            {
                // Route airport pins are keyed by ident alone, so an airport that appears twice
                // shares one pin, which takes the style of its last occurrence.
                var rAirportPinId = "ROUTE" + waypoint.Ident;
                var existingPin = MapManager.ActiveMapManager.Pins.Where(a => a.Id == rAirportPinId);
                
                if (existingPin.Count() == 0)
                {
                    if(fi == 1)
                    {
                        Debug.Log("Create Aeroport map:" + resourceType + waypoint);
                    }

                    MapManager.ActiveMapManager.Pins.Add(new MapPin(rAirportPinId, waypoint.Latitude, waypoint.Longitude, 0f, 0.04f, 0, waypoint.Ident, waypoint.Description, resourceType, 2, MapPin.ForceType.ShowAlways));
                    // Hides the matching airport label under the route pin; First throws if no
                    // label has that ident.
                    MapManager.ActiveMapManager.Pins.Where(a => a.Id == waypoint.Ident && a.ResourceName == "AirportLabel").First().Force = MapPin.ForceType.ForceHide;
                }
                else
                {
                    Debug.Log("Aeroporto Esiste già");

                    existingPin.First().ResourceName = resourceType;
                    MapManager.ActiveMapManager.HidePin(existingPin.First());

                    pinToRemove.Remove(existingPin.First());
                    pinToUnHide.Remove(MapManager.ActiveMapManager.Pins.Where(a => a.Id == waypoint.Ident && a.ResourceName == "AirportLabel").First());
                }
            }
            else
            {
                float size = 0.025f;

                // For a size of 0.025 this gives 0.00625 × 2.625 = 0.01640625.
                float uvSizeX = (size / 4) * 2.625f;

                Vector3 position = Map1.transform.position + mapManager.CalculateRelativePosition(waypoint.Latitude, waypoint.Longitude);

                waypointCount++;

                // Mesh icons are drawn only for the first 4999 non-airport waypoints, each three
                // times: at the position and 4 units to either side.
                if (waypointCount < 5000)
                {
                    waypointMap.AddWayPoint(waypoint.IconId, waypointMap.transform.InverseTransformPoint(position) + Vector3.back * 5.5f, uvSizeX, size);
                    waypointMap.AddWayPoint(waypoint.IconId, waypointMap.transform.InverseTransformPoint(Vector3.right * 4 + position) + Vector3.back * 5.5f, uvSizeX, size);
                    waypointMap.AddWayPoint(waypoint.IconId, waypointMap.transform.InverseTransformPoint(Vector3.left * 4 + position) + Vector3.back * 5.5f, uvSizeX, size);
                }

                // Ids include the index that IndexOf returns; for example, ident ABC at index 3
                // gives ROUTEPOINTABC3.
                var rWaypointId = "ROUTEPOINT" + waypoint.Ident + RW_Main.FlightPlan.Points.IndexOf(waypoint);
                var existingPin = MapManager.ActiveMapManager.Pins.Where(a => a.Id == rWaypointId);

                if (existingPin.Count() == 0)
                {
                    MapManager.ActiveMapManager.Pins.Add(new MapPin(rWaypointId, waypoint.Latitude, waypoint.Longitude, 0f, 0.25f, 0, waypoint.Ident, waypoint.Description, "RoutePointWaypoint", 3, MapPin.ForceType.DontMatchColliding));
                }
                else
                {
                    pinToRemove.Remove(existingPin.First());
                }
            }
        }

        waypointMap.BuildMesh();

        // Removes the route pins that matched no point in the plan.
        foreach (MapPin pin in pinToRemove)
        {
            MapManager.ActiveMapManager.Pins.Remove(pin);
        }

        // Airport labels no longer covered by a route pin become visible again.
        foreach (MapPin pin in pinToUnHide)
        {
            pin.Force = MapPin.ForceType.DontMatchColliding;
        }

        confirmButton.SetActive(RW_Main.FlightPlan.Targets.Count > 0);

        mapManager.SendMessage("RouteChanged");

        // Shows TotalDistance × 0.54 in nm, with one decimal and grouping from Master.AppCulture;
        // for example, 1000 prints as 540.0 nm.
        LblTotalDistance.text = string.Format(Master.AppCulture, "{0:#,##0.0} nm", RW_Main.FlightPlan.TotalDistance * 0.54f);

    }

    /// <summary>
    /// Reloads the saved user plan, dropping unsaved edits, before returning.
    /// </summary>
    public void Home()
    {
        RW_Main.UserFlightPlan.LoadData();
        MenuMaster.instance.LoadView("FlightSimulator");
    }

    /// <summary>
    /// Clears the selection marker, the popup and the plan, then rebuilds an empty route.
    /// </summary>
    public void Reset()
    {
        pinSelector.Force = MapPin.ForceType.ForceHide;
        MapManager.ActiveMapManager.RefreshPin(pinSelector, pinSelector.Coordinate);
        airportPopup.Hide();

        RW_Main.FlightPlan.Reset();
        BuildRoute();
    }

    public void Confirm()
    {
        // First throws on an empty plan; the confirm button is only active when the plan has
        // targets.
        Master.CurrentAirport = RW_Main.FlightPlan.Targets.First().Ident;

        RW_Main.UserFlightPlan.SaveData();
        MenuMaster.instance.LoadView("FlightSimulator");
    }
}
