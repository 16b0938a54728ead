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
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float fixedDeltaTime { get; set; } = Engine.FrameTime;
        public static int frameCount { get; private set; }
        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt; unscaledTime += dt; realtimeSinceStartup += dt;
            deltaTime = dt * timeScale; time += deltaTime;
        }
        internal static void Reset() { timeScale = 1; time = deltaTime = unscaledTime = unscaledDeltaTime = realtimeSinceStartup = 0; frameCount = 0; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }
    public enum KeyCode { None, Escape = 27, Space = 32, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276 }

    /// <summary>One pointer (mouse and first touch), fed by the host before each frame.</summary>
    public static class Input
    {
        static bool s_wantDown, s_down, s_wasDown;
        static Vector3 s_want, s_last;
        public static Vector3 mousePosition { get; private set; }
        public static Touch[] touches { get; private set; } = new Touch[0];
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetMouseButton(int button) => button == 0 && s_down;
        public static bool GetMouseButtonDown(int button) => button == 0 && s_down && !s_wasDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && !s_down && s_wasDown;
        public static bool GetKey(KeyCode key) => false;
        public static bool GetKeyDown(KeyCode key) => false;
        public static bool GetKeyUp(KeyCode key) => false;
        public static bool anyKeyDown => GetMouseButtonDown(0);

        /// <summary>The host sets where the pointer is and whether it is pressed, for the frames that follow.</summary>
        public static void SetPointer(Vector3 position, bool pressed) { s_want = position; s_wantDown = pressed; }

        internal static void BeginFrame()
        {
            s_wasDown = s_down; s_down = s_wantDown;
            s_last = mousePosition; mousePosition = s_want;
            if (s_down || s_wasDown)
            {
                TouchPhase phase = !s_wasDown ? TouchPhase.Began : !s_down ? TouchPhase.Ended : s_last == mousePosition ? TouchPhase.Stationary : TouchPhase.Moved;
                touches = new[] { new Touch { position = mousePosition, deltaPosition = mousePosition - s_last, phase = phase } };
            }
            else touches = new Touch[0];
        }
        internal static void Reset() { s_wantDown = s_down = s_wasDown = false; s_want = s_last = mousePosition = Vector3.zero; touches = new Touch[0]; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; } = true;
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
    public class Rigidbody : Component { }
    public class Rigidbody2D : Component { }

    public static class Physics
    {
        static readonly HashSet<(Collider, Collider)> s_touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Active() => Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToList();

        /// <summary>Hits the nearest active collider in front of the ray's origin (greater z) whose box holds the ray's x,y
        /// (on a tie, the last one in the tree: drawn on top); like Unity, not one at the origin's own z, where the ray starts.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray, out hit, float.MaxValue);
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) => Raycast(ray, out hit, maxDistance, -1);
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = default(RaycastHit);
            List<Collider> hits = Active().Where(x => !(x is Collider2D) && x.Contains(ray.origin) && x.transform.position.z > ray.origin.z).ToList();
            Collider c = hits.LastOrDefault(x => hits.All(o => o.transform.position.z >= x.transform.position.z));
            if (c == null) return false;
            hit = new RaycastHit { collider = c, point = new Vector3(ray.origin.x, ray.origin.y, c.transform.position.z) };
            return true;
        }

        /// <summary>Sends OnTriggerEnter/Exit (and the 2D forms) when two active colliders' boxes start or stop overlapping (a BoxCollider's in z too, by size.z).</summary>
        internal static void Step()
        {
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
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera")) ?? Object.FindObjectOfType<Camera>();
        /// <summary>Screen and world are one to one here.</summary>
        public Ray ScreenPointToRay(Vector3 p) => new Ray(new Vector3(p.x, p.y, -1000), Vector3.forward);
        public Vector3 ScreenToWorldPoint(Vector3 p) => p;
        public Vector3 WorldToScreenPoint(Vector3 p) => p;
    }

    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
    }

    public enum RuntimePlatform { LinuxPlayer = 13, Android = 11, IPhonePlayer = 8 }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                dir = Path.GetFullPath(string.IsNullOrEmpty(dir) ? "save" : dir);
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
        public static string dataPath => AppContext.BaseDirectory;
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static int targetFrameRate { get; set; }
        public static void Quit() { }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; } = "";
        public byte[] bytes => System.Text.Encoding.UTF8.GetBytes(text);
        public override string ToString() => text;
    }
    public class Texture : Object
    {
        public int width { get; set; } = 100;
        public int height { get; set; } = 100;
    }
    public class Texture2D : Texture { public Texture2D(int width, int height) { this.width = width; this.height = height; } internal Texture2D() { } }
    public class Sprite : Object
    {
        public Texture2D texture { get; internal set; }
        public Rect rect => new Rect(0, 0, texture?.width ?? 100, texture?.height ?? 100);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, name = texture?.name ?? "" };
    }
    public class Material : Object
    {
        public Texture mainTexture { get; set; }
        public Color color { get; set; } = Color.white;
    }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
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
            if (s == null || !s.StartsWith("#") || (s.Length != 7 && s.Length != 9)) return false;
            Func<int, float> c = i => Convert.ToInt32(s.Substring(i, 2), 16) / 255f;
            color = new Color(c(1), c(3), c(5), s.Length == 9 ? c(7) : 1);
            return true;
        }
    }
    public class AudioClip : Object { public float length => 1; }

    public class Renderer : Component
    {
        Material m_material;
        public bool enabled { get; set; } = true;
        public Material material { get { return m_material ?? (m_material = new Material { name = name }); } set { m_material = value; } }
        public Material sharedMaterial { get { return material; } set { material = value; } }
    }
    public class SpriteRenderer : Renderer { public Sprite sprite { get; set; } public Color color { get; set; } = Color.white; }

    public class AudioSource : Behaviour
    {
        float m_startedAt = float.MinValue;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool isPlaying => m_startedAt > float.MinValue && (loop || Time.time < m_startedAt + (clip == null ? 0 : clip.length));
        public void Play() { m_startedAt = Time.time; }
        public void Stop() { m_startedAt = float.MinValue; }
        public void Pause() { Stop(); }
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
    }

    /// <summary>Android's Java bridge: there is no device here, so it answers nothing and does nothing.</summary>
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public T GetStatic<T>(string fieldName) => default(T);
        public T Get<T>(string fieldName) => default(T);
        public void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) => default(T);
        public void CallStatic(string methodName, params object[] args) { }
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
        public static T[] LoadAll<T>(string path) where T : Object => new T[0];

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
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true, progress = 1 };
        internal static void ClearCache() { s_cache.Clear(); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public GameObject[] GetRootGameObjects() => Engine.Roots.Where(g => !g.m_dontDestroy).ToArray();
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
