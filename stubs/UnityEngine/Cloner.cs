// Stand-in for the engine's Instantiate: copies a GameObject tree with its components, references inside the tree pointing at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        const int MaxDepth = 7;

        static readonly MethodInfo s_MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
        static readonly object s_Unserialized = new object();

        sealed class RefComparer : IEqualityComparer<Object>
        {
            public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }
            public int GetHashCode(Object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
        }

        internal static Object Instantiate(Object original, bool placed, Vector3 position, Quaternion rotation)
        {
            if (ReferenceEquals(original, null) || original.m_Destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");

            GameObject sourceGo = original as GameObject;
            Component sourceComponent = original as Component;
            if (sourceComponent != null) sourceGo = sourceComponent.m_GameObject;

            if (sourceGo == null)
            {
                Object copy = original.CloneShallow();
                copy.m_Name = original.name + "(Clone)";
                CopyFields(copy, new Dictionary<Object, Object>(new RefComparer()), 0);
                return copy;
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(new RefComparer());
            List<Component> copies = new List<Component>();
            GameObject root = CopyTree(sourceGo, null, map, copies);
            root.m_Name = sourceGo.m_Name + "(Clone)";
            if (placed)
            {
                root.m_Transform.m_LocalPosition = position;
                root.m_Transform.m_LocalRotation = rotation;
            }
            else
            {
                root.m_Transform.m_LocalPosition = sourceGo.m_Transform.position;
                root.m_Transform.m_LocalRotation = sourceGo.m_Transform.rotation;
            }

            foreach (Component c in copies) CopyFields(c, map, 0);

            if (root.activeInHierarchy) FrameLoop.ActivateTree(root);

            if (sourceComponent != null)
            {
                Object mapped;
                return map.TryGetValue(sourceComponent, out mapped) ? mapped : null;
            }
            return root;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> copies)
        {
            GameObject copy = new GameObject(source.m_Name, source.m_ActiveSelf, false);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.hideFlags = source.hideFlags;
            map[source] = copy;

            Transform st = source.m_Transform, ct = copy.m_Transform;
            map[st] = ct;
            ct.m_LocalPosition = st.m_LocalPosition;
            ct.m_LocalRotation = st.m_LocalRotation;
            ct.m_LocalScale = st.m_LocalScale;
            if (parent != null)
            {
                ct.m_Parent = parent;
                parent.m_Children.Add(ct);
            }

            foreach (Component c in source.m_Components)
            {
                if (c is Transform) continue;
                Component cc = (Component)c.CloneShallow();
                cc.m_GameObject = copy;
                cc.ResetForCopy();
                copy.m_Components.Add(cc);
                MonoBehaviour mb = cc as MonoBehaviour;
                if (mb != null) FrameLoop.s_Behaviours.Add(mb);
                map[c] = cc;
                copies.Add(cc);
            }

            foreach (Transform child in st.m_Children)
                CopyTree(child.m_GameObject, ct, map, copies);
            return copy;
        }

        // Every field below the engine's own base classes: references into the copied tree are
        // remapped, arrays and lists get copies of their own, [Serializable] classes are copied; a
        // field holding a class the engine does not serialize gets what a new instance gives it.
        static void CopyFields(object target, Dictionary<Object, Object> map, int depth)
        {
            object fresh = null;
            // Every instance field is copied, including private fields without SerializeField and
            // fields marked NonSerialized, while Unity's Instantiate copies only serialized fields
            // and leaves the rest at the values a new instance starts with.
            foreach (FieldInfo f in FieldsOf(target.GetType()))
            {
                object value = f.GetValue(target);
                object copied = CopyValue(value, map, depth);
                if (ReferenceEquals(copied, s_Unserialized)) copied = f.GetValue(fresh ?? (fresh = NewInstance(target)));
                if (!ReferenceEquals(value, copied)) f.SetValue(target, copied);
            }
        }

        // The stand-in's own components keep their state (ResetForCopy); a script is made anew.
        static object NewInstance(object target)
        {
            Type type = target.GetType();
            return type.Assembly == typeof(Object).Assembly ? target : Activator.CreateInstance(type, true);
        }

        static FieldInfo[] FieldsOf(Type type)
        {
            FieldInfo[] fields;
            if (s_Fields.TryGetValue(type, out fields)) return fields;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Declared))
                {
                    if (f.IsLiteral || f.IsStatic) continue;
                    list.Add(f);
                }
            }
            fields = list.ToArray();
            s_Fields[type] = fields;
            return fields;
        }

        static bool IsEngineBase(Type t)
        {
            return t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
                || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(GameObject);
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null) return null;
            Object o = value as Object;
            if (!ReferenceEquals(o, null))
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            if (value is string || value is Delegate) return value;
            Type type = value.GetType();
            if (type.IsValueType) return value;
            if (depth >= MaxDepth) return value;

            Array array = value as Array;
            if (array != null)
            {
                if (array.Rank != 1) return array.Clone();
                Array copy = (Array)array.Clone();
                Type element = type.GetElementType();
                if (!element.IsValueType && element != typeof(string))
                {
                    for (int i = 0; i < copy.Length; i++)
                    {
                        object c = CopyValue(copy.GetValue(i), map, depth + 1);
                        if (ReferenceEquals(c, s_Unserialized)) return c;
                        copy.SetValue(c, i);
                    }
                }
                return copy;
            }

            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList source = (IList)value;
                IList copy = (IList)Activator.CreateInstance(type, source.Count);
                foreach (object item in source)
                {
                    object c = CopyValue(item, map, depth + 1);
                    if (ReferenceEquals(c, s_Unserialized)) return c;
                    copy.Add(c);
                }
                return copy;
            }

            if (IsCopiedClass(type))
            {
                object copy = s_MemberwiseClone.Invoke(value, null);
                CopyFields(copy, map, depth + 1);
                return copy;
            }
            return s_Unserialized;
        }

        // A [Serializable] class of the game or the stand-ins (not a framework collection).
        static bool IsCopiedClass(Type type)
        {
            if (!type.IsClass || type.Assembly == typeof(object).Assembly) return false;
            string asm = type.Assembly.GetName().Name;
            if (asm.StartsWith("System", StringComparison.Ordinal) || asm.StartsWith("Microsoft", StringComparison.Ordinal)) return false;
            return type.IsDefined(typeof(SerializableAttribute), false);
        }
    }
}
