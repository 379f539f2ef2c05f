// Stands in for the engine: the frame loop, scenes, time, input and the console as screen and speaker.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>What the host drives: scene builders, the start, and one frame at a time.</summary>
    public static class Engine
    {
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static string Scene { get; private set; }
        public static bool QuitAsked { get; internal set; }
        internal static string pendingScene;
        static double clock;
        static int frame;
        internal static double UnscaledTime => frame * Time.FrameTime;
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, double resumeAt, int frame)> routines = new();

        public static void RegisterScene(string name, Action build) => builders[name] = build;

        /// <summary>Starts afresh: every object goes, time runs, and the scene is built.</summary>
        public static void Start(string scene)
        {
            foreach (GameObject o in Objects.ToList()) Destroy(o);
            routines.Clear();
            Time.timeScale = 1;
            QuitAsked = false;
            Load(scene);
        }

        public static void RunFrame()
        {
            frame++;
            clock += Time.deltaTime;
            // Awake and Start both wait for the next RunFrame, also for clones, unlike Unity,
            // which calls Awake at AddComponent or Instantiate.
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.awoken)) { b.awoken = true; Send(b, "Awake"); }
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started)) { b.started = true; Send(b, "Start"); }
            foreach (MonoBehaviour b in Behaviours()) Send(b, "Update");
            foreach (var r in routines.ToList())
            {
                if (r.owner.destroyed) routines.Remove(r);
                else if (r.frame < frame && clock >= r.resumeAt) { routines.Remove(r); Step(r.owner, r.routine); }
            }
            Physics.Step();
            if (pendingScene != null) Load(pendingScene);
        }

        static void Load(string scene)
        {
            pendingScene = null;
            foreach (GameObject o in Objects.Where(o => o.transform.parent is null && !o.keptOnLoad).ToList()) Destroy(o);
            Physics.overlaps.Clear();
            Scene = scene;
            builders[scene]();
        }

        // Only the behaviours that are still there and active when their turn comes.
        static IEnumerable<MonoBehaviour> Behaviours() =>
            Objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>().ToList()).Where(b => !b.destroyed && b.gameObject.activeInHierarchy);

        internal static void Send(MonoBehaviour target, string message, params object[] args)
        {
            MethodInfo method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null || target.destroyed || !target.gameObject.activeInHierarchy) return;
            try { method.Invoke(target, args); }
            catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator routine) => Step(owner, routine);

        static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            // Any yielded value other than WaitForSeconds, such as a nested IEnumerator, just
            // waits one frame here, unlike Unity.
            if (routine.MoveNext())
                routines.Add((owner, routine, clock + ((routine.Current as WaitForSeconds)?.seconds ?? 0), frame));
        }

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name + (parent is null ? "(Clone)" : "")) { tag = original.tag, activeSelf = original.activeSelf };
            copy.transform.SetParent(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            foreach (Component c in original.components)
            {
                // MemberwiseClone is shallow, so a cloned script keeps pointing at the prefab's
                // own objects, unlike Unity, which remaps references inside the copy.
                Component component = c.CloneFor(copy);
                if (component is MonoBehaviour b) b.awoken = b.started = false;
                copy.components.Add(component);
            }
            foreach (Transform child in original.transform.children) Clone(child.gameObject, copy.transform);
            return copy;
        }

        /// <summary>
        /// Removal happens at once, unlike Unity, which delays Destroy until the end of the frame.
        /// </summary>
        internal static void Destroy(Object target)
        {
            if (target is Component component)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                return;
            }
            GameObject gameObject = (GameObject)target;
            foreach (Transform child in gameObject.transform.children.ToList()) Destroy(child.gameObject);
            gameObject.transform.parent?.children.Remove(gameObject.transform);
            gameObject.destroyed = true;
            foreach (Component c in gameObject.components) c.destroyed = true;
            Objects.Remove(gameObject);
        }
    }

    public static class Time
    {
        public const float FrameTime = 1f / 60f;
        public static float timeScale = 1;
        /// <summary>
        /// A fixed 1/60 s scaled by timeScale, unlike Unity, where deltaTime follows the real frame
        /// time.
        /// </summary>
        public static float deltaTime => FrameTime * timeScale;
    }

    public enum KeyCode { None, Return, Escape, Space, UpArrow, DownArrow, LeftArrow, RightArrow, W, A, S, D, Mouse0 }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static float mouseX;

        /// <summary>The host sets what is held, what went down in this frame, and the mouse movement.</summary>
        public static void SetFrame(IEnumerable<KeyCode> heldKeys, IEnumerable<KeyCode> downKeys, float mouseMovementX)
        {
            held = new HashSet<KeyCode>(heldKeys);
            down = new HashSet<KeyCode>(downKeys);
            mouseX = mouseMovementX;
        }

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && down.Contains(KeyCode.Mouse0);
        /// <summary>
        /// No smoothing: the axis jumps straight to -1, 0 or 1, unlike Unity's GetAxis.
        /// </summary>
        public static float GetAxis(string axis) => GetAxisRaw(axis);

        public static float GetAxisRaw(string axis) => axis switch
        {
            "Horizontal" => Held(KeyCode.D, KeyCode.RightArrow) - Held(KeyCode.A, KeyCode.LeftArrow),
            "Vertical" => Held(KeyCode.W, KeyCode.UpArrow) - Held(KeyCode.S, KeyCode.DownArrow),
            "Mouse X" => mouseX,
            _ => 0,
        };

        static float Held(KeyCode one, KeyCode other) => held.Contains(one) || held.Contains(other) ? 1 : 0;
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class Application
    {
        public static void Quit() => Engine.QuitAsked = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Draws nothing.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 direction, Color color) { }
    }

    public static class Resources
    {
        /// <summary>Each file under the output's Resources/path, named by the file without its extension.</summary>
        public static T[] LoadAll<T>(string path) where T : Object, new()
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (!Directory.Exists(folder)) return new T[0];
            return Directory.GetFiles(folder).OrderBy(f => f).Select(Load<T>).ToArray();
        }

        static T Load<T>(string file) where T : Object, new()
        {
            T loaded = new T { name = Path.GetFileNameWithoutExtension(file) };
            // A plain PCM WAV: 44 bytes of header, the byte rate at byte 28.
            if (loaded is AudioClip clip) { byte[] wav = File.ReadAllBytes(file); clip.length = (wav.Length - 44) / (float)BitConverter.ToInt32(wav, 28); }
            return loaded;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>"Scenes/GameScene" and "GameScene" name one scene; it loads at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName.Substring(sceneName.LastIndexOf('/') + 1);
    }
}
