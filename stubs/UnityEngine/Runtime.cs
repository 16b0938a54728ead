// Stand-in for Unity's engine (UnityEngine): time, input, physics, camera, application, logging and resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        internal static void Advance(float dt)
        {
            // Real time moves only by the step the host gives each frame and holds still within a
            // frame. Unity reads a wall clock here.
            unscaledDeltaTime = dt; realtimeSinceStartup += dt;
            deltaTime = dt * timeScale; time += deltaTime;
        }
        internal static void Reset() { timeScale = 1; time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = 0; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public TouchPhase phase { get; set; }
    }

    /// <summary>One pointer (mouse and first touch), fed by the host before each frame.</summary>
    public static class Input
    {
        static bool s_wantDown, s_down, s_wasDown;
        static Vector3 s_want, s_last;
        public static Vector3 mousePosition { get; private set; }
        public static Touch[] touches { get; private set; } = new Touch[0];
        public static bool GetMouseButtonUp(int button) => button == 0 && !s_down && s_wasDown;

        /// <summary>The host sets where the pointer is and whether it is pressed, for the frames that follow.</summary>
        public static void SetPointer(Vector3 position, bool pressed) { s_want = position; s_wantDown = pressed; }

        internal static void BeginFrame()
        {
            s_wasDown = s_down; s_down = s_wantDown;
            s_last = mousePosition; mousePosition = s_want;
            if (s_down || s_wasDown)
            {
                TouchPhase phase = !s_wasDown ? TouchPhase.Began : !s_down ? TouchPhase.Ended : s_last == mousePosition ? TouchPhase.Stationary : TouchPhase.Moved;
                touches = new[] { new Touch { phase = phase } };
            }
            else touches = new Touch[0];
        }
        internal static void Reset() { s_wantDown = s_down = s_wasDown = false; s_want = s_last = mousePosition = Vector3.zero; touches = new Touch[0]; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        internal virtual Vector2 BoxSize => Vector2.zero;
        internal virtual Vector2 BoxCenter => Vector2.zero;
        internal virtual float BoxDepth => float.PositiveInfinity; // a 2D collider has no depth
        internal bool Contains(Vector2 p)
        {
            Vector2 c = (Vector2)transform.position + BoxCenter, s = BoxSize;
            return Math.Abs(p.x - c.x) <= s.x / 2 && Math.Abs(p.y - c.y) <= s.y / 2;
        }
        internal bool Overlaps(Collider o)
        {
            Vector2 a = (Vector2)transform.position + BoxCenter, b = (Vector2)o.transform.position + o.BoxCenter;
            return Math.Abs(a.x - b.x) * 2 < BoxSize.x + o.BoxSize.x && Math.Abs(a.y - b.y) * 2 < BoxSize.y + o.BoxSize.y
                && Math.Abs(transform.position.z - o.transform.position.z) * 2 <= BoxDepth + o.BoxDepth;
        }
    }
    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        public Vector3 center { get; set; }
        internal override Vector2 BoxSize => size;
        internal override Vector2 BoxCenter => center;
        internal override float BoxDepth => size.z;
    }
    public class Collider2D : Collider { }
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        public Vector2 offset { get; set; }
        internal override Vector2 BoxSize => size;
        internal override Vector2 BoxCenter => offset;
    }

    public static class Physics
    {
        static readonly HashSet<(Collider, Collider)> s_touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Active() => Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToList();

        /// <summary>Hits the nearest active collider in front of the ray's origin (greater z) whose box holds the ray's x,y
        /// (on a tie, the last one in the tree: drawn on top); like Unity, not one at the origin's own z, where the ray starts.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray, out hit, float.MaxValue);
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) => Raycast(ray, out hit, maxDistance, -1);
        /// <summary>
        /// The ray's direction, maxDistance and layerMask are not used: the ray always points
        /// toward +z and has no length limit. Unity applies all three.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = default(RaycastHit);
            List<Collider> hits = Active().Where(x => !(x is Collider2D) && x.Contains(ray.origin) && x.transform.position.z > ray.origin.z).ToList();
            Collider c = hits.LastOrDefault(x => hits.All(o => o.transform.position.z >= x.transform.position.z));
            if (c == null) return false;
            hit = new RaycastHit { collider = c };
            return true;
        }

        /// <summary>Sends OnTriggerEnter/Exit (and the 2D forms) when two active colliders' boxes start or stop overlapping (a BoxCollider's in z too, by size.z).</summary>
        internal static void Step()
        {
            // Every overlapping pair of enabled colliders gets the messages, with no trigger flag
            // or rigidbody needed, and no OnTriggerStay is sent. Unity needs at least one collider
            // marked as a trigger and a rigidbody on one of the pair.
            List<Collider> all = Active();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (a.gameObject == b.gameObject || (a is Collider2D) != (b is Collider2D) || !a.Overlaps(b)) continue;
                    now.Add((a, b));
                    if (!s_touching.Contains((a, b))) Send(a, b, "OnTriggerEnter");
                }
            foreach (var pair in s_touching.Where(p => !now.Contains(p)).ToList())
                if (pair.Item1 && pair.Item2 && pair.Item1.gameObject.activeInHierarchy && pair.Item2.gameObject.activeInHierarchy) Send(pair.Item1, pair.Item2, "OnTriggerExit");
            s_touching.Clear();
            s_touching.UnionWith(now);
        }

        static void Send(Collider a, Collider b, string message)
        {
            string m = a is Collider2D ? message + "2D" : message;
            a.gameObject.SendMessage(m, b);
            if (b) b.gameObject.SendMessage(m, a);
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>Screen and world are one to one here.</summary>
        public Ray ScreenPointToRay(Vector3 p) => new Ray(new Vector3(p.x, p.y, -1000), Vector3.forward);
    }

    public static class Screen
    {
        /// <summary>
        /// The width is fixed at 1080 here. Unity reports the real screen or window width.
        /// </summary>
        public static int width => 1080;
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                // The folder is GAME_DATA_DIR, or "save" under the working directory when that is
                // unset, and it is created if missing. Unity gives a fixed per-platform folder.
                dir = Path.GetFullPath(string.IsNullOrEmpty(dir) ? "save" : dir);
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
        public static string dataPath => AppContext.BaseDirectory;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; } = "";
        public override string ToString() => text;
    }
    public class Texture : Object
    {
        public int width { get; set; } = 100;
        public int height { get; set; } = 100;
    }
    public class Texture2D : Texture { internal Texture2D() { } }
    public class Sprite : Object
    {
        public Texture2D texture { get; internal set; }
        public Rect rect => new Rect(0, 0, texture?.width ?? 100, texture?.height ?? 100);
    }
    public class Material : Object
    {
        public Texture mainTexture { get; set; }
    }
    public enum FontStyle { Normal }
    public struct CharacterInfo { public int advance; }
    /// <summary>No glyphs here: every character is half the font size wide.</summary>
    public class Font : Object
    {
        public void RequestCharactersInTexture(string characters, int size, FontStyle style) { }
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size) { info = new CharacterInfo { advance = size / 2 }; return true; }
    }
    public static class ColorUtility
    {
        public static bool TryParseHtmlString(string s, out Color color)
        {
            color = Color.white;
            // Only "#RRGGBB" and "#RRGGBBAA" are read, and a non-hex digit makes Convert throw
            // instead of returning false. Unity also accepts the short "#RGB" and "#RGBA" forms
            // and color names such as "red".
            if (s == null || !s.StartsWith("#") || (s.Length != 7 && s.Length != 9)) return false;
            Func<int, float> c = i => Convert.ToInt32(s.Substring(i, 2), 16) / 255f;
            color = new Color(c(1), c(3), c(5), s.Length == 9 ? c(7) : 1);
            return true;
        }
    }
    public class AudioClip : Object { }

    public class Renderer : Component
    {
        Material m_material;
        public Material material { get { return m_material ?? (m_material = new Material { name = name }); } set { m_material = value; } }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool loop { get; set; }
        /// <summary>
        /// Nothing is played by either method here.
        /// </summary>
        public void Play() { }
        public void PlayOneShot(AudioClip c) { }
    }

    /// <summary>Android's Java bridge: there is no device here, so it answers nothing and does nothing.</summary>
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public T GetStatic<T>(string fieldName) => default(T);
        public void Call(string methodName, params object[] args) { }
        public void Dispose() { }
    }
    public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) : base(className) { } }

    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> s_cache = new Dictionary<(string, Type), Object>();
        /// <summary>The folder of the game's resources (data files); the build copies it beside the program.</summary>
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path) => Load(path, typeof(Object));
        /// <summary>
        /// Text is read only from a .xml or .txt file under Root. Any other type never comes back
        /// null: a missing prefab or sprite gives a blank placeholder, and a component is added to
        /// a blank object on request. Unity returns null when no asset is at the path.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            if (s_cache.TryGetValue((path, type), out Object cached) && cached) return cached;
            Object o;
            if (type == typeof(TextAsset))
            {
                string file = new[] { ".xml", ".txt" }.Select(e => Path.Combine(Root, path + e)).FirstOrDefault(File.Exists);
                if (file == null) return null;
                o = new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
            }
            else if (typeof(Component).IsAssignableFrom(type)) return ((GameObject)Load(path, typeof(GameObject))).GetComponent(type);
            else if (type == typeof(Object)) o = Load(path, typeof(GameObject));
            else o = Blank(type, Path.GetFileName(path));
            return s_cache[(path, type)] = o;
        }

        /// <summary>Missing art and prefabs: a blank placeholder of that type, named after the path.</summary>
        internal static Object Blank(Type type, string name)
        {
            if (type == typeof(GameObject)) return Engine.NewBlank(name, false);
            if (type == typeof(Sprite)) return new Sprite { name = name, texture = new Texture2D { name = name } };
            if (type == typeof(Texture)) return new Texture2D { name = name };
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }

        public static T[] FindObjectsOfTypeAll<T>() where T : Object => Engine.FindObjects(typeof(T), true).Cast<T>().ToArray();
        internal static void ClearCache() { s_cache.Clear(); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.s_activeScene };
        /// <summary>Like Unity, the switch happens at the end of the frame.</summary>
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName, null); }
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            Engine.RequestScene(sceneName, op);
            return op;
        }
    }
}
