// Stand-in for the Unity engine, which does not run here and is not rebuilt: only the members that the
// scripts in src/ call, and what a host (example/ and tests/) needs to drive them as the engine does.
// Nothing is drawn or played; PlayerPrefs are kept in PlayerPrefs.txt in the working folder.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

    public class Object {
        public string name;

        // A destroyed GameObject leaves play: it is deactivated, and its scripts get OnDestroy.
        public static void Destroy(Object obj) {
            if (obj is GameObject gameObject) {
                gameObject.SetActive(false);
                gameObject.SendMessage("OnDestroy");
            }
        }

        // No scene is loaded here, so there is nothing to keep.
        public static void DontDestroyOnLoad(Object target) {
        }
    }

    public class GameObject : Object {
        public Transform transform { get; } = new Transform();
        public bool activeSelf { get; private set; } = true;
        List<Component> components = new List<Component>();

        public GameObject(string name) {
            this.name = name;
        }

        public void SetActive(bool value) {
            activeSelf = value;
        }

        // As in the engine, the new component's Awake runs at once.
        public T AddComponent<T>() where T : Component, new() {
            T component = new T { gameObject = this, name = name };
            components.Add(component);
            Call(component, "Awake");
            return component;
        }

        // Calls the method, public or private, on each component that has it.
        public void SendMessage(string methodName) {
            foreach (Component component in components.ToArray()) {
                Call(component, methodName);
            }
        }

        static void Call(Component component, string methodName) {
            MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class MonoBehaviour : Component {
    }

    public class Transform {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
    }

    public struct Vector2 {
        public float x, y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator *(Vector2 v, float d) => new Vector2(v.x * d, v.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Quaternion {
    }

    public struct Color {
        public float r, g, b, a;
        public static Color red => new Color { r = 1, a = 1 };
    }

    public static class Debug {
        public static void Log(object message) {
            Console.WriteLine(message);
        }

        // No renderer here: nothing is drawn.
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) {
        }
    }

    public static class Time {
        public static float timeScale = 1;
        static Stopwatch clock = Stopwatch.StartNew();
        public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;
    }

    public class WaitForSeconds {
        public readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    public static class Application {
        // No scenes here: the level is only logged.
        public static void LoadLevel(int index) {
            Debug.Log("Load level " + index);
        }
    }

    public static class PlayerPrefs {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, int> prefs;

        static Dictionary<string, int> Prefs {
            get {
                if (prefs == null) {
                    prefs = File.Exists(file) ? File.ReadLines(file).Select(line => line.Split('=')).ToDictionary(kv => kv[0], kv => int.Parse(kv[1])) : new Dictionary<string, int>();
                }
                return prefs;
            }
        }

        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static int GetInt(string key) => Prefs.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => Prefs[key] = value;
        public static void Save() => File.WriteAllLines(file, Prefs.Select(kv => kv.Key + "=" + kv.Value));
        public static void DeleteAll() => prefs = new Dictionary<string, int>();
    }

    public class Collider2D : Component {
    }

    // A box centred on its transform.
    public class BoxCollider2D : Collider2D {
        internal static List<BoxCollider2D> all = new List<BoxCollider2D>();
        public Vector2 size = new Vector2(1, 1);

        public BoxCollider2D() {
            all.Add(this);
        }
    }

    public struct RaycastHit2D {
        public Collider2D collider;
        public float distance;
    }

    public static class Physics2D {
        // Every active box that the ray crosses within the distance, nearest first.
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance) {
            float length = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            foreach (BoxCollider2D box in BoxCollider2D.all.Where(b => b.gameObject.activeSelf)) {
                float enter = 0, exit = distance;
                Vector3 centre = box.transform.position;
                if (Slab(origin.x, direction.x / length, centre.x, box.size.x / 2, ref enter, ref exit)
                    && Slab(origin.y, direction.y / length, centre.y, box.size.y / 2, ref enter, ref exit)) {
                    hits.Add(new RaycastHit2D { collider = box, distance = enter });
                }
            }
            return hits.OrderBy(hit => hit.distance).ToArray();
        }

        // Narrows [enter, exit] to where the ray lies between the box's two sides on one axis.
        static bool Slab(float origin, float direction, float centre, float half, ref float enter, ref float exit) {
            if (direction == 0) {
                return Math.Abs(origin - centre) <= half;
            }
            float near = (centre - half - origin) / direction, far = (centre + half - origin) / direction;
            enter = Math.Max(enter, Math.Min(near, far));
            exit = Math.Min(exit, Math.Max(near, far));
            return enter <= exit;
        }
    }

    public class AudioSource : Component {
        public bool isPlaying;

        // Nothing is played here.
        public void Play() {
            isPlaying = true;
        }
    }
}

namespace UnityEngine.UI {

    public class Text : MonoBehaviour {
        public string text;
    }
}
