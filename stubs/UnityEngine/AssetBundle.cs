// Stand-in for Unity's AssetBundle and Caching: a bundle opened from a file holds no assets; the cache holds nothing (plain).
using System.IO;

namespace UnityEngine
{
    public class AssetBundleRequest : AsyncOperation
    {
    }

    public class AssetBundle : Object
    {
        AssetBundle() { }

        // Null when the file does not exist.
        public static AssetBundle LoadFromFile(string path)
        {
            if (path == null || !File.Exists(path)) return null;
            AssetBundle bundle = new AssetBundle();
            bundle.name = Path.GetFileName(path);
            return bundle;
        }

        // A finished request that found nothing.
        public AssetBundleRequest LoadAssetAsync(string name)
        {
            AssetBundleRequest request = new AssetBundleRequest();
            request.Complete();
            return request;
        }
    }

    public sealed class Caching
    {
        Caching() { }

        public static bool CleanCache()
        {
            return true;
        }
    }
}
