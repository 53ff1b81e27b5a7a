// Stand-in for the Google Play OBB Downloader plug-in: the expansion folder is <persistentDataPath>/Android/obb/<PackageName>, and FetchOBB "downloads" at once by creating there the empty main file main.<VersionCode>.<PackageName>.obb (VersionCode 1 and package com.example.flight are this stand-in's own values).
using System.IO;
using UnityEngine;

public static class GooglePlayDownloader
{
    public const int VersionCode = 1;
    public const string PackageName = "com.example.flight";
    public const string MainFileName = "main.1.com.example.flight.obb";

    // False makes the expansion folder unknown (null), as with no external storage mounted.
    public static bool ExternalStorageAvailable = true;

    // How many times the game asked for the download.
    public static int FetchCount;

    public static string GetExpansionFilePath()
    {
        if (!ExternalStorageAvailable)
            return null;
        return Path.Combine(Application.persistentDataPath, "Android", "obb", PackageName);
    }

    public static string GetMainOBBPath(string expansionFilePath)
    {
        if (expansionFilePath == null)
            return null;
        string main = Path.Combine(expansionFilePath, MainFileName);
        return File.Exists(main) ? main : null;
    }

    public static void FetchOBB()
    {
        FetchCount++;
        string folder = GetExpansionFilePath();
        if (folder == null)
            return;
        Directory.CreateDirectory(folder);
        string main = Path.Combine(folder, MainFileName);
        if (!File.Exists(main))
            File.Create(main).Dispose();
    }
}
