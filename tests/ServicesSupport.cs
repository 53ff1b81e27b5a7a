using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Fabric.Crashlytics;
using GameAnalyticsSDK;
using UnityEngine;

/// <summary>
/// Serves fixed files on 127.0.0.1 and points the hosts the game names at it (UNITY_WWW_HOST) while
/// it lives; any other path answers 404.
/// </summary>
public sealed class ContentServer : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
    public readonly List<string> Requests = new List<string>();

    public ContentServer()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Environment.SetEnvironmentVariable("UNITY_WWW_HOST", "127.0.0.1:" + port);
        Task.Run(Serve);
    }

    public void Put(string path, string text) { Put(path, Encoding.UTF8.GetBytes(text)); }

    public void Put(string path, byte[] data) { lock (files) files[path] = data; }

    public string[] Requested { get { lock (files) return Requests.ToArray(); } }

    async Task Serve()
    {
        while (true)
        {
            HttpListenerContext context;
            try { context = await listener.GetContextAsync(); }
            catch (Exception) { return; }
            byte[] body;
            lock (files)
            {
                Requests.Add(context.Request.Url.AbsolutePath);
                files.TryGetValue(context.Request.Url.AbsolutePath, out body);
            }
            context.Response.StatusCode = body == null ? 404 : 200;
            if (body != null) context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("UNITY_WWW_HOST", null);
        listener.Close();
    }
}

/// <summary>
/// Base of the shop, server content, ads and device services tests: clears what the analytics and
/// crash stand-ins recorded and puts back the build flags and choices a test changes.
/// </summary>
public abstract class ServicesTest : GameTest
{
    protected ServicesTest()
    {
        GameAnalytics.DesignEvents.Clear();
        Crashlytics.CustomExceptions.Clear();
    }

    public override void Dispose()
    {
        Master.Ads = false;
        Master.hasAssetBundle = false;
        Master.ActiveMenu = string.Empty;
        Master.currentPlayBox = null;
        Master.IncludeAllProduct();
        base.Dispose();
    }

    /// <summary>The main menu as the start builds it, on Home.</summary>
    protected static MenuMaster OpenMenu()
    {
        Scenes.Register();
        Application.LoadLevel("menu");
        FrameLoop.RunSeconds(2f);
        return MenuMaster.instance;
    }

    /// <summary>
    /// Runs frames while a real fetch is on its way, until done holds: 30 ms apart, so that a fetch
    /// from this machine comes back within the frame after it started, as from a fast server.
    /// </summary>
    protected static bool RunUntilFetched(Func<bool> done)
    {
        return FrameLoop.RunUntil(() => { Thread.Sleep(30); return done(); }, 1000);
    }

    protected static List<GameObject> Rows(GameObject grid)
    {
        return grid.transform.Cast<Transform>().Select(t => t.gameObject).ToList();
    }

    protected static byte[] Png(int width, int height)
    {
        return new Texture2D(width, height).EncodeToPNG();
    }
}
