// Stand-in for Unity's UnityEngine.UI namespace: src names it in `using` lines but uses nothing from it.
namespace UnityEngine.UI
{
    internal static class NamespacePlaceholder
    {
    }
}
