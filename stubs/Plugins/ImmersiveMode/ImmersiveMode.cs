// Stand-in for the Android immersive-mode plug-in: there are no system bars to hide; it records what it is told.
using System.Collections.Generic;

public static class ImmersiveMode
{
    // True after AddCurrentActivity until Clear.
    public static bool Active;

    // The calls in order: "AddCurrentActivity" or "Clear".
    public static readonly List<string> Calls = new List<string>();

    public static void AddCurrentActivity()
    {
        Active = true;
        Calls.Add("AddCurrentActivity");
    }

    public static void Clear()
    {
        Active = false;
        Calls.Add("Clear");
    }
}
