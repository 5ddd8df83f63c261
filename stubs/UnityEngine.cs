// Stand-in for the Unity engine: only the members that the game's scripts call, behaving as in Unity.
// The scene is the objects made with new GameObject or Instantiate; Time.step runs one frame of it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            // Only the component types are copied, each newly constructed and given Awake, with no
            // field values and no children; Unity clones the whole object tree with its values.
            GameObject prefab = (GameObject)(Object)original;
            GameObject copy = new GameObject(prefab.name + "(Clone)");
            copy.tag = prefab.tag;
            copy.transform.parent = parent;
            foreach (Component c in prefab.components.Where(c => !(c is Transform)))
            {
                copy.addComponent(c.GetType());
            }
            return (T)(Object)copy;
        }

        /// <summary>
        /// Removal is immediate here, children first; Unity destroys at the end of the current
        /// frame, so there the object can still be found until then.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject g = (GameObject)obj;
            foreach (Transform child in g.transform.children.ToList())
            {
                Destroy(child.gameObject);
            }
            g.transform.parent = null;
            g.inScene = false;
            GameObject.scene.Remove(g);
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool inScene;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (inScene) { scene.Add(this); }
        }

        internal bool active { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.active); } }

        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component { return (T)addComponent(typeof(T)); }

        internal Component addComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (inScene) { Time.call(c, "Awake"); }
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            // A missing component is added and returned here, where Unity's GetComponent returns
            // null.
            return (T)(components.FirstOrDefault(c => c is T) ?? addComponent(typeof(T)));
        }

        public static GameObject Find(string name) { return scene.LastOrDefault(g => g.active && g.name == name); }

        public static GameObject FindGameObjectWithTag(string tag) { return scene.LastOrDefault(g => g.active && g.tag == tag); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        // The prefab's children that the scripts look up; the success and fail marks start hidden.
        public Transform Find(string name)
        {
            // Unity returns null for a missing child; this stub creates one instead.
            Transform child = children.FirstOrDefault(c => c.gameObject.name == name);
            if (child == null)
            {
                GameObject g = new GameObject(name, gameObject.inScene);
                g.SetActive(name != "success" && name != "fail");
                g.transform.parent = this;
                child = g.transform;
            }
            return child;
        }
    }

    public class RectTransform : Component
    {
        public Vector2 sizeDelta;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        internal List<KeyValuePair<string, double>> invokes = new List<KeyValuePair<string, double>>();

        public void Invoke(string methodName, float time)
        {
            invokes.Add(new KeyValuePair<string, double>(methodName, Time.now + time));
        }

        public void CancelInvoke(string methodName)
        {
            invokes.RemoveAll(i => i.Key == methodName);
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Rect textureRect;
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("♪ " + clip.name + (loop ? " (loop)" : "") + " at " + volume);
        }

        public void Stop() { isPlaying = false; }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Console.WriteLine("♪ " + clip.name + " at " + volume * volumeScale);
        }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Load(path, typeof(Object)); }

        // Prefabs are made from their name: an object named and tagged X carrying the script X.
        // Other resources are files under Assets/Resources beside the program.
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path.StartsWith("Prefabs/"))
            {
                string name = path.Substring("Prefabs/".Length);
                GameObject prefab = new GameObject(name, false) { tag = name };
                prefab.addComponent(Type.GetType(name));
                return prefab;
            }
            string folder = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources", Path.GetDirectoryName(path));
            // A missing folder throws DirectoryNotFoundException here, where Unity's Load returns
            // null.
            string file = Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault();
            if (file == null) { return null; }
            string assetName = Path.GetFileNameWithoutExtension(file);
            if (file.EndsWith(".png"))
            {
                byte[] png = File.ReadAllBytes(file);
                int width = (png[16] << 24) | (png[17] << 16) | (png[18] << 8) | png[19];
                int height = (png[20] << 24) | (png[21] << 16) | (png[22] << 8) | png[23];
                return new Sprite { name = assetName, textureRect = new Rect(0, 0, width, height) };
            }
            if (file.EndsWith(".wav")) { return new AudioClip { name = assetName }; }
            return new TextAsset { name = assetName, text = File.ReadAllText(file) };
        }
    }

    public class Random
    {
        static System.Random generator = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) { return generator.Next(minInclusive, maxExclusive); }
    }

    public static class Time
    {
        public static float deltaTime;
        internal static double now;

        // One frame: Start for the scripts that are new, Update for all, then the invokes that are due.
        public static void step(float seconds)
        {
            deltaTime = seconds;
            now += seconds;
            List<MonoBehaviour> starting;
            while ((starting = behaviours().Where(b => !b.started && b.gameObject.active).ToList()).Count > 0)
            {
                foreach (MonoBehaviour b in starting.Where(b => b.gameObject.inScene)) { b.started = true; call(b, "Start"); }
            }
            List<MonoBehaviour> all = behaviours();
            foreach (MonoBehaviour b in all.Where(b => b.started))
            {
                if (b.gameObject.inScene && b.gameObject.active) { call(b, "Update"); }
            }
            foreach (MonoBehaviour b in all)
            {
                foreach (KeyValuePair<string, double> due in b.invokes.Where(i => i.Value <= now + 0.0001).ToList())
                {
                    if (!b.gameObject.inScene) { break; }
                    b.invokes.Remove(due);
                    call(b, due.Key);
                }
            }
        }

        static List<MonoBehaviour> behaviours() { return GameObject.scene.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList(); }

        internal static void call(object target, string method)
        {
            for (Type t = target.GetType(); t != typeof(Component); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null) { m.Invoke(target, null); return; }
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    // Kept in a file in the working directory, so the values last from one run to the next.
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";

        static Dictionary<string, string> read()
        {
            if (!File.Exists(file)) { return new Dictionary<string, string>(); }
            return File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => p[1]);
        }

        /// <summary>
        /// Each set rewrites the file at once; Unity keeps prefs in memory and writes them on Save
        /// or when the application quits.
        /// </summary>
        static void write(string key, string value)
        {
            Dictionary<string, string> values = read();
            values[key] = value;
            File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }

        /// <summary>
        /// Ints are stored as floats here, so values beyond 2^24 lose precision, unlike Unity,
        /// which keeps ints exact.
        /// </summary>
        public static int GetInt(string key, int defaultValue) { return (int)GetFloat(key, defaultValue); }

        public static void SetInt(string key, int value) { SetFloat(key, value); }

        public static float GetFloat(string key, float defaultValue)
        {
            string value;
            return read().TryGetValue(key, out value) ? float.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static void SetFloat(string key, float value) { write(key, value.ToString(CultureInfo.InvariantCulture)); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = string.Empty;
    }

    public class Image : Component
    {
        public Sprite sprite;
        public RectTransform rectTransform { get { return GetComponent<RectTransform>(); } }
    }

    public class Slider : Component
    {
        /// <summary>
        /// Setting value raises no onValueChanged event here, unlike Unity's Slider.
        /// </summary>
        public float value;
    }

    public class Button : Component
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scene is swapped immediately, inside the calling tap; Unity completes LoadScene on
        /// the next frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) { Player.loadScene(sceneBuildIndex); }
    }
}
