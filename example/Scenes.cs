// The scenes of the start: each builder creates the objects that the game's start classes look up in
// that scene (by inspector field or by name), as the scene files would hold them, with blank art.
// The tests use the same builders.
using System;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>Length of the splash sound; the intro leaves for the menu when it ends.</summary>
    public const float IntroSoundSeconds = 3f;

    /// <summary>
    /// The app's services, on the Manager that the menu and the level scenes hold (the code has it made
    /// in any scene without one): the reminders, push and the rating prompt.
    /// </summary>
    static readonly Type[] Services = { typeof(LocalNotificationsScript), typeof(OneSignalScript), typeof(UniRate), typeof(UnirateHandler) };

    public static void Register()
    {
        FrameLoop.SceneList = new System.Collections.Generic.List<string> { "first", "intro", "menu", "level1", "black" };
        FrameLoop.Scenes["first"] = First;
        FrameLoop.Scenes["intro"] = Intro;
        FrameLoop.Scenes["menu"] = Menu;
        FrameLoop.Scenes["level1"] = Level1;
        FrameLoop.Scenes["black"] = Black;
    }

    /// <summary>The first scene of the Google build: the expansion-file check.</summary>
    static void First()
    {
        FrameLoop.CreateSceneObject("OOBDownload", typeof(OOBDownload));
    }

    /// <summary>
    /// The splash: a MenuMaster whose start view is the intro, which runs the Master set-up; the remote
    /// banner over it and the remote config.
    /// </summary>
    static void Intro()
    {
        MenuView intro = View("Intro", typeof(MenuViewIntro), true);
        AudioSource sound = intro.gameObject.AddComponent<AudioSource>();
        sound.clip = AudioClip.Create("intro", (int)(IntroSoundSeconds * 44100), 1, 44100, false);
        sound.Play();
        NewMenuMaster(typeof(MenuMaster), "Intro", intro);

        GameObject banner = FrameLoop.CreateSceneObject("Banner", false, typeof(UITexture), typeof(UIStretch), typeof(RemoteIntroAds));
        banner.transform.parent = intro.transform;
        banner.GetComponent<UITexture>().mainTexture = new Texture2D(8, 8) { name = "IntroBanner" };
        banner.GetComponent<RemoteIntroAds>().UrlTarget = "http://www.studio.example";
        banner.SetActive(true);

        RemoteConfig config = FrameLoop.CreateSceneObject("RemoteConfig", typeof(RemoteConfig)).GetComponent<RemoteConfig>();
        config.UpdateLaterButton.transform.parent = config.UpdatePopup.transform;
        config.UpdatePopup.SetActive(false);
    }

    /// <summary>The empty scene where the remote config, which it survives into, shows its update popup.</summary>
    static void Black()
    {
    }

    /// <summary>The main menu: a MenuMasterMenu with the views the code loads by name.</summary>
    static void Menu()
    {
        FrameLoop.CreateSceneObject("Manager", Services);
        ShopRowPrefabs();
        LoadingPanel(NewMenuMaster(typeof(MenuMasterMenu), "Home",
            View("Home", typeof(MenuViewHome), false),
            Campaign(),
            FlightSimulatorView(),
            Settings(),
            Keys(),
            View("Reset", typeof(MenuViewReset), false),
            AircraftView(),
            ShopAndMore(),
            More(),
            View("Meteo", typeof(MenuViewMeteo), false),
            World(),
            View("ConsiglioAtterraOra", typeof(MenuViewConsiglioAtterraOra), false),
            View("CyvavanAds", typeof(MenuViewCyvavanAds), false),
            View("Exit", typeof(MenuViewExit), false)));
    }

    /// <summary>The shop: its three panels by name, the grids its rows go in and the buttons they link to.</summary>
    static MenuView ShopAndMore()
    {
        MenuViewShopAndMore shop = (MenuViewShopAndMore)View("ShopAndMore", typeof(MenuViewShopAndMore), false);
        shop.Panels.AddRange(new[] { Child(shop, "Content"), Child(shop, "Store"), Child(shop, "Moregames") });
        FadeOf(shop.CrossFade, shop);
        KeyLinks(shop.BtnStore, shop.BtnMore, shop.BtnBack);
        shop.gridShop.AddComponent<UIGridCustom>();
        shop.gridMoreGames.AddComponent<UIGrid>();
        return shop;
    }

    /// <summary>
    /// The world map: the map plane Map1 (4 x 2.625 units, Mercator) before its orthographic camera,
    /// with the waypoint mesh and the grid lines on it, the map manager, the airport popup with its
    /// hider, and the prefabs of the pins and the lines (Menu/...).
    /// </summary>
    static MenuView World()
    {
        MenuViewWorld world = (MenuViewWorld)View("World", typeof(MenuViewWorld), false);
        world.Map1.localScale = new Vector3(2f, 1.3125f, 1f);
        Camera camera = world.mapManager.RefCamera;
        camera.orthographic = true;
        camera.transform.position = new Vector3(0f, 0f, -10f);
        world.mapManager.MapMove.Map1 = world.Map1;
        world.mapManager.MapMove.RefCamera = camera;
        world.waypointMap.transform.parent = world.Map1;
        GameObject lines = FrameLoop.CreateSceneObject("MapLines", false, typeof(MapLines));
        lines.GetComponent<MapLines>().RefCamera = camera;
        lines.transform.parent = world.Map1;
        lines.transform.localScale = Vector3.one;
        lines.SetActive(true);

        // The popup's view is the World view itself, and it slides with its hider.
        UnityEngine.Object.DestroyImmediate(world.airportPopup.menuViewWorld.gameObject);
        world.airportPopup.menuViewWorld = world;
        world.airportPopup.gameObject.AddComponent<SingleControlManager_Hider>();

        if (Resources.Load("Menu/mapline") != null)
            return world; // the engine holds them since an earlier load
        foreach (string pin in new[] { "PinSelection", "CityBlack", "AirportLabel", "RoutePointStart", "RoutePointMiddle", "RoutePointEnd", "RoutePointWaypoint" })
            Resources.Register("Menu/" + pin, FrameLoop.CreateSceneObject(pin, false, typeof(UILabel)));
        Resources.Register("Menu/mapline", FrameLoop.CreateSceneObject("mapline", false, typeof(MeshRenderer)));
        return world;
    }

    /// <summary>The other games: one panel, the grid of games and the buttons they link to.</summary>
    static MenuView More()
    {
        MenuViewMore more = (MenuViewMore)View("More", typeof(MenuViewMore), false);
        more.Panels.Add(Child(more, "Moregames"));
        FadeOf(more.CrossFade, more);
        KeyLinks(more.BtnMore, more.BtnBack);
        more.grid1.AddComponent<UIGrid>();
        return more;
    }

    /// <summary>The row prefabs the shop and the other games add: Menu/StoreItem[Purchased|Space], Menu/MoreItem.</summary>
    static void ShopRowPrefabs()
    {
        if (Resources.Load("Menu/MoreItem") != null)
            return; // the engine holds them since an earlier load
        Resources.Register("Menu/StoreItem", FrameLoop.CreateSceneObject("StoreItem", false, typeof(StoreBox), typeof(UIButtonKeysE)));
        Resources.Register("Menu/StoreItemPurchased", FrameLoop.CreateSceneObject("StoreItemPurchased", false, typeof(StoreBox), typeof(UIButtonKeysE)));
        GameObject space = FrameLoop.CreateSceneObject("StoreItemSpace", false, typeof(StoreSpace));
        space.GetComponent<StoreSpace>().colors = new Color[3];
        Resources.Register("Menu/StoreItemSpace", space);
        Resources.Register("Menu/MoreItem", FrameLoop.CreateSceneObject("MoreItem", false, typeof(MoreBox), typeof(UIButtonKeysE)));
    }

    static GameObject Child(MenuView view, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = view.transform;
        return go;
    }

    static void FadeOf(MenuCrossFade fade, MenuView view)
    {
        fade.Target = view.gameObject;
        fade.gameObject.AddComponent<UIPanel>();
    }

    static void KeyLinks(params GameObject[] buttons)
    {
        foreach (GameObject button in buttons)
            button.AddComponent<UIButtonKeysE>();
    }

    static MenuView View(string name, Type view, bool active)
    {
        GameObject go = FrameLoop.CreateSceneObject(name, active, view, typeof(UIPanel));
        return (MenuView)go.GetComponent(view);
    }

    static MenuMaster NewMenuMaster(Type type, string startView, params MenuView[] views)
    {
        GameObject go = FrameLoop.CreateSceneObject("MenuMaster", type);
        MenuMaster master = (MenuMaster)go.GetComponent(type);
        master.StartView = startView;
        master.Views = views;
        master.CrossFade.Target = go;
        master.CrossFade.gameObject.AddComponent<UIPanel>();
        master.Loading.SetActive(false);
        return master;
    }
}
