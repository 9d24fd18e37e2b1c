// Stand-in for the parts of Unity (UnityEngine, its UI and scene manager) that the game calls. Nothing is
// drawn: a host builds the objects, runs a simulated clock with Engine.Run and reads their state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float Frame = 0.1f;
        public static double time;
        public static string scene, url;
        static List<(double at, Action act)> timers = new List<(double, Action)>();

        public static void After(double seconds, Action act) { timers.Add((time + seconds, act)); }

        // Each frame: Awake once for active objects, Start before the first Update of enabled scripts,
        // Update, then the timers (coroutines, Invoke, Destroy, tweens) that are due.
        public static void Run(float seconds)
        {
            for (int frame = 0; frame < Math.Max(1, Math.Round(seconds / Frame)); frame++)
            {
                Each(s => { if (!s.awoke) { s.awoke = true; Call(s, "Awake"); } }, false);
                Each(s => { if (!s.started) { s.started = true; Call(s, "Start"); } }, true);
                Each(s => Call(s, "Update"), true);
                time += Frame;
                while (timers.Any(t => t.at <= time + 1e-6))
                {
                    var due = timers.OrderBy(t => t.at).First();
                    timers.Remove(due);
                    due.act();
                }
            }
        }

        static void Each(Action<MonoBehaviour> act, bool enabledOnly)
        {
            foreach (GameObject go in GameObject.all.ToArray())
                foreach (MonoBehaviour s in go.components.OfType<MonoBehaviour>().ToArray())
                    if (go.activeInHierarchy && (s.enabled || !enabledOnly)) act(s);
        }

        public static void Call(object target, string method, params object[] args)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);
        }

        public static void Reset() { GameObject.all.Clear(); timers.Clear(); time = 0; scene = url = null; }

        public static void Load(object name) { scene = "" + name; Console.WriteLine("scene " + scene); }
    }

    public class Object
    {
        public string name;

        /// <summary>
        /// Unity clones the children too and puts the copy at the root, but this copies only the
        /// object's own components, shallowly, so the copy keeps the original's parent.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.components.Clear();
            foreach (Component c in original.components)
            {
                Component k = (Component)c.MemberwiseClone();
                k.gameObject = copy;
                copy.components.Add(k);
            }
            copy.active = original.active;
            return copy;
        }

        public static void Destroy(GameObject obj, float t = 0) { Engine.After(t, () => Remove(obj)); }

        static void Remove(GameObject obj)
        {
            foreach (GameObject child in GameObject.all.Where(g => g.transform.parent == obj.transform).ToArray()) Remove(child);
            GameObject.all.Remove(obj);
        }

        public static T FindObjectOfType<T>()
        {
            return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }

        // Scenes are never unloaded here, so every object already outlives a load.
        public static void DontDestroyOnLoad(GameObject target) { }
    }

    public class GameObject : Object
    {
        public static List<GameObject> all = new List<GameObject>();
        public List<Component> components = new List<Component>();
        public bool active = true;
        public string tag;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            all.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public void SetActive(bool value) { active = value; }
        public static GameObject Find(string name) { return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public void SendMessage(string method) { foreach (Component c in components.ToArray()) Engine.Call(c, method); }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Transform : Component
    {
        /// <summary>
        /// A field here, so position.x can be set in place; Unity's property makes that a compile
        /// error.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent;
        public Transform GetChild(int index) { return GameObject.all.Where(g => g.transform.parent == this).ElementAt(index).transform; }
    }

    public class Behaviour : Component { public bool enabled = true; }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoke, started;

        public void Invoke(string method, float time) { Engine.After(time, () => Engine.Call(this, method)); }

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) Engine.After((routine.Current as WaitForSeconds)?.seconds ?? 0, () => StartCoroutine(routine));
        }
    }

    public class WaitForSeconds
    {
        public float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        /// <summary>
        /// Prints only x and y, whereas Unity prints all three.
        /// </summary>
        public override string ToString() { return "(" + x + ", " + y + ")"; }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    }

    public class Sprite : Object { }
    public class SpriteRenderer : Behaviour { public Sprite sprite; }
    public class Animator : Behaviour { }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        /// <summary>
        /// isPlaying stays true for good here; in Unity it turns false when the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    // An orthographic camera of size 5 on an 800 by 600 screen: 60 pixels a world unit.
    public class Camera : Behaviour
    {
        /// <summary>
        /// Returns the first camera on an active object, enabled or not and untagged, where Unity
        /// wants an enabled one tagged MainCamera.
        /// </summary>
        public static Camera main { get { return FindObjectOfType<Camera>(); } }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return new Vector3(transform.position.x + (p.x - 400) / 60, transform.position.y + (p.y - 300) / 60, p.z); }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static List<KeyCode> held = new List<KeyCode>();
        public static Vector3 mousePosition;
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
    }

    public static class Application
    {
        /// <summary>
        /// Never set in this stub, so it stays 0; Unity reports the loaded scene's index.
        /// </summary>
        public static int loadedLevel;
        public static string identifier = "com.DefaultCompany.Shop";
        public static void LoadLevel(int index) { Engine.Load(index); }
        public static void LoadLevel(string name) { Engine.Load(name); }
        public static void OpenURL(string url) { Engine.url = url; Console.WriteLine("open " + url); }
    }

    public static class Debug { public static void Log(object message) { Console.WriteLine(message); } }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int Range(int min, int max) { return random.Next(min, max); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text; }
    public class InputField : Behaviour { public string text = ""; }
    public class Image : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Only records and prints the name; unlike Unity, no scene is loaded and no object goes
        /// away.
        /// </summary>
        public static void LoadScene(string name) { Engine.Load(name); }
        public static void LoadScene(int index) { Engine.Load(index); }
    }
}
