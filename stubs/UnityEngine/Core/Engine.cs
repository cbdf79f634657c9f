// Stand-in of the Unity engine: the player loop the host drives (objects, messages, coroutines, scenes, frames).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
#pragma warning disable SYSLIB0050 // the [Serializable]/[NonSerialized] flags are what Unity's serializer reads

namespace UnityEngine
{
    public static class Engine
    {
        public static TextWriter LogWriter = Console.Error;

        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        sealed class InvokeEntry { public MonoBehaviour mb; public string name; public double at; public float repeat; public bool dead; }
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, double>> s_Destroys = new List<KeyValuePair<Object, double>>();
        static readonly List<KeyValuePair<string, Action>> s_Scenes = new List<KeyValuePair<string, Action>>();
        static readonly List<KeyValuePair<string, Object>> s_Resources = new List<KeyValuePair<string, Object>>();
        internal static bool s_Building, s_InFrame, s_Loading, s_Quit, s_QuitSent;
        internal static int s_ActiveScene = -1;
        static int s_PendingScene = -1;
        static AsyncOperation s_PendingOp;
        static readonly List<Func<bool>> s_Pollers = new List<Func<bool>>();

        public static bool QuitRequested => s_Quit;
        public static Vector3 MousePosition { get; set; }

        public static void Reset()
        {
            foreach (var go in s_Objects)
            {
                go.m_Destroyed = true;
                foreach (var c in go.m_Components) c.m_Destroyed = true;
            }
            s_Objects.Clear(); s_Behaviours.Clear(); s_Coroutines.Clear(); s_Invokes.Clear(); s_Destroys.Clear();
            s_Scenes.Clear(); s_Resources.Clear(); s_Pollers.Clear();
            s_Building = s_InFrame = s_Loading = s_Quit = s_QuitSent = false;
            s_ActiveScene = -1; s_PendingScene = -1; s_PendingOp = null;
            MousePosition = Vector3.zero;
            Input.Reset(); Time.Reset(); PlayerPrefs.DeleteAll(); Random.InitState(Environment.TickCount);
            Physics.Reset(); Screen.Reset(); Application.Reset();
        }

        public static void RegisterScene(string name, Action build) => s_Scenes.Add(new KeyValuePair<string, Action>(name, build));

        public static void RegisterResource(string path, Object asset)
        {
            if ((object)asset == null) return;
            GameObject go = asset as GameObject ?? (asset as Component)?.gameObject;
            if ((object)go != null && go.transform.parent == null) go.m_IsPrefab = true;
            if (string.IsNullOrEmpty(asset.name)) asset.name = path.Substring(path.LastIndexOf('/') + 1);
            s_Resources.Add(new KeyValuePair<string, Object>(path.Trim('/'), asset));
        }

        public static GameObject NewPrefab(string name)
        {
            var go = new GameObject(name);
            go.m_IsPrefab = true;
            return go;
        }

        public static List<GameObject> AllGameObjects()
        {
            var l = new List<GameObject>();
            foreach (var go in LiveObjects()) l.Add(go);
            return l;
        }

        public static void PressKey(KeyCode key) => Input.s_Pending.Add(key);

        // ---- the frame ----
        public static void Frame()
        {
            if (s_InFrame) return;
            s_InFrame = true;
            try
            {
                Input.BeginFrame();
                Time.BeginFrame();
                foreach (var p in s_Pollers.ToArray()) if (p()) s_Pollers.Remove(p);
                StartPass();
                float fdt = Time.fixedDeltaTime;
                while (fdt > 0f && Time.s_FixedTime + fdt <= Time.s_Time + 1e-9)
                {
                    Time.s_FixedTime += fdt;
                    Time.s_InFixed = true;
                    try
                    {
                        CallAll("FixedUpdate");
                        Physics.Step(fdt);
                        RunCoroutines(2);
                    }
                    finally { Time.s_InFixed = false; }
                }
                StartPass();
                CallAll("Update");
                RunInvokes();
                RunCoroutines(0);
                CallAll("LateUpdate");
                RunCoroutines(1);
                ProcessDestroys();
                Input.EndFrame();
                if (s_Quit) SendQuit();
                RunPendingLoads();
                Cleanup();
            }
            finally { s_InFrame = false; }
        }

        internal static void RequestQuit()
        {
            s_Quit = true;
            if (!s_InFrame) SendQuit();
        }
        static void SendQuit()
        {
            if (s_QuitSent) return;
            s_QuitSent = true;
            foreach (var mb in s_Behaviours.ToArray())
                if (!mb.m_Destroyed && mb.m_Awoken && Messages(mb.m_GameObject)) Call(mb, "OnApplicationQuit", null);
        }

        static void StartPass()
        {
            for (int i = 0; i < s_Behaviours.Count; i++)
            {
                var mb = s_Behaviours[i];
                if (mb.m_Started || !mb.m_EnabledState || mb.m_Destroyed) continue;
                mb.m_Started = true;
                Call(mb, "Start", null);
            }
        }

        static void CallAll(string message)
        {
            int n = s_Behaviours.Count;
            for (int i = 0; i < n && i < s_Behaviours.Count; i++)
            {
                var mb = s_Behaviours[i];
                if (mb.m_Started && mb.m_EnabledState && !mb.m_Destroyed) Call(mb, message, null);
            }
        }

        static void Cleanup()
        {
            s_Objects.RemoveAll(g => g.m_Destroyed);
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
            s_Coroutines.RemoveAll(c => c.m_Done);
            s_Invokes.RemoveAll(v => v.dead);
        }

        // called at the start of each frame until it returns true (work finished off the main thread)
        internal static void Poll(Func<bool> done) => s_Pollers.Add(done);

        // ---- registry and lookup ----
        internal static void Register(GameObject go) => s_Objects.Add(go);
        internal static bool Messages(GameObject go) => !s_Building && !go.m_Destroyed && !go.InPrefab;

        internal static IEnumerable<GameObject> LiveObjects()
        {
            for (int i = 0; i < s_Objects.Count; i++)
            {
                var go = s_Objects[i];
                if (!go.m_Destroyed && !go.InPrefab) yield return go;
            }
        }

        internal static IEnumerable<Object> FindAll(Type type, bool includeInactive)
        {
            foreach (var go in LiveObjects())
            {
                if (!includeInactive && !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) { yield return go; continue; }
                foreach (var c in go.m_Components.ToArray())
                    if (!c.m_Destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        internal static GameObject FindByName(string path)
        {
            if (path == null) return null;
            bool rooted = path.StartsWith("/");
            string[] parts = path.Trim('/').Split('/');
            foreach (var go in LiveObjects())
            {
                if (go.name != parts[parts.Length - 1] || !go.activeInHierarchy) continue;
                Transform t = go.m_Transform;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--)
                {
                    t = t.m_Parent;
                    ok = t != null && t.m_GameObject.name == parts[i];
                }
                if (ok && (!rooted || t.m_Parent == null)) return go;
            }
            return null;
        }

        internal static int RootIndex(Transform t)
        {
            int i = 0;
            foreach (var go in LiveObjects())
            {
                if (go.m_Transform.m_Parent != null) continue;
                if (ReferenceEquals(go.m_Transform, t)) return i;
                i++;
            }
            return 0;
        }

        // ---- components and activation ----
        internal static Component AddComponent(GameObject go, Type type)
        {
            if (go.m_Destroyed) return null;
            if (type == typeof(Transform)) return go.m_Transform;
            if (type == typeof(RectTransform))
            {
                if (!(go.m_Transform is RectTransform)) ReplaceTransform(go);
                return go.m_Transform;
            }
            if (type.IsAbstract || !typeof(Component).IsAssignableFrom(type))
            {
                Debug.LogError("AddComponent asking for invalid type " + type.Name);
                return null;
            }
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in new[] { rc.m_Type0 })
                    if (t != null && go.GetComponent(t) == null) AddComponent(go, t);
            Component c;
            try { c = (Component)Activator.CreateInstance(type, true); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
            c.m_GameObject = go;
            go.m_Components.Add(c);
            FillSerialized(c, 0);
            if (c is MonoBehaviour mb)
            {
                s_Behaviours.Add(mb);
                if (Messages(go) && go.activeInHierarchy) ActivateOne(mb);
            }
            return c;
        }

        static void ReplaceTransform(GameObject go)
        {
            Transform old = go.m_Transform;
            var rt = new RectTransform();
            rt.m_GameObject = go;
            old.CopyTo(rt);
            rt.m_Parent = old.m_Parent;
            rt.m_Children = old.m_Children;
            foreach (var ch in rt.m_Children) ch.m_Parent = rt;
            if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
            go.m_Components[0] = rt;
            go.m_Transform = rt;
            old.m_Destroyed = true;
        }

        static void ActivateOne(MonoBehaviour mb)
        {
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Call(mb, "Awake", null);
            }
            if (mb.m_Enabled && !mb.m_EnabledState && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy)
            {
                mb.m_EnabledState = true;
                Call(mb, "OnEnable", null);
            }
        }

        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy || !Messages(go)) return;
            foreach (var c in go.m_Components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.m_Destroyed) ActivateOne(mb);
                if (!go.activeInHierarchy) return;
            }
            foreach (var ch in go.m_Transform.m_Children.ToArray()) Activate(ch.m_GameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var c in go.m_Components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.m_Destroyed) continue;
                if (mb.m_EnabledState) { mb.m_EnabledState = false; Call(mb, "OnDisable", null); }
                StopCoroutines(mb, x => true);
            }
            foreach (var ch in go.m_Transform.m_Children.ToArray())
                if (ch.m_GameObject.m_Active) Deactivate(ch.m_GameObject);
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb.m_Destroyed || !Messages(mb.m_GameObject) || !mb.m_GameObject.activeInHierarchy) return;
            if (mb.m_Enabled) ActivateOne(mb);
            else if (mb.m_EnabledState) { mb.m_EnabledState = false; Call(mb, "OnDisable", null); }
        }

        // ---- messages ----
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            var key = (type, name, args);
            if (s_Methods.TryGetValue(key, out var m)) return m;
            MethodInfo exact = null, zero = null, one = null;
            for (Type t = type; t != null && t != typeof(Behaviour); t = t.BaseType)
                foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (mi.Name != name || mi.IsGenericMethodDefinition) continue;
                    int n = mi.GetParameters().Length;
                    if (n == args && exact == null) exact = mi;
                    if (n == 0 && zero == null) zero = mi;
                    if (n == 1 && one == null) one = mi;
                }
            m = exact ?? zero ?? one;
            s_Methods[key] = m;
            return m;
        }

        internal static bool Call(MonoBehaviour mb, string name, object arg)
        {
            var m = FindMethod(mb.GetType(), name, arg == null ? 0 : 1);
            if (m == null) return false;
            Invoke(mb, m, arg);
            return true;
        }

        static void Invoke(MonoBehaviour mb, MethodInfo m, object arg)
        {
            try
            {
                // Any message method that returns an IEnumerator is started as a coroutine here,
                // Awake and Update included; Unity runs Start and some event messages as
                // coroutines but not Awake or Update.
                object r = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (r is IEnumerator e) StartCoroutine(mb, e, m.Name);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); }
            catch (ArgumentException ex) { Debug.LogException(ex); }
        }

        internal static bool Send(GameObject go, string name, object value)
        {
            if (!go.activeInHierarchy) return false;
            bool any = false;
            foreach (var c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_Destroyed && Call(mb, name, value)) any = true;
            return any;
        }

        // physics message to every awoken behaviour of an active object, disabled ones included (as Unity does)
        internal static void Message(GameObject go, string name, object arg)
        {
            if (go.m_Destroyed || !go.activeInHierarchy) return;
            foreach (var c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_Destroyed && mb.m_Awoken) Call(mb, name, arg);
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator e, string name)
        {
            if (mb.m_Destroyed || !mb.m_GameObject.activeInHierarchy || mb.m_GameObject.InPrefab)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { m_Owner = mb, m_Root = e, m_Name = name };
            c.m_Stack.Push(e);
            s_Coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            if (c.m_Running) return;
            c.m_Running = true;
            try
            {
                while (!c.m_Done)
                {
                    if (c.m_Owner.m_Destroyed) { c.m_Done = true; return; }
                    IEnumerator top = c.m_Stack.Peek();
                    bool moved;
                    try { moved = top.MoveNext(); }
                    catch (Exception ex) { Debug.LogException(ex); c.m_Done = true; return; }
                    if (c.m_Done) return;
                    if (!moved)
                    {
                        c.m_Stack.Pop();
                        if (c.m_Stack.Count == 0) c.m_Done = true;
                        continue;
                    }
                    object cur = top.Current;
                    if (cur is IEnumerator nested) { c.m_Stack.Push(nested); continue; }
                    c.m_Wait = cur;
                    c.m_WaitFrame = Time.frameCount;
                    if (cur is WaitForSeconds w) c.m_WaitUntil = Time.timeAsDouble + w.m_Seconds;
                    return;
                }
            }
            finally { c.m_Running = false; }
        }

        // phase 0: after Update, 1: end of frame, 2: after a fixed step
        static bool Ready(Coroutine c, int phase)
        {
            object w = c.m_Wait;
            if (w is WaitForEndOfFrame) return phase == 1;
            if (w is WaitForFixedUpdate) return phase == 2;
            if (phase != 0) return false;
            if (w is WaitForSeconds) return Time.frameCount > c.m_WaitFrame && Time.timeAsDouble >= c.m_WaitUntil;
            if (w is Coroutine co) return co.m_Done;
            if (w is AsyncOperation op) return op.isDone;
            return Time.frameCount > c.m_WaitFrame;
        }

        static void RunCoroutines(int phase)
        {
            int n = s_Coroutines.Count;
            for (int i = 0; i < n && i < s_Coroutines.Count; i++)
            {
                var c = s_Coroutines[i];
                if (c.m_Done || c.m_Running) continue;
                if (c.m_Owner.m_Destroyed) { c.m_Done = true; continue; }
                if (Ready(c, phase)) Step(c);
            }
        }

        internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> match)
        {
            foreach (var c in s_Coroutines)
                if (ReferenceEquals(c.m_Owner, mb) && !c.m_Done && match(c)) c.m_Done = true;
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour mb, string name, float time, float repeat)
        {
            if (repeat == 0f) repeat = -1f;
            s_Invokes.Add(new InvokeEntry { mb = mb, name = name, at = Time.timeAsDouble + time, repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour mb, string name)
        {
            foreach (var v in s_Invokes) if (ReferenceEquals(v.mb, mb) && (name == null || v.name == name)) v.dead = true;
        }
        static void RunInvokes()
        {
            int n = s_Invokes.Count;
            for (int i = 0; i < n && i < s_Invokes.Count; i++)
            {
                var v = s_Invokes[i];
                if (v.dead || Time.timeAsDouble < v.at) continue;
                if (v.mb.m_Destroyed) { v.dead = true; continue; }
                if (v.repeat > 0f) v.at += v.repeat; else v.dead = true;
                if (!Call(v.mb, v.name, null))
                    Debug.LogError("Trying to Invoke method: " + v.mb.GetType().Name + "." + v.name + " couldn't be called.");
            }
        }

        // ---- destroy ----
        internal static void ScheduleDestroy(Object obj, float t) =>
            s_Destroys.Add(new KeyValuePair<Object, double>(obj, t > 0f ? Time.timeAsDouble + t : -1));

        static void ProcessDestroys()
        {
            var due = new List<Object>();
            s_Destroys.RemoveAll(p =>
            {
                if (p.Value >= 0 && Time.timeAsDouble < p.Value) return false;
                due.Add(p.Key);
                return true;
            });
            foreach (var o in due) DestroyNow(o);
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.m_Destroyed) return;
            if (obj is GameObject go) { DestroyObject(go); return; }
            if (obj is Transform tr) { Debug.LogError("Destroying the transform component is not allowed."); return; }
            if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    bool live = Messages(c.m_GameObject);
                    if (live && mb.m_EnabledState) { mb.m_EnabledState = false; Call(mb, "OnDisable", null); }
                    if (live && mb.m_Awoken) Call(mb, "OnDestroy", null);
                    StopCoroutines(mb, x => true);
                    CancelInvoke(mb, null);
                }
                c.m_GameObject.m_Components.Remove(c);
                c.m_Destroyed = true;
                return;
            }
            obj.m_Destroyed = true;
        }

        static void DestroyObject(GameObject go)
        {
            bool live = Messages(go);
            if (live && go.activeInHierarchy) Deactivate(go);
            if (live) SendDestroy(go);
            MarkDestroyed(go);
            go.m_Transform.m_Parent?.m_Children.Remove(go.m_Transform);
        }
        static void SendDestroy(GameObject go)
        {
            foreach (var c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb && mb.m_Awoken && !mb.m_Destroyed) Call(mb, "OnDestroy", null);
            foreach (var ch in go.m_Transform.m_Children.ToArray()) SendDestroy(ch.m_GameObject);
        }
        static void MarkDestroyed(GameObject go)
        {
            go.m_Destroyed = true;
            foreach (var c in go.m_Components)
            {
                c.m_Destroyed = true;
                if (c is MonoBehaviour mb) { StopCoroutines(mb, x => true); CancelInvoke(mb, null); }
            }
            foreach (var ch in go.m_Transform.m_Children) MarkDestroyed(ch.m_GameObject);
        }

        // ---- scenes ----
        internal static string SceneName(int i) => i >= 0 && i < s_Scenes.Count ? s_Scenes[i].Key : "";
        internal static int SceneIndex(string name)
        {
            for (int i = 0; i < s_Scenes.Count; i++) if (s_Scenes[i].Key == name) return i;
            // a path such as "Assets/Scenes/Login.unity" names the same scene
            string n = Path.GetFileNameWithoutExtension(name ?? "");
            for (int i = 0; i < s_Scenes.Count; i++) if (s_Scenes[i].Key == n) return i;
            return -1;
        }

        internal static AsyncOperation RequestLoad(int index, string label)
        {
            if (index < 0 || index >= s_Scenes.Count)
            {
                Debug.LogError("Scene '" + label + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.\nTo add a scene to the build settings use the menu File->Build Settings...");
                return null;
            }
            var op = new AsyncOperation();
            s_PendingScene = index;
            s_PendingOp = op;
            // Outside a frame the scene is built before this returns, unlike Unity's
            // SceneManager.LoadScene, which loads the scene only in the next frame; inside a frame
            // the load waits until after LateUpdate and the frame's destroys.
            if (!s_InFrame && !s_Loading) RunPendingLoads();
            return op;
        }

        static void RunPendingLoads()
        {
            while (s_PendingScene >= 0)
            {
                int i = s_PendingScene;
                var op = s_PendingOp;
                s_PendingScene = -1; s_PendingOp = null;
                LoadNow(i);
                op?.Finish();
            }
        }

        static void LoadNow(int index)
        {
            s_Loading = true;
            try
            {
                foreach (var go in s_Objects.ToArray())
                    if (!go.m_Destroyed && go.m_Transform.m_Parent == null && !go.m_IsPrefab && !go.m_DontDestroy) DestroyNow(go);
                s_Objects.RemoveAll(g => g.m_Destroyed);
                s_ActiveScene = index;
                int first = s_Objects.Count;
                s_Building = true;
                try { s_Scenes[index].Value(); }
                catch (Exception ex) { Debug.LogException(ex); }
                finally { s_Building = false; }
                for (int i = first; i < s_Objects.Count; i++)
                {
                    var go = s_Objects[i];
                    if (!Messages(go) || !go.activeInHierarchy) continue;
                    foreach (var c in go.m_Components.ToArray())
                    {
                        if (c is MonoBehaviour mb && !mb.m_Destroyed) ActivateOne(mb);
                        if (!go.activeInHierarchy) break;
                    }
                }
            }
            finally { s_Loading = false; }
        }

        // ---- resources ----
        internal static IEnumerable<Object> Resources(string path, bool all)
        {
            path = (path ?? "").Trim('/');
            foreach (var p in s_Resources)
            {
                if (p.Value.m_Destroyed) continue;
                if (string.Equals(p.Key, path, StringComparison.OrdinalIgnoreCase)
                    || all && (path.Length == 0 || p.Key.StartsWith(path + "/", StringComparison.OrdinalIgnoreCase)))
                    yield return p.Value;
            }
        }

        // ---- Instantiate: clone a hierarchy and its serialized fields ----
        static readonly object Skip = new object();

        internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
        {
            if ((object)original == null || original.m_Destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.m_GameObject;
            if ((object)src == null)
            {
                Object copy = original.CloneAsset();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = CloneObject(src, map);
            foreach (var p in new List<KeyValuePair<object, object>>(map))
                if (p.Key is Component sc && !(p.Key is Transform)) CopyFields(sc, p.Value, map);
            root.name = src.name + "(Clone)";
            if ((object)parent != null) root.m_Transform.SetParent(parent, worldStays);
            if (pos.HasValue) root.m_Transform.SetPositionAndRotation(pos.Value, rot.Value);
            if (Messages(root) && root.activeInHierarchy) Activate(root);
            return (Object)map[original];
        }

        static GameObject CloneObject(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name);
            go.m_Active = src.m_Active;
            go.tag = src.tag;
            go.layer = src.layer;
            map[src] = go;
            if (src.m_Transform is RectTransform) ReplaceTransform(go);
            src.m_Transform.CopyTo(go.m_Transform);
            map[src.m_Transform] = go.m_Transform;
            foreach (var sc in src.m_Components)
            {
                if (sc is Transform || sc.m_Destroyed) continue;
                Component c;
                try { c = (Component)Activator.CreateInstance(sc.GetType(), true); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); continue; }
                c.m_GameObject = go;
                if (sc is Behaviour sb) ((Behaviour)c).m_Enabled = sb.m_Enabled;
                go.m_Components.Add(c);
                if (c is MonoBehaviour mb) s_Behaviours.Add(mb);
                map[sc] = c;
            }
            foreach (var ch in src.m_Transform.m_Children)
            {
                if (ch.m_GameObject.m_Destroyed) continue;
                GameObject cg = CloneObject(ch.m_GameObject, map);
                cg.m_Transform.m_Parent = go.m_Transform;
                go.m_Transform.m_Children.Add(cg.m_Transform);
            }
            return go;
        }

        static readonly Assembly s_Own = typeof(Engine).Assembly;

        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth = 0)
        {
            for (Type t = src.GetType(); t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                bool own = t.Assembly == s_Own;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.Attributes & FieldAttributes.NotSerialized) != 0) continue;
                    if (!own && !IsSerializedField(f)) continue;
                    object v = CopyValue(f.GetValue(src), map, depth, own);
                    if (v != Skip) f.SetValue(dst, v);
                }
            }
            if (dst is Component || depth > 0) FillSerialized(dst, depth);
        }

        static object CopyValue(object v, Dictionary<object, object> map, int depth, bool own)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            Type t = v.GetType();
            if (t.IsValueType || v is string) return v;
            if (v is Delegate d) return own ? Rebind(d, map) : Skip;
            // Values nested deeper than eight levels are not copied here (a field keeps the
            // clone's own value, an array or list element keeps the source's reference); Unity's
            // serializer goes down ten levels.
            if (depth > 8) return Skip;
            if (v is Array a && a.Rank == 1)
            {
                var r = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    object e = CopyValue(a.GetValue(i), map, depth + 1, own);
                    r.SetValue(e == Skip ? a.GetValue(i) : e, i);
                }
                return r;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var r = (IList)Activator.CreateInstance(t);
                foreach (var item in (IList)v)
                {
                    object e = CopyValue(item, map, depth + 1, own);
                    r.Add(e == Skip ? item : e);
                }
                return r;
            }
            if (IsSerializableClass(t))
            {
                object r = New(t);
                CopyFields(v, r, map, depth + 1);
                return r;
            }
            return Skip;
        }

        static Delegate Rebind(Delegate d, Dictionary<object, object> map)
        {
            Delegate result = null;
            foreach (var part in d.GetInvocationList())
            {
                Delegate np = part;
                if (part.Target is Object o && map.TryGetValue(o, out var m))
                {
                    try { np = Delegate.CreateDelegate(part.GetType(), m, part.Method); } catch (ArgumentException) { }
                }
                result = Delegate.Combine(result, np);
            }
            return result;
        }

        static object New(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
        }

        static bool IsFramework(Type t)
        {
            string n = t.Assembly.GetName().Name;
            return n.StartsWith("System") || n.StartsWith("Microsoft") || n == "mscorlib" || n == "netstandard" || n.StartsWith("Newtonsoft");
        }
        static bool IsSerializableClass(Type t) =>
            t.IsClass && !t.IsAbstract && (t.Attributes & TypeAttributes.Serializable) != 0 && !typeof(Delegate).IsAssignableFrom(t) && !IsFramework(t) && !typeof(Object).IsAssignableFrom(t);
        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        internal static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray || IsList(t))
            {
                Type e = t.IsArray ? (t.GetArrayRank() == 1 ? t.GetElementType() : null) : t.GetGenericArguments()[0];
                return e != null && !e.IsArray && !IsList(e) && IsSerializableType(e);
            }
            if (t.IsValueType) return t.Assembly == s_Own || (t.Attributes & TypeAttributes.Serializable) != 0 && !IsFramework(t);
            return IsSerializableClass(t);
        }

        internal static bool IsSerializedField(FieldInfo f) =>
            !f.IsStatic && (f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsInitOnly && !f.IsLiteral
            && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
            && IsSerializableType(f.FieldType);

        // Unity's serializer never leaves a serialized string, array, List or [Serializable] class field null.
        internal static void FillSerialized(object target, int depth)
        {
            // Null fields nested more than six levels down stay null here, while Unity's
            // serializer fills them to a depth of ten.
            if (depth > 6) return;
            for (Type t = target.GetType(); t != null && t != typeof(object) && t.Assembly != s_Own; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!IsSerializedField(f) || f.GetValue(target) != null) continue;
                    Type ft = f.FieldType;
                    if (ft == typeof(string)) f.SetValue(target, "");
                    else if (ft.IsArray) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (IsList(ft)) f.SetValue(target, Activator.CreateInstance(ft));
                    else if (IsSerializableClass(ft) && depth < 6)
                    {
                        object v = New(ft);
                        f.SetValue(target, v);
                        FillSerialized(v, depth + 1);
                    }
                }
        }
    }
}
