// Stand-in for the engine's player loop: the stand-in's driver (not a Unity API), called by the example and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The stand-in's driver; this is the one class here that is not a Unity API.
    /// The example and the tests run the game through it:
    /// <list type="bullet">
    /// <item><see cref="Step"/> runs one frame: clocks, Start, fixed steps (FixedUpdate, then
    /// Physics.Simulate), Update, Invoke timers, coroutines, LateUpdate, WaitForEndOfFrame, deferred
    /// Destroys, then a scene switch asked for by Application.LoadLevel / SceneManager.LoadScene.</item>
    /// <item><see cref="Scenes"/> holds a builder per scene name; a switch destroys the scene's root
    /// objects (not the DontDestroyOnLoad ones), calls the builder and sends OnLevelWasLoaded.</item>
    /// <item><see cref="CreateSceneObject"/> makes an object as a scene holds it, with blank objects
    /// in its unset inspector references.</item>
    /// <item><see cref="Logs"/>, <see cref="OpenedURLs"/> and <see cref="QuitRequested"/> record what the
    /// game asked of the engine; Input, Screen, Application.internetReachability and Resources.Register
    /// take what the driver sets.</item>
    /// </list>
    /// </summary>
    public static class FrameLoop
    {
        /// <summary>Unscaled seconds per frame.</summary>
        public static float FrameTime = 1f / 60f;

        /// <summary>Scene builders by scene name, called when the game switches to that scene.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        /// <summary>Scene names by build index, for Application.LoadLevel(int) and OnLevelWasLoaded.</summary>
        public static List<string> SceneList = new List<string>();

        /// <summary>Everything Debug and print wrote (also written to Console.Out).</summary>
        public static readonly List<string> Logs = new List<string>();

        /// <summary>The URLs passed to Application.OpenURL.</summary>
        public static readonly List<string> OpenedURLs = new List<string>();

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested;

        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly List<DestroyEntry> s_Destroys = new List<DestroyEntry>();
        static string s_PendingScene;
        static AsyncOperation s_PendingSceneOperation;

        const int WaitNextFrame = 0, WaitSeconds = 1, WaitEndOfFrame = 2, WaitCustom = 3, WaitAsync = 4, WaitCoroutine = 5;

        sealed class InvokeEntry
        {
            internal MonoBehaviour Owner;
            internal string Method;
            internal double Due;
            internal double Rate;
            internal bool Cancelled;
        }

        sealed class DestroyEntry
        {
            internal Object Target;
            internal double Due;
        }

        // ---------------------------------------------------------------- driver

        /// <summary>
        /// Destroys every object (DontDestroyOnLoad ones too) without messages, clears Resources
        /// registrations, Input, scene builders and list, logs, opened URLs and the quit flag; clocks
        /// back to 0, timeScale 1; loadedLevelName ""; Screen, Application platform/language/
        /// reachability back to their defaults. PlayerPrefs are kept.
        /// </summary>
        public static void Reset()
        {
            foreach (Coroutine c in s_Coroutines) c.m_Done = true;
            foreach (GameObject go in s_Objects)
            {
                foreach (Component c in go.m_Components) c.m_Destroyed = true;
                go.m_Destroyed = true;
            }
            s_Objects.Clear();
            s_Behaviours.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_Destroys.Clear();
            s_PendingScene = null;
            s_PendingSceneOperation = null;
            Resources.ClearRegistrations();
            Input.ResetState();
            Contacts.Reset();
            Scenes.Clear();
            SceneList.Clear();
            Logs.Clear();
            OpenedURLs.Clear();
            QuitRequested = false;
            Time.ResetClocks();
            Application.ResetState();
            Screen.ResetState();
        }

        /// <summary>Runs one frame.</summary>
        public static void Step()
        {
            Time.s_FrameCount++;
            Time.s_RealTime += FrameTime;
            // Every frame lasts exactly FrameTime, times timeScale, while Unity's deltaTime is the
            // measured length of the previous frame.
            Time.s_DeltaTime = FrameTime * Time.s_TimeScale;
            Time.s_Time += Time.s_DeltaTime;

            RunStarts();

            double fixedDt = Time.s_FixedDeltaTime;
            if (fixedDt > 0)
            {
                // As many fixed steps run as the scaled clock has passed, with no cap, while Unity
                // limits each frame's catch-up through Time.maximumDeltaTime.
                while (Time.s_FixedTime + fixedDt <= Time.s_Time + 1e-7)
                {
                    Time.s_FixedTime += fixedDt;
                    Time.s_InFixedStep = true;
                    try
                    {
                        RunMessage("FixedUpdate");
                        try { Physics.Simulate(Time.s_FixedDeltaTime); }
                        catch (Exception e) { Debug.LogException(e); }
                    }
                    finally { Time.s_InFixedStep = false; }
                }
            }

            RunStarts();
            RunMessage("Update");
            RunInvokes();
            RunCoroutines(false);
            RunMessage("LateUpdate");
            RunCoroutines(true);
            RunDestroys();
            if (s_PendingScene != null) SwitchScene();
            Input.EndFrame();
            Compact();
        }

        public static void RunFrames(int n)
        {
            for (int i = 0; i < n; i++) Step();
        }

        public static void RunSeconds(float unscaledSeconds)
        {
            int frames = (int)Math.Ceiling(unscaledSeconds / FrameTime - 1e-6);
            RunFrames(frames);
        }

        /// <summary>Steps until condition is true (checked before each frame); false if maxFrames ran out.</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames = 100000)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition()) return true;
                Step();
            }
            return condition();
        }

        public static void SendApplicationPause(bool paused) { SendToAll("OnApplicationPause", paused); }

        public static void SendApplicationFocus(bool focus) { SendToAll("OnApplicationFocus", focus); }

        public static void SendApplicationQuit() { SendToAll("OnApplicationQuit", null); }

        /// <summary>
        /// Creates a GameObject as a scene would hold it: adds the components without messages, fills
        /// each unset inspector reference (public fields, non-public [SerializeField] ones; not
        /// [HideInInspector]) of type GameObject or of a non-abstract Component type with a blank new child
        /// GameObject named after the field carrying such a component (its transform for a Transform
        /// field); null arrays and Lists of such references become empty. Then the blank objects'
        /// components, and after them the object's own, get Awake and OnEnable.
        /// </summary>
        public static GameObject CreateSceneObject(string name, params Type[] components)
        {
            return CreateSceneObject(name, true, components);
        }

        /// <summary>
        /// The same, for an object the scene holds inactive: it wakes when the game activates it.
        /// </summary>
        public static GameObject CreateSceneObject(string name, bool active, params Type[] components)
        {
            GameObject go = new GameObject(name, false, false);
            if (components != null)
                foreach (Type t in components) AddComponent(go, t, false);
            List<GameObject> blanks = new List<GameObject>();
            foreach (Component c in go.m_Components.ToArray())
                if (!(c is Transform)) FillReferences(c, blanks, 0);
            foreach (GameObject blank in blanks) blank.SetActive(true);
            go.SetActive(active);
            return go;
        }

        // The blank objects' own references are filled too, a few levels deep, as a scene would have set them.
        const int FillDepth = 3;

        static void FillReferences(Component component, List<GameObject> blanks, int depth)
        {
            const BindingFlags declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type t = component.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(declared))
                {
                    if (f.IsInitOnly || f.IsLiteral) continue;
                    bool inspector = f.IsPublic ? !f.IsDefined(typeof(NonSerializedAttribute), false) : f.IsDefined(typeof(SerializeField), true);
                    if (!inspector || f.IsDefined(typeof(HideInInspector), true)) continue;
                    if (f.GetValue(component) != null) continue;
                    Type ft = f.FieldType;
                    if (ft == typeof(GameObject))
                    {
                        f.SetValue(component, NewBlank(f.Name, null, component, blanks, depth));
                    }
                    else if (IsFillableComponent(ft))
                    {
                        GameObject blank = NewBlank(f.Name, ft, component, blanks, depth);
                        f.SetValue(component, ft == typeof(Transform) ? blank.m_Transform : blank.GetComponent(ft));
                    }
                    else if (ft.IsArray && ft.GetArrayRank() == 1 && IsReferenceElement(ft.GetElementType()))
                    {
                        f.SetValue(component, Array.CreateInstance(ft.GetElementType(), 0));
                    }
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && IsReferenceElement(ft.GetGenericArguments()[0]))
                    {
                        f.SetValue(component, Activator.CreateInstance(ft));
                    }
                }
            }
        }

        static bool IsFillableComponent(Type t)
        {
            return typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters
                && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour);
        }

        static bool IsReferenceElement(Type t)
        {
            return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);
        }

        static GameObject NewBlank(string name, Type component, Component owner, List<GameObject> blanks, int depth)
        {
            GameObject blank = new GameObject(name, false, false);
            blank.transform.parent = owner.transform;
            if (component != null && component != typeof(Transform))
            {
                Component c = AddComponent(blank, component, false);
                if (c != null && depth + 1 < FillDepth) FillReferences(c, blanks, depth + 1);
            }
            blanks.Add(blank);
            return blank;
        }

        // ---------------------------------------------------------------- life cycle

        internal static Component AddComponent(GameObject go, Type type, bool runMessages)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type))
            {
                Debug.LogError("AddComponent asking for invalid type " + (type == null ? "null" : type.FullName));
                return null;
            }
            if (type == typeof(Transform)) return go.m_Transform;
            if (type.IsAbstract || type.ContainsGenericParameters)
            {
                Debug.LogError("Cannot add component of type '" + type.Name + "' because it is abstract.");
                return null;
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type needed in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (needed != null && go.GetComponent(needed) == null) AddComponent(go, needed, runMessages);
            }
            Component c;
            try
            {
                c = (Component)Activator.CreateInstance(type, true);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
            c.m_GameObject = go;
            go.m_Components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                s_Behaviours.Add(mb);
                if (runMessages && go.activeInHierarchy) AwakeAndEnable(mb);
            }
            return c;
        }

        internal static void AwakeAndEnable(MonoBehaviour mb)
        {
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Call(mb, "Awake");
            }
            if (mb.m_Destroyed || !mb.m_GameObject.activeInHierarchy) return;
            if (mb.m_Enabled && !mb.m_EnableDelivered)
            {
                mb.m_EnableDelivered = true;
                Call(mb, "OnEnable");
            }
        }

        // The object has just become active in the hierarchy: Awake (first time) and OnEnable down the tree.
        internal static void ActivateTree(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_Destroyed) continue;
                AwakeAndEnable(mb);
                if (!go.activeInHierarchy) return;
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                GameObject cg = child.m_GameObject;
                if (!cg.m_Destroyed && cg.m_ActiveSelf && cg.activeInHierarchy) ActivateTree(cg);
            }
        }

        // The object has just stopped being active in the hierarchy: OnDisable down the tree, coroutines stopped.
        internal static void DeactivateTree(GameObject go, bool sendMessages)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_Destroyed) continue;
                if (mb.m_EnableDelivered)
                {
                    mb.m_EnableDelivered = false;
                    if (sendMessages) Call(mb, "OnDisable");
                }
                StopAllCoroutines(mb);
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                if (!child.m_GameObject.m_Destroyed) DeactivateTree(child.m_GameObject, sendMessages);
        }

        internal static object Call(MonoBehaviour mb, string message)
        {
            MethodInfo m = Messages.Find(mb.GetType(), message, 0, typeof(MonoBehaviour));
            if (m == null) return null;
            return Messages.Invoke(mb, m, null);
        }

        static bool Runnable(MonoBehaviour mb)
        {
            return !mb.m_Destroyed && mb.m_Started && mb.m_Enabled && mb.m_GameObject != null && mb.m_GameObject.activeInHierarchy;
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 100; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                {
                    if (mb.m_Started || mb.m_Destroyed || !mb.m_Awoken || !mb.m_Enabled || !mb.m_GameObject.activeInHierarchy) continue;
                    mb.m_Started = true;
                    any = true;
                    IEnumerator routine = Call(mb, "Start") as IEnumerator;
                    if (routine != null && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy) StartCoroutine(mb, routine, null);
                }
                if (!any) return;
            }
        }

        static void RunMessage(string message)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (!Runnable(mb)) continue;
                MethodInfo m = Messages.Find(mb.GetType(), message, 0, typeof(MonoBehaviour));
                if (m != null) Messages.Invoke(mb, m, null);
            }
        }

        static void SendToAll(string message, object arg)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Destroyed || !mb.m_Awoken || !mb.m_GameObject.activeInHierarchy) continue;
                MethodInfo m = arg == null ? null : Messages.Find(mb.GetType(), message, 1, typeof(MonoBehaviour));
                if (m != null) { Messages.Invoke(mb, m, new[] { arg }); continue; }
                m = Messages.Find(mb.GetType(), message, 0, typeof(MonoBehaviour));
                if (m != null) Messages.Invoke(mb, m, null);
            }
        }

        // ---------------------------------------------------------------- messages

        // direction: 0 the object only, 1 and its children (Broadcast), -1 and its parents (Upwards).
        internal static void SendMessage(GameObject go, string methodName, object value, bool hasValue, SendMessageOptions options, int direction)
        {
            bool received = false;
            if (direction > 0) received = Broadcast(go, methodName, value, hasValue);
            else
            {
                for (Transform t = go.m_Transform; t != null; t = direction < 0 ? t.m_Parent : null)
                    received |= SendToObject(t.m_GameObject, methodName, value, hasValue);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        static bool Broadcast(GameObject go, string methodName, object value, bool hasValue)
        {
            bool received = SendToObject(go, methodName, value, hasValue);
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                received |= Broadcast(child.m_GameObject, methodName, value, hasValue);
            return received;
        }

        static bool SendToObject(GameObject go, string methodName, object value, bool hasValue)
        {
            if (go.m_Destroyed || !go.activeInHierarchy) return false;
            bool received = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_Destroyed) continue;
                MethodInfo zero = null, one = null;
                foreach (MethodInfo m in Messages.FindAll(mb.GetType(), methodName))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0 && zero == null) zero = m;
                    else if (ps.Length == 1 && one == null && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) one = m;
                }
                if (hasValue && one != null) { received = true; Messages.Invoke(mb, one, new[] { value }); }
                else if (zero != null) { received = true; Messages.Invoke(mb, zero, null); }
                else if (one != null)
                {
                    received = true;
                    Debug.LogError("Failed to call function " + methodName + " of class " + mb.GetType().Name
                        + "\nCalling function " + methodName + " with no parameters but the function requires 1.");
                }
            }
            return received;
        }

        // ---------------------------------------------------------------- coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                Debug.LogError("StartCoroutine: the routine is null");
                return null;
            }
            if (owner.m_Destroyed || owner.m_GameObject == null || !owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine();
            co.m_Owner = owner;
            co.m_Routine = routine;
            co.m_MethodName = methodName;
            owner.m_Coroutines.Add(co);
            s_Coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutine(Coroutine co)
        {
            co.m_Done = true;
            co.m_Owner.m_Coroutines.Remove(co);
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in owner.m_Coroutines) co.m_Done = true;
            owner.m_Coroutines.Clear();
        }

        static void Advance(Coroutine co)
        {
            if (co.m_Done) return;
            bool more;
            try
            {
                more = co.m_Routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                StopCoroutine(co);
                return;
            }
            if (co.m_Done) return;
            if (!more)
            {
                StopCoroutine(co);
                if (co.m_Waiters != null)
                {
                    foreach (Coroutine w in co.m_Waiters.ToArray())
                        if (!w.m_Done && w.m_WaitKind == WaitCoroutine && ReferenceEquals(w.m_WaitObject, co)) Advance(w);
                }
                return;
            }
            Wait(co, co.m_Routine.Current);
        }

        static void Wait(Coroutine co, object y)
        {
            co.m_YieldFrame = Time.s_FrameCount;
            co.m_WaitObject = y;
            co.m_WaitKind = WaitNextFrame;
            if (y == null) return;
            WaitForSeconds seconds = y as WaitForSeconds;
            if (seconds != null)
            {
                co.m_WaitKind = WaitSeconds;
                co.m_WaitUntil = Time.s_Time + seconds.m_Seconds;
                return;
            }
            if (y is WaitForEndOfFrame) { co.m_WaitKind = WaitEndOfFrame; return; }
            Coroutine child = y as Coroutine;
            if (child == null && y is IEnumerator && !(y is CustomYieldInstruction))
            {
                child = StartCoroutine(co.m_Owner, (IEnumerator)y, null);
                co.m_WaitObject = child;
                if (child == null) return;
            }
            if (child != null)
            {
                if (child.m_Done) return;
                co.m_WaitKind = WaitCoroutine;
                if (child.m_Waiters == null) child.m_Waiters = new List<Coroutine>();
                child.m_Waiters.Add(co);
                return;
            }
            if (y is CustomYieldInstruction) { co.m_WaitKind = WaitCustom; return; }
            if (y is AsyncOperation) { co.m_WaitKind = WaitAsync; return; }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            int frame = Time.s_FrameCount;
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Done) continue;
                MonoBehaviour owner = co.m_Owner;
                if (owner.m_Destroyed || !owner.m_GameObject.activeInHierarchy) { StopCoroutine(co); continue; }
                bool ready = false;
                if (endOfFrame) ready = co.m_WaitKind == WaitEndOfFrame;
                else if (co.m_YieldFrame < frame)
                {
                    try
                    {
                        switch (co.m_WaitKind)
                        {
                            case WaitNextFrame: ready = true; break;
                            case WaitSeconds: ready = Time.s_Time >= co.m_WaitUntil - 1e-9; break;
                            case WaitCustom: ready = !((CustomYieldInstruction)co.m_WaitObject).keepWaiting; break;
                            case WaitAsync: ready = ((AsyncOperation)co.m_WaitObject).isDone; break;
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                        StopCoroutine(co);
                        continue;
                    }
                }
                if (ready) Advance(co);
            }
        }

        // ---------------------------------------------------------------- invoke

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeatRate)
        {
            InvokeEntry e = new InvokeEntry();
            e.Owner = owner;
            e.Method = method;
            e.Due = Time.s_Time + time;
            e.Rate = repeatRate;
            s_Invokes.Add(e);
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            foreach (InvokeEntry e in s_Invokes)
                if (e.Owner == owner && (method == null || e.Method == method)) e.Cancelled = true;
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            foreach (InvokeEntry e in s_Invokes)
                if (!e.Cancelled && e.Owner == owner && (method == null || e.Method == method)) return true;
            return false;
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (e.Cancelled) continue;
                if (e.Owner.m_Destroyed) { e.Cancelled = true; continue; }
                if (Time.s_Time < e.Due - 1e-9) continue;
                if (e.Rate < 0) e.Cancelled = true;
                else e.Due = e.Rate > 0 ? e.Due + e.Rate : Time.s_Time;
                MethodInfo m = Messages.Find(e.Owner.GetType(), e.Method, 0, typeof(MonoBehaviour));
                if (m == null)
                {
                    Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Method + " couldn't be called.");
                    e.Cancelled = true;
                    continue;
                }
                Messages.Invoke(e.Owner, m, null);
            }
        }

        // ---------------------------------------------------------------- destroy

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            DestroyEntry e = new DestroyEntry();
            e.Target = obj;
            e.Due = Time.s_Time + Math.Max(0f, delay);
            s_Destroys.Add(e);
        }

        static void RunDestroys()
        {
            if (s_Destroys.Count == 0) return;
            foreach (DestroyEntry e in s_Destroys.ToArray())
            {
                if (Time.s_Time < e.Due - 1e-9) continue;
                s_Destroys.Remove(e);
                DestroyNow(e.Target);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.m_Destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null) { DestroyGameObject(go); return; }
            Transform t = obj as Transform;
            if (t != null)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject '" + t.name + "' instead.");
                return;
            }
            Component c = obj as Component;
            if (c != null) { DestroyComponent(c); return; }
            obj.m_Destroyed = true;
        }

        static void DestroyGameObject(GameObject go)
        {
            SendDestroyMessages(go);
            Transform parent = go.m_Transform.m_Parent;
            if (parent != null) parent.m_Children.Remove(go.m_Transform);
            MarkDestroyed(go);
        }

        static void SendDestroyMessages(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.m_Destroyed) EndBehaviour(mb);
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                if (!child.m_GameObject.m_Destroyed) SendDestroyMessages(child.m_GameObject);
        }

        static void EndBehaviour(MonoBehaviour mb)
        {
            StopAllCoroutines(mb);
            CancelInvoke(mb, null);
            if (mb.m_EnableDelivered)
            {
                mb.m_EnableDelivered = false;
                Call(mb, "OnDisable");
            }
            if (mb.m_Awoken) Call(mb, "OnDestroy");
            StopAllCoroutines(mb);
            CancelInvoke(mb, null);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.m_Destroyed = true;
            foreach (Component c in go.m_Components) c.m_Destroyed = true;
            foreach (Transform child in go.m_Transform.m_Children) MarkDestroyed(child.m_GameObject);
        }

        static void DestroyComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null) EndBehaviour(mb);
            if (c.m_GameObject != null) c.m_GameObject.m_Components.Remove(c);
            c.m_Destroyed = true;
        }

        // ---------------------------------------------------------------- scenes

        internal static AsyncOperation RequestScene(string name)
        {
            s_PendingScene = name;
            s_PendingSceneOperation = new AsyncOperation();
            return s_PendingSceneOperation;
        }

        static void SwitchScene()
        {
            string name = s_PendingScene;
            AsyncOperation op = s_PendingSceneOperation;
            s_PendingScene = null;
            s_PendingSceneOperation = null;

            foreach (GameObject go in s_Objects.ToArray())
            {
                if (go.m_Destroyed || go.m_IsAsset || go.m_DontDestroyOnLoad || go.m_Transform.m_Parent != null) continue;
                DestroyGameObject(go);
            }

            Application.s_LoadedLevelName = name;
            Time.s_LevelLoadTime = Time.s_Time;
            Action builder;
            if (Scenes.TryGetValue(name, out builder) && builder != null)
            {
                try { builder(); }
                catch (Exception e) { Debug.LogException(e); }
            }
            else
            {
                // An unknown scene name still clears the current scene and leaves it empty here,
                // while Unity logs an error for a scene that is not in the build settings and
                // keeps the current scene.
                Debug.LogWarning("Scene '" + name + "' has no builder in FrameLoop.Scenes; it is empty.");
            }
            if (op != null) op.Complete();
            SendToAll("OnLevelWasLoaded", SceneList.IndexOf(name));
        }

        // ---------------------------------------------------------------- bookkeeping

        static void Compact()
        {
            s_Objects.RemoveAll(g => g.m_Destroyed);
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
            s_Coroutines.RemoveAll(c => c.m_Done);
            s_Invokes.RemoveAll(e => e.Cancelled);
        }
    }
}
