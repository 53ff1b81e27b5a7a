// The scenes of the start: each builder creates the objects that the game's start classes look up in
// that scene (by inspector field or by name), as the scene files would hold them, with blank art.
// The tests use the same builders.
using System;
using UnityEngine;

public static class Scenes
{
    /// <summary>Length of the splash sound; the intro leaves for the menu when it ends.</summary>
    public const float IntroSoundSeconds = 3f;

    public static void Register()
    {
        FrameLoop.SceneList = new System.Collections.Generic.List<string> { "first", "intro", "menu", "level1" };
        FrameLoop.Scenes["first"] = First;
        FrameLoop.Scenes["intro"] = Intro;
        FrameLoop.Scenes["menu"] = Menu;
    }

    /// <summary>The first scene of the Google build: the expansion-file check.</summary>
    static void First()
    {
        FrameLoop.CreateSceneObject("OOBDownload", typeof(OOBDownload));
    }

    /// <summary>The splash: a MenuMaster whose start view is the intro, which runs the Master set-up.</summary>
    static void Intro()
    {
        MenuView intro = View("Intro", typeof(MenuViewIntro), true);
        AudioSource sound = intro.gameObject.AddComponent<AudioSource>();
        sound.clip = AudioClip.Create("intro", (int)(IntroSoundSeconds * 44100), 1, 44100, false);
        sound.Play();
        NewMenuMaster(typeof(MenuMaster), "Intro", intro);
    }

    /// <summary>The main menu: a MenuMasterMenu with the views the code loads by name.</summary>
    static void Menu()
    {
        new GameObject("Manager");
        NewMenuMaster(typeof(MenuMasterMenu), "Home",
            View("Home", typeof(MenuViewHome), false),
            View("Campaign", typeof(MenuViewCampaign), false),
            View("FlightSimulator", typeof(MenuViewFlightSimulator), false),
            View("Settings", typeof(MenuViewSettings), false),
            View("Reset", typeof(MenuViewReset), false),
            View("Aircraft", typeof(MenuViewAircraft), false),
            View("ShopAndMore", typeof(MenuViewShopAndMore), false),
            View("More", typeof(MenuViewMore), false),
            View("Meteo", typeof(MenuViewMeteo), false),
            View("ConsiglioAtterraOra", typeof(MenuViewConsiglioAtterraOra), false),
            View("Exit", typeof(MenuViewExit), false));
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
