// Stand-in for Unity's engine (UnityEngine): the host side. The Player (and the tests) register scene
// builders, load scenes and run frames through this class; the game's scripts never call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame advances time by exactly 1/30 s. Unity's frame time follows real time and
        /// varies from frame to frame.
        /// </summary>
        public const float FrameTime = 1f / 30f;
        static readonly List<GameObject> s_roots = new List<GameObject>();
        static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<Invocation> s_invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> s_destroys = new List<KeyValuePair<Object, float>>();
        internal static bool s_creatingAsset;
        static int s_building;
        static string s_pendingScene;
        static AsyncOperation s_pendingOp;
        internal static string s_activeScene = "";

        class Invocation { public MonoBehaviour owner; public string method; public float at; }

        public static IEnumerable<GameObject> Roots => s_roots.Where(g => !g.m_destroyed).ToList();

        /// <summary>Registers the builder of a scene: it creates the scene's objects and sets what only the scene knows.</summary>
        public static void RegisterScene(string name, Action builder) { s_scenes[name] = builder; }

        /// <summary>Clears everything, as a fresh start of the program.</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_roots.ToList()) DestroyNow(go);
            s_roots.Clear(); s_coroutines.Clear(); s_invokes.Clear(); s_destroys.Clear();
            s_pendingScene = null; s_pendingOp = null; s_activeScene = "";
            Time.Reset(); Input.Reset(); Resources.ClearCache();
        }

        // ---------------------------------------------------------------- scenes
        internal static void RequestScene(string name, AsyncOperation op)
        {
            s_pendingScene = name; s_pendingOp = op;
        }

        /// <summary>Loads a scene now: destroys every root not kept by DontDestroyOnLoad, then builds and wakes the new one.</summary>
        /// <summary>A scene that the table does not hold yet loads empty, under its name.</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject go in s_roots.ToList()) if (!go.m_dontDestroy) DestroyNow(go);
            s_activeScene = name;
            s_building++;
            try { if (s_scenes.TryGetValue(name, out Action build)) build(); else Debug.LogWarning("Scene '" + name + "' is not in the scene table yet: it loads empty"); }
            finally { s_building--; }
            foreach (GameObject root in s_roots.ToList()) FillAll(root);
            foreach (GameObject root in s_roots.ToList()) if (root.activeInHierarchy) Activate(root);
        }

        // ---------------------------------------------------------------- frames
        /// <summary>Runs one frame of 1/30 s.</summary>
        public static void Step()
        {
            Time.Advance(FrameTime);
            Input.BeginFrame();
            List<MonoBehaviour> all = ActiveBehaviours();
            foreach (MonoBehaviour mb in all)
            {
                if (mb.m_started || !Alive(mb)) continue;
                mb.m_started = true;
                object r = Call(mb, "Start");
                if (r is IEnumerator e) StartCoroutine(mb, e);
            }
            // FixedUpdate runs exactly once per frame, just before the physics step. Unity runs
            // FixedUpdate on its own fixed timestep, so it can run zero, one or several times in a
            // frame.
            foreach (MonoBehaviour mb in all) if (mb.m_started && Alive(mb)) Call(mb, "FixedUpdate");
            Physics.Step();
            foreach (MonoBehaviour mb in all) if (mb.m_started && Alive(mb)) Call(mb, "Update");
            RunInvokes();
            RunCoroutines();
            foreach (MonoBehaviour mb in all) if (mb.m_started && Alive(mb)) Call(mb, "LateUpdate");
            RunDestroys();
            if (s_pendingScene != null)
            {
                if (s_pendingOp == null || s_pendingOp.allowSceneActivation)
                {
                    string name = s_pendingScene; AsyncOperation op = s_pendingOp;
                    s_pendingScene = null; s_pendingOp = null;
                    LoadScene(name);
                    if (op != null) op.isDone = true;
                }
            }
        }

        /// <summary>Runs frames for that much game time (real frames while the game is paused).</summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < frames; i++) Step();
        }

        static bool Alive(MonoBehaviour mb) => !mb.m_destroyed && mb.enabled && mb.gameObject.activeInHierarchy;

        static List<MonoBehaviour> ActiveBehaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject root in s_roots.ToList()) Walk(root, false, go => list.AddRange(go.m_components.OfType<MonoBehaviour>().Where(m => m.enabled)));
            return list.OrderBy(m => m.GetType().GetCustomAttribute<DefaultExecutionOrder>()?.order ?? 0).ToList();
        }

        /// <summary>Visits a game object and its children, depth first.</summary>
        public static void Walk(GameObject go, bool includeInactive, Action<GameObject> visit)
        {
            if (go.m_destroyed || (!includeInactive && !go.m_activeSelf)) return;
            visit(go);
            foreach (Transform child in go.transform.m_children.ToList()) Walk(child.gameObject, includeInactive, visit);
        }

        // ---------------------------------------------------------------- lifecycle
        static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (s_methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
            return s_methods[(type, name)] = m;
        }

        static object Call(Component c, string method, object arg = null)
        {
            MethodInfo m = FindMethod(c.GetType(), method);
            if (m == null) return null;
            try { return m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { ReportException(e.InnerException); return null; }
        }

        /// <summary>Like Unity, an exception in a script is logged and the frame goes on. The host may make it throw.</summary>
        public static bool ThrowOnScriptErrors;
        static void ReportException(Exception e)
        {
            if (ThrowOnScriptErrors) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e).Throw();
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        internal static void SendMessage(GameObject go, string method, object arg)
        {
            // Every script on the object that has the method gets the call. No error is logged
            // when none of them has it, unlike Unity's SendMessage with its default
            // RequireReceiver option.
            foreach (MonoBehaviour mb in go.m_components.OfType<MonoBehaviour>().ToList()) Call(mb, method, arg);
        }

        internal static void ComponentAdded(Component c)
        {
            if (s_building > 0 || !c.gameObject.transform.root.gameObject.m_inScene) return;
            Fill(c);
            if (c is MonoBehaviour mb && c.gameObject.activeInHierarchy) Wake(mb);
        }

        /// <summary>Like Unity, a script without a parameterless constructor is made without running its own constructor (nor its field initializers).</summary>
        internal static Component NewComponent(Type type)
        {
            Type t = type;
            while (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) t = t.BaseType;
            if (t == type) return (Component)Activator.CreateInstance(type, true);
            object c = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null).Invoke(c, null);
            return (Component)c;
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.m_awoken) { mb.m_awoken = true; Call(mb, "Awake"); }
            if (mb.enabled && !mb.m_onEnableCalled && mb.gameObject.activeInHierarchy && !mb.m_destroyed) { mb.m_onEnableCalled = true; Call(mb, "OnEnable"); }
        }

        internal static void Activate(GameObject go)
        {
            if (s_building > 0) return;
            Walk(go, false, g => { foreach (MonoBehaviour mb in g.m_components.OfType<MonoBehaviour>().ToList()) if (g.activeInHierarchy) Wake(mb); });
        }

        internal static void Deactivate(GameObject go)
        {
            Walk(go, true, g =>
            {
                foreach (MonoBehaviour mb in g.m_components.OfType<MonoBehaviour>().ToList())
                    if (mb.m_onEnableCalled) { mb.m_onEnableCalled = false; Call(mb, "OnDisable"); }
            });
            s_coroutines.RemoveAll(c => c.m_owner.gameObject.transform.IsChildOf(go.transform));
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb.enabled && mb.gameObject.activeInHierarchy) Wake(mb);
            else if (!mb.enabled && mb.m_onEnableCalled) { mb.m_onEnableCalled = false; Call(mb, "OnDisable"); }
        }

        internal static void AddRoot(GameObject go) { if (!s_roots.Contains(go)) s_roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { s_roots.Remove(go); }

        // ---------------------------------------------------------------- destroy
        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (obj.m_pendingDestroy) return;
            obj.m_pendingDestroy = true;
            s_destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        static void RunDestroys()
        {
            foreach (var d in s_destroys.Where(d => d.Value <= Time.time).ToList())
            {
                s_destroys.Remove(d);
                if (!d.Key.m_destroyed) DestroyNow(d.Key);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                var all = new List<GameObject>();
                Walk(go, true, g => all.Add(g));
                foreach (GameObject g in all)
                    foreach (Component c in g.m_components.ToList())
                    {
                        if (c is MonoBehaviour mb && mb.m_awoken) Call(mb, "OnDestroy");
                        c.m_destroyed = true;
                    }
                foreach (GameObject g in all) g.m_destroyed = true;
                if (go.transform.m_parent != null) go.transform.m_parent.m_children.Remove(go.transform);
                s_roots.Remove(go);
                s_coroutines.RemoveAll(c => c.m_owner.gameObject.m_destroyed);
                s_invokes.RemoveAll(i => i.owner.m_destroyed);
            }
            else if (obj is Component c)
            {
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                if (c is MonoBehaviour mb)
                {
                    if (mb.m_onEnableCalled) { mb.m_onEnableCalled = false; Call(mb, "OnDisable"); }
                    if (mb.m_awoken) Call(mb, "OnDestroy");
                    s_coroutines.RemoveAll(x => x.m_owner == mb);
                    s_invokes.RemoveAll(i => i.owner == mb);
                }
                c.gameObject.m_components.Remove(c);
                c.m_destroyed = true;
            }
            else obj.m_destroyed = true;
        }

        // ---------------------------------------------------------------- coroutines and Invoke
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { m_owner = owner };
            c.m_stack.Push(routine);
            s_coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in s_coroutines.Where(c => c.m_owner == owner && which(c)).ToList()) { c.m_done = true; s_coroutines.Remove(c); }
        }

        static bool Ready(Coroutine c)
        {
            switch (c.m_waiting)
            {
                case null: return true;
                case WaitForSeconds w: return Time.time >= c.m_resumeAt;
                case WaitForSecondsRealtime w: return Time.realtimeSinceStartup >= c.m_resumeAt;
                case Coroutine other: return other.m_done;
                case AsyncOperation op: return op.isDone;
                // A yielded object of any other class resumes on the next frame's coroutine pass.
                // Unity's WaitForEndOfFrame, by contrast, resumes at the end of the same frame.
                default: return true;
            }
        }

        static void Advance(Coroutine c)
        {
            while (c.m_stack.Count > 0 && !c.m_done)
            {
                IEnumerator top = c.m_stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { ReportException(e); more = false; c.m_stack.Clear(); }
                if (c.m_done) return;
                if (!more) { c.m_stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { c.m_stack.Push(nested); continue; }
                c.m_waiting = y;
                if (y is WaitForSeconds w) c.m_resumeAt = Time.time + w.m_seconds;
                if (y is WaitForSecondsRealtime r) c.m_resumeAt = Time.realtimeSinceStartup + r.m_seconds;
                return;
            }
            c.m_done = true;
            s_coroutines.Remove(c);
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in s_coroutines.ToList())
            {
                if (c.m_done || !s_coroutines.Contains(c)) continue;
                if (c.m_owner.m_destroyed || !c.m_owner.gameObject.activeInHierarchy) { s_coroutines.Remove(c); continue; }
                if (Ready(c)) { c.m_waiting = null; Advance(c); }
            }
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time)
        {
            s_invokes.Add(new Invocation { owner = owner, method = method, at = Time.time + time });
        }

        static void RunInvokes()
        {
            foreach (Invocation i in s_invokes.Where(i => i.at <= Time.time).ToList())
            {
                if (!s_invokes.Contains(i)) continue;
                s_invokes.Remove(i);
                if (!i.owner.m_destroyed) Call(i.owner, i.method);
            }
        }

        // ---------------------------------------------------------------- finding
        internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive)
        {
            var list = new List<Object>();
            foreach (GameObject root in s_roots.ToList())
                Walk(root, includeInactive, go =>
                {
                    if (type.IsInstanceOfType(go)) list.Add(go);
                    list.AddRange(go.m_components.Where(type.IsInstanceOfType));
                });
            return list;
        }

        /// <summary>Finds an active object by name, or by path "A/B/C" (the end of its path in the tree); the nth of them in tree order.</summary>
        public static GameObject FindByName(string path, bool includeInactive, int nth = 1)
        {
            string[] parts = path.Trim('/').Split('/');
            GameObject found = null;
            foreach (GameObject root in s_roots.ToList())
                Walk(root, includeInactive, go =>
                {
                    if (found != null || go.name != parts[parts.Length - 1] || (!includeInactive && !go.activeInHierarchy)) return;
                    Transform t = go.transform;
                    for (int i = parts.Length - 2; i >= 0; i--)
                    {
                        t = t.parent;
                        if (t == null || t.name != parts[i]) return;
                    }
                    if (--nth == 0) found = go;
                });
            return found;
        }

        // ---------------------------------------------------------------- inspector blanks
        internal static GameObject NewBlank(string name, bool inScene)
        {
            bool was = s_creatingAsset;
            s_creatingAsset = !inScene;
            try { return new GameObject(name) { m_blank = true }; }
            finally { s_creatingAsset = was; }
        }

        static void FillAll(GameObject root)
        {
            var all = new List<Component>();
            Walk(root, true, go => all.AddRange(go.m_components.Where(c => c is MonoBehaviour)));
            foreach (Component c in all) Fill(c);
        }

        internal static bool IsSerialized(FieldInfo f) =>
            !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null)
            && !typeof(Delegate).IsAssignableFrom(f.FieldType);

        internal static IEnumerable<FieldInfo> ProjectFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        /// <summary>Gives each inspector field of an Object type that is still null a blank, as the scene would have set it.</summary>
        internal static void Fill(Component c)
        {
            if (!(c is MonoBehaviour) || c.GetType().Assembly == typeof(Engine).Assembly) return;
            foreach (FieldInfo f in ProjectFields(c.GetType()).Where(IsSerialized))
            {
                if (f.GetValue(c) != null) continue;
                Type t = f.FieldType;
                // Unity's serializer never leaves a string, list or array field null
                if (t == typeof(string)) { f.SetValue(c, ""); continue; }
                if (t.IsArray) { f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0)); continue; }
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) { f.SetValue(c, Activator.CreateInstance(t)); continue; }
                if (!typeof(Object).IsAssignableFrom(t) || t.IsAbstract) continue;
                object value;
                if (typeof(Component).IsAssignableFrom(t) && t.Assembly != typeof(Engine).Assembly
                    && FindObjects(t, true).FirstOrDefault() is Object existing) value = existing;
                else if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
                {
                    GameObject child = NewBlank(f.Name, c.gameObject.m_inScene || c.transform.root.gameObject.m_inScene);
                    s_building++;
                    try
                    {
                        child.transform.SetParent(c.transform, false);
                        if (t != typeof(GameObject)) child.AddComponent(t);
                    }
                    finally { s_building--; }
                    if (t != typeof(GameObject)) Fill(child.GetComponent(t));
                    value = t == typeof(GameObject) ? (object)child : child.GetComponent(t);
                }
                else value = Resources.Blank(t, f.Name);
                f.SetValue(c, value);
            }
        }

        // ---------------------------------------------------------------- Instantiate
        internal static T Clone<T>(T original, Transform parent, Vector3? position, bool worldPositionStays) where T : Object
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // An Object that is neither a GameObject nor a Component comes back itself, not
            // copied. Unity's Instantiate returns a new copy of such an object.
            if (source == null) return original;
            var map = new Dictionary<Object, Object>();
            s_building++;
            GameObject copy;
            try
            {
                copy = CopyTree(source, map);
                copy.name = source.name + "(Clone)";
                foreach (var pair in map.ToList())
                    if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
                if (parent != null) copy.transform.SetParent(parent, false);
                if (position.HasValue) copy.transform.position = position.Value;
            }
            finally { s_building--; }
            if (copy.transform.root.gameObject.m_inScene)
            {
                FillAll(copy);
                if (copy.activeInHierarchy) Activate(copy);
            }
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { m_blank = source.m_blank, m_activeSelf = source.m_activeSelf, tag = source.tag, layer = source.layer };
            map[source] = go;
            var st = (RectTransform)source.transform; var t = (RectTransform)go.transform;
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
            t.sizeDelta = st.sizeDelta; t.pivot = st.pivot; t.anchorMin = st.anchorMin; t.anchorMax = st.anchorMax;
            map[st] = t;
            foreach (Component c in source.m_components)
            {
                if (c is Transform) continue;
                var nc = NewComponent(c.GetType());
                nc.m_gameObject = go;
                go.m_components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform child in source.transform.m_children)
            {
                GameObject cc = CopyTree(child.gameObject, map);
                RemoveRoot(cc);
                cc.transform.m_parent = t;
                t.m_children.Add(cc.transform);
            }
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool engineType = from.GetType().Assembly == typeof(Engine).Assembly;
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
            for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!(engineType && t.Assembly == typeof(Engine).Assembly) && !IsSerialized(f)) continue;
                    if (f.IsInitOnly && !engineType) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            // A UnityEvent field in the copy starts as a new, empty event, so listeners that the
            // source had set up are not carried over. Unity's Instantiate copies an event's
            // persistent listeners.
            if (v is Events.UnityEventBase e) return Activator.CreateInstance(e.GetType());
            if (v is Array a)
            {
                var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
                return na;
            }
            if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(v.GetType());
                foreach (object x in list) nl.Add(CopyValue(x, map));
                return nl;
            }
            // Only arrays and List<> fields are copied element by element. Any other object in a
            // field, such as an instance of a serializable class, is shared by the source and the
            // copy. Unity's Instantiate gives the copy its own instance of such a field.
            return v;
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal float m_seconds; public WaitForSeconds(float seconds) { m_seconds = seconds; } }
    public sealed class WaitForSecondsRealtime : YieldInstruction { internal float m_seconds; public WaitForSecondsRealtime(float time) { m_seconds = time; } }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal string m_methodName;
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal object m_waiting;
        internal float m_resumeAt;
        internal bool m_done;
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}
