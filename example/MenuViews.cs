// The menu scene's views with objects of their own, as the scene file holds them with blank art: the
// campaign's scenario panels with their tabs and play boxes, the free-flight set-up, the aircraft
// carousel and its list, the settings panels, the key list, and the start panel (MenuMaster's
// Loading) that fades in and asks for the level.
using System;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>Product of each campaign scenario, in the order of the campaign.</summary>
    static readonly int[] ScenarioProducts = { 0, 1, 2, 3, 4, 6, 7, 8, 9 };

    /// <summary>
    /// The campaign: a panel per scenario, two levels under the view: its tabs (the missions, then
    /// six challenges a tab), each with its "tabOn" mark, and six play boxes.
    /// </summary>
    static MenuView Campaign()
    {
        MenuViewCampaign view = (MenuViewCampaign)View("Campaign", typeof(MenuViewCampaign), false);
        GameObject scroll = Child(view, "Scenarios");
        Master.ensureInit();
        CampaignInformation[] infos = ProductScenarioInformations.getCampaignInformations();
        view.scenariosMenus = new ScenarioMenu[infos.Length];
        for (int s = 0; s < infos.Length; s++)
        {
            GameObject go = FrameLoop.CreateSceneObject(infos[s].scenarioID, false, typeof(ScenarioMenuCampaign));
            go.transform.parent = scroll.transform;
            ScenarioMenuCampaign menu = go.GetComponent<ScenarioMenuCampaign>();
            menu.ScenarioID = infos[s].scenarioID;
            menu.ProductID = ScenarioProducts[s];
            menu.thisScenarioHasMissions = infos[s].hasMission;
            menu.tabs = new UIWidget[infos[s].challengerStartTab + (infos[s].lastChallengeIndex + 6) / 6];
            for (int i = 0; i < menu.tabs.Length; i++)
            {
                menu.tabs[i] = NewChild(go, "Tab" + (i + 1), typeof(UIWidget), typeof(UIButton), typeof(UIButtonKeys)).GetComponent<UIWidget>();
                NewChild(menu.tabs[i].gameObject, "tabOn", typeof(UIWidget));
            }
            menu.Buttons = new GameObject[6];
            for (int i = 0; i < menu.Buttons.Length; i++)
            {
                menu.Buttons[i] = NewChild(go, "PlayBox" + (i + 1), typeof(PlayBoxManager), typeof(UIButtonKeys));
                PlayBoxManager box = menu.Buttons[i].GetComponent<PlayBoxManager>();
                box.Stars = new UISprite[3];
                for (int j = 0; j < box.Stars.Length; j++)
                    box.Stars[j] = NewChild(box.gameObject, "Star" + (j + 1), typeof(UISprite)).GetComponent<UISprite>();
            }
            ScenarioPanel(menu);
            view.scenariosMenus[s] = menu;
            go.SetActive(true);
        }
        return view;
    }

    /// <summary>The title of a scenario panel, and the purchase box shown instead while it is not bought.</summary>
    static void ScenarioPanel(ScenarioMenu menu)
    {
        GameObject panel = menu.ScenarioPanelReference;
        NewChild(panel, "Title");
        NewChild(NewChild(NewChild(panel, "BoxInApp"), "ButtonNegozio"), "Label", typeof(UILabel));
    }

    /// <summary>
    /// The free flight: one panel, two levels under the view, with its airport, aircraft and weather
    /// buttons, their labels and icons, and the three start buttons with their locks.
    /// </summary>
    static MenuView FlightSimulatorView()
    {
        MenuViewFlightSimulator view = (MenuViewFlightSimulator)View("FlightSimulator", typeof(MenuViewFlightSimulator), false);
        GameObject go = FrameLoop.CreateSceneObject("FreeFlight", false, typeof(ScenarioMenuFlightSimulator));
        go.transform.parent = Child(view, "Scenarios").transform;
        ScenarioMenuFlightSimulator menu = go.GetComponent<ScenarioMenuFlightSimulator>();
        menu.ScenarioID = Master.FreeFlightScenario;
        menu.ProductID = 5;
        menu.damageLevelColors = new Color[4];
        NewChild(menu.buttonAirport, "StartDescription", typeof(UILabel));
        NewChild(menu.buttonAirport, "EndDescription", typeof(UILabel));
        NewChild(menu.buttonAircraft, "AircraftDescription", typeof(UILabel));
        NewChild(menu.buttonAircraft, "AircraftIcon", typeof(UISprite));
        NewChild(menu.buttonAircraft, "FailureDescription", typeof(UILabel));
        NewChild(menu.buttonAircraft, "FailureIcon", typeof(UIWidget));
        NewChild(menu.buttonMeteo, "Description", typeof(UILabel));
        NewChild(menu.buttonMeteo, "icon", typeof(UISprite));
        foreach (GameObject button in new[] { menu.buttonAirport, menu.buttonAircraft, menu.buttonMeteo })
            button.AddComponent<UIButtonKeys>();
        menu.startsButtons = new GameObject[3];
        for (int i = 0; i < menu.startsButtons.Length; i++)
        {
            menu.startsButtons[i] = NewChild(go, "Start" + (i + 1), typeof(UIButton), typeof(UIButtonKeys));
            NewChild(menu.startsButtons[i], "lock", typeof(UISprite));
        }
        ScenarioPanel(menu);
        view.scenariosMenus = new ScenarioMenu[] { menu };
        go.SetActive(true);
        return view;
    }

    /// <summary>
    /// The aircraft: the carousel with its set-up sliders and typed labels, the lock over an
    /// aircraft not owned, and the list of aircraft built from the list item prefab.
    /// </summary>
    static MenuView AircraftView()
    {
        MenuViewAircraft view = (MenuViewAircraft)View("Aircraft", typeof(MenuViewAircraft), false);
        SlideAircraft slide = view.slider;
        slide.SetupEnable = true;
        slide.damageLevelColors = new Color[4];
        foreach (UILabel label in new[] { slide.LblAircraftTitle, slide.LblAircraftFullDescription, slide.LblAircraftFullDescription2 })
            label.gameObject.AddComponent<UILabelWriter>();
        slide.lockIcon.gameObject.AddComponent<UIWidget>();
        view.lockerHider.gameObject.AddComponent<UIWidget>();

        GameObject item = (GameObject)Resources.Load("Menu/AircraftListItem");
        if (item == null) // else the engine holds it since an earlier load
        {
            item = FrameLoop.CreateSceneObject("AircraftListItem", false, typeof(AircraftListItem));
            item.GetComponent<AircraftListItem>().button.gameObject.AddComponent<UISprite>();
            Resources.Register("Menu/AircraftListItem", item);
        }
        GameObject list = FrameLoop.CreateSceneObject("AircraftList", false, typeof(AircraftListManager));
        list.transform.parent = view.transform;
        // Its carousel is the view's own, as the popup's view is the World view.
        UnityEngine.Object.DestroyImmediate(list.GetComponent<AircraftListManager>().slideAircraft.gameObject);
        list.GetComponent<AircraftListManager>().slideAircraft = slide;
        list.GetComponent<AircraftListManager>().prefab = item;
        list.SetActive(true);
        return view;
    }

    /// <summary>The settings: its five panels, the panel fade and the restore slider in its own row.</summary>
    static MenuView Settings()
    {
        MenuViewSettings view = (MenuViewSettings)View("Settings", typeof(MenuViewSettings), false);
        foreach (string panel in new[] { "System", "Profile", "Controls", "Audio", "Info" })
            view.Panels.Add(Child(view, panel));
        FadeOf(view.CrossFade, view);
        view.SldRestore.transform.parent = Child(view, "RestoreRow").transform;
        return view;
    }

    /// <summary>The keys: the grid the rows go in and the row they copy, with its "KeyCode" and "KeyName" labels.</summary>
    static MenuView Keys()
    {
        MenuViewKeys view = (MenuViewKeys)View("Keys", typeof(MenuViewKeys), false);
        GameObject row = view.keyReference;
        row.SetActive(false);
        row.AddComponent<InputKeyText>();
        NewChild(row, "KeyCode", typeof(UILabel));
        NewChild(row, "KeyName", typeof(UILabel), typeof(UIButtonKeysE));
        return view;
    }

    /// <summary>
    /// The start panel: it fades in when a play is chosen and then sets itself up (StartLoading),
    /// over the start panel manager; the six damage levels of a fast landing ("Level0".."Level5"),
    /// and the purchase button in its own box.
    /// </summary>
    static void LoadingPanel(MenuMaster master)
    {
        UnityEngine.Object.Destroy(master.Loading);
        GameObject go = FrameLoop.CreateSceneObject("Loading", false, typeof(UIPanel), typeof(Loading), typeof(PanelSimpleFade));
        go.transform.parent = master.transform;
        master.Loading = go;
        PanelSimpleFade fade = go.GetComponent<PanelSimpleFade>();
        fade.inverse = true;
        fade.timeToFade = 0.25f;
        fade.AtEndTargetObject = go;
        fade.AtEndTargetMessage = "StartLoading";

        Loading loading = go.GetComponent<Loading>();
        loading.startPanelManager.gameObject.AddComponent<UIPanel>();
        loading.startPanelManager.gameObject.SetActive(false);
        for (int i = 0; i < 6; i++)
            NewChild(loading.FastLandSelectionGroup.gameObject, "Level" + i, typeof(UIToggle), typeof(UIButtonKeysE));
        LevelToggles(loading.FastLandSelectionGroup, loading, 1);
        KeyLinks(loading.startButton.gameObject, loading.backButton.gameObject);
        loading.ButtonPurchase.transform.parent = Child(go, "BoxPurchase").transform;
        // As in the scene, it is active when the scene loads, so that its fade hides it at once.
        go.SetActive(true);
    }

    /// <summary>
    /// The level's views with objects of their own: the blur behind the start view, off until the
    /// view switches it on; the damage levels and the purchase box of the next-level view; the
    /// weather and time editors of the in-flight view.
    /// </summary>
    static void LevelViewParts(MenuView[] views)
    {
        foreach (MenuView view in views)
        {
            MenuViewInGame inGame = view as MenuViewInGame;
            if (inGame != null)
            {
                InGameEditors(inGame);
                // Level.EnableSkip shows it.
                inGame.SkipButton.SetActive(false);
            }
            MenuViewStart start = view as MenuViewStart;
            if (start != null)
                start.Background.gameObject.AddComponent<ScreenBlurInGame>().enabled = false;
            MenuViewNext next = view as MenuViewNext;
            if (next != null)
            {
                for (int i = 0; i < 6; i++)
                    NewChild(next.FastLandSelectionGroup.gameObject, "Level" + i, typeof(UIToggle));
                LevelToggles(next.FastLandSelectionGroup, next, 2);
                next.ButtonPurchase.transform.parent = Child(next.gameObject, "BoxPurchase").transform;
            }
        }
    }

    /// <summary>
    /// The damage-level toggles under a fast landing's selection group: one radio group, each change
    /// handed to the view's FastLandLevelChangeLevel, as the scene wires them.
    /// </summary>
    static void LevelToggles(Transform selection, MonoBehaviour view, int group)
    {
        foreach (UIToggle toggle in selection.GetComponentsInChildren<UIToggle>(true))
        {
            toggle.group = group;
            toggle.onChange.Add(new EventDelegate(view, "FastLandLevelChangeLevel"));
        }
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }
}
