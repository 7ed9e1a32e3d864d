// Stand-in for the Unity engine (namespaces UnityEngine and UnityEngine.UI), which does not run here.
// It holds one scene in static state and has only the members that the game's scripts and the example
// call. The host (example/) builds the scene and runs frames through Engine.
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public struct Vector2 { public float x, y; public Vector2(float x, float y) { this.x = x; this.y = y; } public static Vector2 zero => default; }
    public struct Vector3 { public float x, y, z; public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; } public static Vector3 zero => default; public static Vector3 one => new Vector3(1, 1, 1); }
    public struct Quaternion { public float x, y, z, w; }
    public struct Color { public float r, g, b, a; public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; } }
    public struct Rect { public float x, y, width, height; public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; } }

    public class Object
    {
        public string name;

        /// <summary>
        /// Only game objects can be copied here, since any other Object fails the cast. Unity's
        /// Instantiate also copies components and assets.
        /// </summary>
        public static Object Instantiate(Object original) => Engine.Clone((GameObject)original);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = Engine.Clone((GameObject)original);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        // A game object goes at the end of the frame; textures and sprites hold no engine memory here.
        public static void Destroy(Object obj)
        {
            // A component passed here is ignored and stays on its object, whereas Unity's Destroy
            // removes it.
            if (obj is GameObject gameObject) Engine.destroyed.Add(gameObject);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true, asset, gone;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            Transform.roots.Add(transform);
        }

        public Transform transform { get; }
        public bool activeInHierarchy => active && !asset && !gone && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            Engine.Awaken(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            Engine.Awaken(this);
            return component;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
        public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

        // Active objects only, as the engine finds them.
        public static GameObject Find(string name) => Engine.Objects().FirstOrDefault(g => g.name == name);
    }

    public class Component : Object
    {
        internal bool awoken;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component { public bool enabled = true; }

    public class MonoBehaviour : Behaviour
    {
        // Runs the routine at once up to its first yield.
        public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);
    }

    public class Transform : Component
    {
        internal static readonly List<Transform> roots = new List<Transform>();
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale = Vector3.one;
        public Vector3 position;
        public Quaternion rotation = new Quaternion { w = 1 };
        public Transform parent { get; private set; }
        internal List<Transform> siblings => parent != null ? parent.children : roots;

        /// <summary>
        /// worldPositionStays is ignored and no position, rotation or scale changes. Unity, when it
        /// is true, changes the local values so the world position stays.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            siblings.Remove(this);
            this.parent = parent;
            siblings.Add(this);
            Engine.Awaken(gameObject);
        }

        public int GetSiblingIndex() => siblings.IndexOf(this);

        public void SetSiblingIndex(int index)
        {
            siblings.Remove(this);
            siblings.Insert(index, this);
        }
    }

    public class RectTransform : Transform { public Vector2 sizeDelta; }

    /// <summary>
    /// The engine's part that the host drives: messages, routines, frames and clones.
    /// </summary>
    public static class Engine
    {
        static double now;
        static readonly List<Component> starting = new List<Component>();
        static List<(MonoBehaviour owner, IEnumerator routine, double due)> waiting = new List<(MonoBehaviour, IEnumerator, double)>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();

        public static void Clear()
        {
            Transform.roots.Clear();
            starting.Clear();
            waiting.Clear();
            destroyed.Clear();
        }

        // A prefab: an object kept outside the scene, whose components wake only in its clones.
        public static GameObject Prefab(string name)
        {
            GameObject prefab = new GameObject(name) { asset = true };
            Transform.roots.Remove(prefab.transform);
            return prefab;
        }

        // The active objects, parents before their children.
        public static IEnumerable<GameObject> Objects() => Objects(Transform.roots);

        static IEnumerable<GameObject> Objects(IEnumerable<Transform> list) =>
            list.Where(t => t.gameObject.activeInHierarchy).SelectMany(t => Objects(t.children).Prepend(t.gameObject));

        // Runs frames of the given step for that span of game time.
        public static void Run(float seconds, float step)
        {
            for (int i = (int)Math.Round(seconds / step); i > 0; i--) Frame(step);
        }

        // One frame: Start of the new components, the routines that are due, then the destroys.
        public static void Frame(float step)
        {
            now += step * Time.timeScale;
            foreach (Component component in starting.ToList())
            {
                starting.Remove(component);
                if (!component.gameObject.gone) Send(component, "Start");
            }
            var due = waiting;
            waiting = new List<(MonoBehaviour, IEnumerator, double)>();
            foreach (var r in due)
            {
                if (now + 1e-6 >= r.due) Step(r.owner, r.routine);
                else waiting.Add(r);
            }
            foreach (GameObject gameObject in destroyed.ToList()) Kill(gameObject);
            destroyed.Clear();
        }

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (owner.gameObject.gone || !Guard(() => routine.MoveNext())) return;
            waiting.Add((owner, routine, routine.Current is WaitForSeconds wait ? now + wait.seconds : double.MinValue));
        }

        // Awake, once, for each component of an object that is active in the scene, and its children.
        internal static void Awaken(GameObject gameObject)
        {
            if (!gameObject.activeInHierarchy) return;
            foreach (Component component in gameObject.components.Where(c => !c.awoken).ToList())
            {
                component.awoken = true;
                starting.Add(component);
                Send(component, "Awake");
            }
            foreach (Transform child in gameObject.transform.children.ToList()) Awaken(child.gameObject);
        }

        static void Kill(GameObject gameObject)
        {
            if (gameObject.gone) return;
            gameObject.gone = true;
            gameObject.transform.siblings.Remove(gameObject.transform);
            foreach (Component component in gameObject.components.Where(c => c.awoken)) Send(component, "OnDestroy");
            foreach (Transform child in gameObject.transform.children.ToList()) Kill(child.gameObject);
        }

        // A message is found by name on the class and its base classes, public or private.
        static void Send(Component component, string message)
        {
            for (Type type = component.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (method != null)
                {
                    Guard(() => method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null) != null);
                    return;
                }
            }
        }

        // As the engine does, an exception in a script is logged and the frame goes on.
        static bool Guard(Func<bool> call)
        {
            try { return call(); }
            catch (Exception e) { Debug.Log(e); return false; }
        }

        // A copy of the object with its children and components; fields that point at parts of the
        // original point at the copy's parts.
        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<object, object>();
            GameObject clone = Copy(original, original.name + "(Clone)", map);
            foreach (Component component in map.Values.OfType<Component>())
                for (Type type = component.GetType(); type != typeof(Object); type = type.BaseType)
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(component);
                        if (value is Object[] array && array.Any(map.ContainsKey))
                        {
                            Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                            for (int i = 0; i < array.Length; i++) copy.SetValue(array[i] != null && map.TryGetValue(array[i], out object part) ? part : array[i], i);
                            field.SetValue(component, copy);
                        }
                        else if (value != null && map.TryGetValue(value, out object part)) field.SetValue(component, part);
                    }
            foreach (GameObject part in map.Values.OfType<GameObject>()) part.asset = false;
            Awaken(clone);
            return clone;
        }

        static GameObject Copy(GameObject original, string name, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(name) { tag = original.tag, active = original.active, asset = true };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            ((RectTransform)copy.transform).sizeDelta = ((RectTransform)original.transform).sizeDelta;
            foreach (Component component in original.components.Skip(1))
            {
                Component part = component.Copy();
                part.awoken = false;
                map[component] = part;
                copy.components.Add(part);
            }
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject, child.gameObject.name, map).transform.SetParent(copy.transform, false);
            return copy;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time { public static float timeScale = 1; }

    public static class Mathf
    {
        public static float MoveTowards(float current, float target, float maxDelta) =>
            Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
    }

    public static class Debug
    {
        // Every line logged, kept for reading.
        public static readonly List<string> lines = new List<string>();

        public static void Log(object message)
        {
            lines.Add(message.ToString());
            Console.WriteLine(message);
        }
    }

    // What the host would do is not done here: each call prints one line.
    public static class Application
    {
        public static string loadedLevelName = "";
        public static void LoadLevel(int index) => Debug.Log("LoadLevel " + index);
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
        public static void Quit() => Debug.Log("Quit");
    }

    public static class AudioListener { public static float volume = 1; }

    // Values live in memory and, where PLAYERPREFS_FILE names a file, in it: one "key=value" a line,
    // loaded at start and written back on each change.
    public static class PlayerPrefs
    {
        static readonly string file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
        static readonly Dictionary<string, string> values = File.Exists(file)
            ? File.ReadAllLines(file).Select(line => line.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out string v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, value);
        public static bool HasKey(string key) => values.ContainsKey(key);

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }

        static void Set(string key, string value)
        {
            values[key] = value;
            Save();
        }

        static void Save()
        {
            if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public class Texture2D : Object
    {
        public readonly int width, height;
        readonly Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;
        /// <summary>
        /// Does nothing, because SetPixel writes to an array that nothing reads. Unity's Apply
        /// uploads the pixels to the GPU.
        /// </summary>
        public void Apply() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        /// <summary>
        /// The pivot and pixelsPerUnit are dropped, while Unity's sprite keeps them.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100) => new Sprite { texture = texture, rect = rect };
    }

    public class Material : Object { public Texture2D mainTexture; }
    public class CanvasRenderer { public float alpha = 1; public void SetAlpha(float alpha) => this.alpha = alpha; }
    public class Canvas : Behaviour { }
    public class Renderer : Component { public string sortingLayerName = "Default"; public int sortingOrder; }
    public class SpriteRenderer : Renderer { }
    public class Collider2D : Behaviour { }

    public class Animator : Behaviour
    {
        public string state = "";
        /// <summary>
        /// Only records the name. Nothing animates and the state never moves on by itself, so
        /// IsName stays true for the last name played, unlike Unity's transitions. The layer index
        /// below is ignored.
        /// </summary>
        public void Play(string stateName) => state = stateName;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) => state == name;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool mute;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// No sound is made, and isPlaying stays true from the first Play on because nothing ends
        /// it. Unity clears it when the clip finishes.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    // Fetches the address over HTTP (honouring http_proxy) before the routine that yields it resumes.
    public class WWW
    {
        public readonly string data, error;
        public readonly Texture2D texture;

        public WWW(string url)
        {
            try
            {
                using HttpClient client = new HttpClient();
                // The request blocks until the whole response has arrived, whereas Unity's WWW
                // downloads in the background while the routine waits.
                HttpResponseMessage response = client.GetAsync(url).Result;
                if (!response.IsSuccessStatusCode)
                {
                    error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    return;
                }
                byte[] body = response.Content.ReadAsByteArrayAsync().Result;
                data = Encoding.UTF8.GetString(body);
                // A PNG's size stands in its header; other data makes a small texture.
                bool png = body.Length >= 24 && Encoding.ASCII.GetString(body, 1, 3) == "PNG";
                texture = png ? new Texture2D(BinaryPrimitives.ReadInt32BigEndian(body.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(body.AsSpan(20))) : new Texture2D(8, 8);
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
        public Material material = new Material();
        public CanvasRenderer canvasRenderer = new CanvasRenderer();
        /// <summary>
        /// Sets the alpha at once and ignores duration and ignoreTimeScale, where Unity fades over
        /// the duration.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => canvasRenderer.SetAlpha(alpha);
    }

    public class Button : MonoBehaviour { public Image image => GetComponent<Image>(); }
    public class Text : MonoBehaviour { public string text = ""; }
    public class Slider : MonoBehaviour { public float value; }
    public class Toggle : MonoBehaviour { public bool isOn; }
}
