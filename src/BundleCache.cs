/*
 * Static cache of AssetBundles read from Application.persistentDataPath, keyed by file name, so
 * each bundle is read from disk once and then reused. LoasAssetBundle returns a cached or newly
 * loaded bundle. LoadFromBundleAsync does the same lookup but starts an async asset load.
 * LoadFromResourcesOrBundle reads only from Resources at path/name.
 */
using UnityEngine;

using System.Collections.Generic;

public class BundleCache 
{

    /// <summary>
    /// Shared by every caller for the life of the app; entries are never removed here.
    /// </summary>
    protected static Dictionary<string, AssetBundle> assetBundles = new Dictionary<string, AssetBundle>();
    public static AssetBundle LoasAssetBundle(string assetBundle)
    {
        AssetBundle bundle;
        if (!assetBundles.ContainsKey(assetBundle))
        {
            Debug.Log (string.Format("{0}/{1}", Application.persistentDataPath, assetBundle));
			bundle = AssetBundle.LoadFromFile (string.Format("{0}/{1}", Application.persistentDataPath, assetBundle));
            // A failed load is not cached, so the next call tries the disk again.
            if (bundle != null)
                assetBundles.Add(assetBundle, bundle);
        }
        else
        {
            bundle = assetBundles[assetBundle];
        }
        return bundle;
    }


    public static Object LoadFromResourcesOrBundle(string path, string name, string assetBundle)
    {
        Object prefab;
        prefab = Resources.Load(string.Format("{0}/{1}", path, name));
        // The failure is only logged, and null is still returned to the caller.
        if (prefab == null)
        {
            Debug.Log("Loading Resources failed:" + string.Format("{0}/{1}", path, name));
        }
        return prefab;
    }



    public static AssetBundleRequest LoadFromBundleAsync(string path, string name, string assetBundle)
    {
        if (!assetBundles.ContainsKey(assetBundle))
        {
            if (System.IO.File.Exists(string.Format("{0}/{1}", Application.persistentDataPath, assetBundle)))
            {
                AssetBundle bundle = AssetBundle.LoadFromFile(string.Format("{0}/{1}", Application.persistentDataPath, assetBundle));
                assetBundles.Add(assetBundle, bundle);
                return bundle.LoadAssetAsync(name);
            }
        }
        else
        {
            return assetBundles[assetBundle].LoadAssetAsync(name);
        }

        // Reached only when the bundle is not cached and its file is absent, so callers must
        // handle a null request.
        return null;
    }
}
