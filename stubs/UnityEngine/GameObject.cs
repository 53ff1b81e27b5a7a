// Stand-in for Unity's GameObject: active state, components, Find by name/path/tag, SendMessage by reflection.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf;
        internal bool m_IsAsset;
        internal bool m_DontDestroyOnLoad;
        string m_Tag = "Untagged";
        int m_Layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            Init(name, true);
        }

        public GameObject(string name, params Type[] components)
        {
            Init(name, true);
            if (components == null) return;
            foreach (Type t in components) AddComponent(t);
        }

        // A GameObject created with the given active flag and no messages (used to build scene objects and copies).
        internal GameObject(string name, bool activeSelf, bool unused)
        {
            Init(name, activeSelf);
        }

        void Init(string name, bool activeSelf)
        {
            m_Name = name;
            m_ActiveSelf = activeSelf;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            FrameLoop.s_Objects.Add(this);
        }

        public Transform transform { get { return m_Transform; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                GameObject g = this;
                while (g != null)
                {
                    if (!g.m_ActiveSelf || g.m_IsAsset || g.m_Destroyed) return false;
                    Transform p = g.m_Transform.m_Parent;
                    g = p == null ? null : p.m_GameObject;
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool wasActive = activeInHierarchy;
            m_ActiveSelf = value;
            bool nowActive = activeInHierarchy;
            if (wasActive == nowActive) return;
            if (nowActive) FrameLoop.ActivateTree(this);
            else FrameLoop.DeactivateTree(this, true);
        }

        public string tag
        {
            get { return m_Tag; }
            // Any string is stored here, and null becomes "Untagged", whereas Unity throws a
            // UnityException when the tag is not defined in the project's tag list.
            set { m_Tag = value ?? "Untagged"; }
        }

        public bool CompareTag(string tag) { return m_Tag == tag; }

        public int layer
        {
            get { return m_Layer; }
            set { m_Layer = value; }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)FrameLoop.AddComponent(this, typeof(T), true);
        }

        public Component AddComponent(Type componentType)
        {
            return FrameLoop.AddComponent(this, componentType, true);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
                if (c is T) return (T)(object)c;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            if (type == null) return null;
            foreach (Component c in m_Components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in m_Components)
                if (c.GetType().Name == type) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in m_Components)
                if (c is T) list.Add((T)(object)c);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            Collect(this, includeInactive, list, true);
            return list.Count > 0 ? list[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            Collect(this, includeInactive, list, false);
            return list.ToArray();
        }

        static bool Collect<T>(GameObject go, bool includeInactive, List<T> list, bool firstOnly)
        {
            if (includeInactive || go.activeInHierarchy)
            {
                foreach (Component c in go.m_Components)
                {
                    if (c is T)
                    {
                        list.Add((T)(object)c);
                        if (firstOnly) return true;
                    }
                }
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                if (Collect(child.m_GameObject, includeInactive, list, firstOnly) && firstOnly) return true;
            return false;
        }

        public T GetComponentInParent<T>()
        {
            Transform t = m_Transform;
            while (t != null)
            {
                GameObject g = t.m_GameObject;
                if (g.activeInHierarchy)
                {
                    foreach (Component c in g.m_Components)
                        if (c is T) return (T)(object)c;
                }
                t = t.m_Parent;
            }
            return default(T);
        }

        // Active objects only; "a/b" finds an object b whose parent is a ("/a/b": a is a root).
        public static GameObject Find(string name)
        {
            if (name == null) return null;
            bool rooted = name.StartsWith("/");
            string[] parts = name.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return null;
            foreach (GameObject go in FrameLoop.s_Objects)
            {
                if (go.m_Destroyed || go.m_Name != parts[parts.Length - 1] || !go.activeInHierarchy) continue;
                Transform t = go.m_Transform;
                bool match = true;
                for (int i = parts.Length - 2; i >= 0; i--)
                {
                    t = t.m_Parent;
                    if (t == null || t.m_GameObject.m_Name != parts[i]) { match = false; break; }
                }
                if (match && rooted && t.m_Parent != null) match = false;
                if (match) return go;
            }
            return null;
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        /// <summary>
        /// For a tag that no object carries, this stub returns null whether or not the tag is
        /// defined, unlike Unity, which throws a UnityException for a tag that is not defined in
        /// the project.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in FrameLoop.s_Objects)
                if (!go.m_Destroyed && go.m_Tag == tag && go.activeInHierarchy) return go;
            return null;
        }

        /// <summary>
        /// A tag that is not defined yields an empty array in this stub, whereas Unity throws a
        /// UnityException.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in FrameLoop.s_Objects)
                if (!go.m_Destroyed && go.m_Tag == tag && go.activeInHierarchy) list.Add(go);
            return list.ToArray();
        }

        public void SendMessage(string methodName) { FrameLoop.SendMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver, 0); }
        public void SendMessage(string methodName, object value) { FrameLoop.SendMessage(this, methodName, value, true, SendMessageOptions.RequireReceiver, 0); }
        public void SendMessage(string methodName, SendMessageOptions options) { FrameLoop.SendMessage(this, methodName, null, false, options, 0); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { FrameLoop.SendMessage(this, methodName, value, true, options, 0); }

        public void BroadcastMessage(string methodName) { FrameLoop.SendMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver, 1); }
        public void BroadcastMessage(string methodName, object parameter) { FrameLoop.SendMessage(this, methodName, parameter, true, SendMessageOptions.RequireReceiver, 1); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { FrameLoop.SendMessage(this, methodName, null, false, options, 1); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { FrameLoop.SendMessage(this, methodName, parameter, true, options, 1); }

        public void SendMessageUpwards(string methodName) { FrameLoop.SendMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver, -1); }
        public void SendMessageUpwards(string methodName, object value) { FrameLoop.SendMessage(this, methodName, value, true, SendMessageOptions.RequireReceiver, -1); }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) { FrameLoop.SendMessage(this, methodName, null, false, options, -1); }
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { FrameLoop.SendMessage(this, methodName, value, true, options, -1); }
    }
}
