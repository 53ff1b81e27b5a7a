// Stand-in for Android Goodies' AndroidUtils: no other app is installed on this device; it records the packages asked about.
using System.Collections.Generic;

namespace DeadMosquito.AndroidGoodies
{
    public static class AndroidUtils
    {
        public static readonly List<string> QueriedPackages = new List<string>();

        public static bool IsPackageInstalled(string package)
        {
            QueriedPackages.Add(package);
            return false;
        }
    }
}
