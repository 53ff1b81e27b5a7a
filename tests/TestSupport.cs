using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its world in static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: an empty world, empty PlayerPrefs and the working folder of the test run.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string WorkDir;
    readonly string previousDir;

    protected GameTest()
    {
        FrameLoop.Reset();
        PlayerPrefs.DeleteAll();
        previousDir = Directory.GetCurrentDirectory();
        WorkDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(WorkDir);
        Directory.SetCurrentDirectory(WorkDir);
        Application.persistentDataPath = Path.Combine(WorkDir, "persistent");
        Resources.Root = Path.Combine(WorkDir, "Resources");
    }

    /// <summary>Places a text asset where Resources.Load finds it.</summary>
    protected void PlaceResource(string path, string text)
    {
        string file = Path.Combine(Resources.Root, path + ".txt");
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllText(file, text);
    }

    public virtual void Dispose()
    {
        Directory.SetCurrentDirectory(previousDir);
        FrameLoop.Reset();
        try { Directory.Delete(WorkDir, true); } catch (IOException) { }
    }

    protected static bool Logged(string text)
    {
        return FrameLoop.Logs.Exists(l => l.Contains(text));
    }
}
