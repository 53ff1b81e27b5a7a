// The start: plays the engine's part for the game's scripts. It builds the objects of each scene the
// game asks for (example/Scenes.cs) and runs frames on the stand-in's frame loop, printing what the
// game logs and which menu view is open, until the game quits or the set time runs out. Frames run at
// the engine's pace, so that the game's fetches have the time they would have on a device.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 10f;
        Scenes.Register();
        Application.LoadLevel("first");

        string scene = null, view = null;
        Stopwatch clock = Stopwatch.StartNew();
        FrameLoop.RunUntil(() =>
        {
            int wait = (int)(Time.frameCount * FrameLoop.FrameTime * 1000 - clock.ElapsedMilliseconds);
            if (wait > 0)
                Thread.Sleep(wait);
            if (scene != Application.loadedLevelName)
            {
                scene = Application.loadedLevelName;
                Console.WriteLine("[start] scene " + scene);
            }
            MenuView open = MenuMaster.instance != null ? MenuMaster.instance.ActiveMenuView : null;
            string name = open != null ? open.name : null;
            if (name != null && name != view)
                Console.WriteLine("[start] view " + name + " is open");
            view = name;
            return FrameLoop.QuitRequested;
        }, (int)(seconds / FrameLoop.FrameTime));
        return 0;
    }
}
