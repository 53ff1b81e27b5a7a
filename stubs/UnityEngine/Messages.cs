// Stand-in for the engine's script message lookup: finds methods by name by reflection, private ones included, cached per type.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static readonly Dictionary<Type, Dictionary<ValueTuple<string, int>, MethodInfo>> s_Cache = new Dictionary<Type, Dictionary<ValueTuple<string, int>, MethodInfo>>();
        static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> s_AllCache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

        // The most derived instance method called name with paramCount parameters, declared below stopAt.
        internal static MethodInfo Find(Type type, string name, int paramCount, Type stopAt)
        {
            Dictionary<ValueTuple<string, int>, MethodInfo> byName;
            if (!s_Cache.TryGetValue(type, out byName))
            {
                byName = new Dictionary<ValueTuple<string, int>, MethodInfo>();
                s_Cache[type] = byName;
            }
            ValueTuple<string, int> key = ValueTuple.Create(name, paramCount);
            MethodInfo found;
            if (byName.TryGetValue(key, out found)) return found;
            found = null;
            for (Type t = type; t != null && t != stopAt && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Declared))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition || m.GetParameters().Length != paramCount) continue;
                    found = m;
                    break;
                }
                if (found != null) break;
            }
            byName[key] = found;
            return found;
        }

        // Every method called name (any parameter count), most derived first.
        internal static MethodInfo[] FindAll(Type type, string name)
        {
            Dictionary<string, MethodInfo[]> byName;
            if (!s_AllCache.TryGetValue(type, out byName))
            {
                byName = new Dictionary<string, MethodInfo[]>();
                s_AllCache[type] = byName;
            }
            MethodInfo[] found;
            if (byName.TryGetValue(name, out found)) return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Declared))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    MethodInfo baseDef = m.GetBaseDefinition();
                    bool overridden = false;
                    foreach (MethodInfo seen in list)
                        if (seen.GetBaseDefinition() == baseDef && m.IsVirtual) { overridden = true; break; }
                    if (!overridden) list.Add(m);
                }
            }
            found = list.ToArray();
            byName[name] = found;
            return found;
        }

        // Calls the method; an exception is logged, as the engine does, and the frame goes on.
        internal static object Invoke(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return null;
            }
        }
    }
}
