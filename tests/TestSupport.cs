using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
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
        // As in a new process: the catalogues read the saved results again.
        SetStatic(typeof(MissionSummary), "missionsCache", null);
        SetStatic(typeof(ChallengerBase), "challengerCache", null);
        SetStatic(typeof(RW_Main), "Airports", null);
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
        // The touch controls again, after a test that read the keyboard.
        Master.InputKeyboard = false;
        try { Directory.Delete(WorkDir, true); } catch (IOException) { }
    }

    protected static void SetStatic(Type type, string field, object value)
    {
        type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, value);
    }

    /// <summary>
    /// Launches the game as the start does, to its main menu, as a new process would: the game's
    /// scripts and the start load afresh, so their static state (Master's set-up among it) is new,
    /// over the same engine stand-in and PlayerPrefs.
    /// </summary>
    protected static Launch LaunchToMenu()
    {
        Launch game = new Launch();
        game.Type("Scenes").GetMethod("Register").Invoke(null, null);
        Application.LoadLevel("first");
        Assert.True(FrameLoop.RunUntil(() => Application.loadedLevelName == "menu" && game.ActiveView != null, 60 * 60));
        return game;
    }

    protected sealed class Launch : AssemblyLoadContext
    {
        static readonly string Folder = Path.GetDirectoryName(typeof(GameTest).Assembly.Location);
        readonly Assembly start;

        public Launch() : base("launch")
        {
            start = LoadFromAssemblyPath(Path.Combine(Folder, "Example.dll"));
        }

        protected override Assembly Load(AssemblyName name)
        {
            return name.Name == "Game" ? LoadFromAssemblyPath(Path.Combine(Folder, "Game.dll")) : null;
        }

        public Type Type(string name)
        {
            return start.GetType(name) ?? Assemblies.First(a => a.GetName().Name == "Game").GetType(name);
        }

        public object Static(string type, string member)
        {
            return Type(type).GetField(member).GetValue(null);
        }

        public Component ActiveView
        {
            get
            {
                object master = Static("MenuMaster", "instance");
                return master == null ? null : (Component)master.GetType().GetField("ActiveMenuView").GetValue(master);
            }
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name).GetValue(owner);
        }
    }

    /// <summary>The PlayerPrefs key under which ChallengerBase keeps a challenge's record.</summary>
    protected static string RecordKey(ChallengerBase challenge)
    {
        return (string)typeof(ChallengerBase).GetField("challengerSign", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(challenge);
    }

    protected static bool Logged(string text)
    {
        return FrameLoop.Logs.Exists(l => l.Contains(text));
    }
}
