// The start: plays the engine's part for the game's scripts. It builds the objects of each scene the
// game asks for (only those its start classes look up) and runs frames on the stand-in's frame loop,
// printing what the game logs, until the game quits or the set time runs out.
using System;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0], System.Globalization.CultureInfo.InvariantCulture) : 10f;

        // First scene: the expansion-file check, which goes on to scene "intro".
        FrameLoop.Scenes["first"] = () =>
        {
            GameObject scene = FrameLoop.CreateSceneObject("OOBDownload", typeof(OOBDownload));
        };
        FrameLoop.Scenes["intro"] = () => Console.WriteLine("[start] scene intro has no objects built yet");

        Application.LoadLevel("first");
        FrameLoop.Step();
        FrameLoop.RunUntil(() => FrameLoop.QuitRequested, (int)(seconds / FrameLoop.FrameTime));
        Console.WriteLine("[start] scene " + Application.loadedLevelName + " after " + Time.realtimeSinceStartup.ToString("0.0") + " s");
        return 0;
    }
}
