// Stand-in for the Unity engine (UnityEngine): the members that src/ calls, plus Scene, which does
// the engine's part for a host (one scene's objects, the frame loop, quit). Nothing is rendered.
// Screen-to-world mapping: a Camera looks straight down (-y) from its position, and screen pixel
// (sx, sy) lies over world x = camera.x + (sx - 320) / 50, z = camera.z + (sy - 568) / 50.
// A Collider is a sphere of its radius around its object's position.
// Rotations are kept as Euler angles in degrees, applied z, then x, then y.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeFieldAttribute : Attribute
    {
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3 (float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 forward => new Vector3 (0, 0, 1);

        public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);

        public static float Dot (Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

        public override string ToString () => string.Format (CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler (float x, float y, float z) => new Quaternion { eulerAngles = new Vector3 (x, y, z) };

        public static Vector3 operator * (Quaternion q, Vector3 v)
        {
            float r = MathF.PI / 180, z = q.eulerAngles.z * r, x = q.eulerAngles.x * r, y = q.eulerAngles.y * r;
            v = new Vector3 (v.x * MathF.Cos (z) - v.y * MathF.Sin (z), v.x * MathF.Sin (z) + v.y * MathF.Cos (z), v.z);
            v = new Vector3 (v.x, v.y * MathF.Cos (x) - v.z * MathF.Sin (x), v.y * MathF.Sin (x) + v.z * MathF.Cos (x));
            return new Vector3 (v.x * MathF.Cos (y) + v.z * MathF.Sin (y), v.y, v.z * MathF.Cos (y) - v.x * MathF.Sin (y));
        }
    }

    public static class Mathf
    {
        public static float Abs (float f) => Math.Abs (f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random ();

        public static int Range (int min, int max) => max <= min ? min : random.Next (min, max);

        /// <summary>
        /// NextDouble stays below 1, so this never returns max, whereas Unity's float Range
        /// includes max.
        /// </summary>
        public static float Range (float min, float max) => min + (float)random.NextDouble () * (max - min);
    }

    public static class Time
    {
        public static float time, deltaTime;
    }

    public static class Debug
    {
        public static void Log (object message) => Console.WriteLine (message);
    }

    public enum SystemLanguage
    {
        English,
        Japanese
    }

    public static class Application
    {
        /// <summary>
        /// Stored but ignored by this stub, whose frames are always 1/60 s apart.
        /// </summary>
        public static int targetFrameRate;

        /// <summary>
        /// Only Japanese or English can come back here, chosen from the current UI culture, whereas
        /// Unity reports the device's language out of many values.
        /// </summary>
        public static SystemLanguage systemLanguage => CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ja" ? SystemLanguage.Japanese : SystemLanguage.English;

        public static void OpenURL (string url) => Console.WriteLine ("OpenURL: " + url);
    }

    public class WWW
    {
        public static string EscapeURL (string s) => System.Net.WebUtility.UrlEncode (s);
    }

    /// <summary>The host sets these; the frame loop clears the button after one frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseButtonDown;

        public static bool GetMouseButtonDown (int button) => button == 0 && mouseButtonDown;
    }

    /// <summary>Kept as key=value lines in the file at path (env PLAYERPREFS, else playerprefs.prefs here),
    /// written by Save, which the frame loop calls after each frame and on quit.</summary>
    public static class PlayerPrefs
    {
        public static string path = Environment.GetEnvironmentVariable ("PLAYERPREFS") ?? "playerprefs.prefs";
        static string loaded;
        static bool changed;
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values ()
        {
            if (loaded != path) {
                loaded = path;
                values = File.Exists (path) ? File.ReadAllLines (path).Select (l => l.Split ('=')).ToDictionary (p => p [0], p => int.Parse (p [1])) : new Dictionary<string, int> ();
            }
            return values;
        }

        public static int GetInt (string key, int defaultValue = 0) => Values ().TryGetValue (key, out var v) ? v : defaultValue;

        public static void SetInt (string key, int value)
        {
            Values () [key] = value;
            changed = true;
        }

        public static void Save ()
        {
            if (changed) {
                File.WriteAllLines (loaded, values.Select (p => p.Key + "=" + p.Value));
                changed = false;
            }
        }
    }

    public static class Resources
    {
        public static readonly Dictionary<string, Object> assets = new Dictionary<string, Object> ();

        public static Object Load (string path) => assets.TryGetValue (path, out var o) ? o : null;

        /// <summary>A sprite with no art is a blank placeholder carrying its path as name.</summary>
        public static T Load<T> (string path) where T : Object => Load (path) as T ?? (typeof(T) == typeof(Sprite) ? (T)(Object)new Sprite { name = path } : null);
    }

    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>Clones the whole hierarchy into the scene; references inside it point to the clones.</summary>
        public static T Instantiate<T> (T original) where T : Object
        {
            var map = new Dictionary<Object, Object> ();
            Tree (original is Component k ? k.gameObject : original as GameObject, null, map).name += "(Clone)";
            foreach (var o in map.Values) {
                for (var t = o.GetType (); t != typeof(Object); t = t.BaseType) {
                    foreach (var f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        if (f.GetValue (o) is Object v && map.TryGetValue (v, out var n)) {
                            f.SetValue (o, n);
                        }
                    }
                }
            }
            return (T)map [original];
        }

        public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var clone = Instantiate (original);
            var t = clone is Component c ? c.transform : (clone as GameObject).transform;
            t.position = position;
            t.rotation = rotation;
            return clone;
        }

        static GameObject Tree (GameObject g, Transform parent, Dictionary<Object, Object> map)
        {
            var c = (GameObject)g.MemberwiseClone ();
            map [g] = c;
            c.components = g.components.ConvertAll (k => {
                var n = (Component)k.MemberwiseClone ();
                if (n is MonoBehaviour m) {
                    m.started = false;
                }
                return (Component)(map [k] = n);
            });
            c.transform.children = new List<Transform> ();
            c.transform.parent = parent;
            parent?.children.Add (c.transform);
            Scene.objects.Add (c);
            foreach (var child in g.transform.children) {
                Tree (child.gameObject, c.transform, map);
            }
            return c;
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true;
        internal List<Component> components = new List<Component> ();

        public GameObject (string name, params Type[] components)
        {
            this.name = name;
            AddComponent (typeof(Transform));
            foreach (var type in components) {
                AddComponent (type);
            }
            Scene.objects.Add (this);
        }

        public Transform transform => (Transform)components [0];

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>A Transform type replaces the object's transform.</summary>
        public Component AddComponent (Type type)
        {
            var c = (Component)Activator.CreateInstance (type, true);
            c.gameObject = this;
            if (c is Transform && components.Count > 0) {
                components [0] = c;
            } else {
                components.Add (c);
            }
            return c;
        }

        public void SetActive (bool value) => active = value;

        public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

        public T GetComponentInChildren<T> () where T : class => GetComponent<T> () ?? transform.children.Select (c => c.gameObject.GetComponentInChildren<T> ()).FirstOrDefault (c => c != null);

        /// <summary>Calls the method, public or private, on every script of the object.</summary>
        public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            var received = false;
            foreach (var c in components.OfType<MonoBehaviour> ().ToList ()) {
                received |= Scene.Call (c, methodName, value);
            }
            if (!received && options == SendMessageOptions.RequireReceiver) {
                Console.WriteLine ("SendMessage " + methodName + " has no receiver!");
            }
        }

        /// <summary>Finds an active scene object by name, or by path ("tim1/Text": Text whose parent is tim1).</summary>
        public static GameObject Find (string name)
        {
            var parts = name.Split ('/');
            return Scene.objects.FirstOrDefault (g => g.activeInHierarchy && Matches (g.transform, parts));
        }

        static bool Matches (Transform t, string[] parts)
        {
            for (var i = parts.Length - 1; i >= 0; i--, t = t.parent) {
                if (t == null || t.gameObject.name != parts [i]) {
                    return false;
                }
            }
            return true;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T> () => gameObject.GetComponent<T> ();

        public T GetComponentInChildren<T> () where T : class => gameObject.GetComponentInChildren<T> ();
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print (object message) => Console.WriteLine (message);
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform> ();
        public Vector3 localPosition;
        public Quaternion rotation;

        public Transform parent { get; internal set; }

        public Vector3 position {
            // Adds the parent's position alone, ignoring any parent rotation or scale that Unity
            // would apply.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 forward => rotation * Vector3.forward;

        public void SetParent (Transform p, bool worldPositionStays = true)
        {
            var world = position;
            parent?.children.Remove (this);
            parent = p;
            p?.children.Add (this);
            if (worldPositionStays) {
                position = world;
            }
        }

        public void LookAt (Vector3 target)
        {
            var d = target - position;
            rotation = Quaternion.Euler (MathF.Atan2 (-d.y, MathF.Sqrt (d.x * d.x + d.z * d.z)) * 180 / MathF.PI, MathF.Atan2 (d.x, d.z) * 180 / MathF.PI, 0);
        }

        /// <summary>Moves in the object's own space, as Unity does by default.</summary>
        public void Translate (Vector3 translation) => position += rotation * translation;

        /// <summary>
        /// Adding Euler angles matches Unity's self-space rotation only in simple cases, such as a
        /// turn about y on an object with no x or z tilt.
        /// </summary>
        public void Rotate (float x, float y, float z) => rotation.eulerAngles += new Vector3 (x, y, z);
    }

    public class RectTransform : Transform
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play () => Console.WriteLine ("sound: " + (clip != null ? clip.name : name));
    }

    public class ParticleSystem : Component
    {
        public void Play () => Console.WriteLine ("particles: " + name);
    }

    /// <summary>Prints a state when it starts; playing the state already playing goes on with it.</summary>
    public class Animator : Behaviour
    {
        string state;

        public void Play (string stateName)
        {
            if (stateName != state) {
                Console.WriteLine ("cat " + name + ": " + stateName);
            }
            state = stateName;
        }
    }

    public class Collider : Component
    {
        public float radius = 0.5f;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
    }

    public struct RaycastHit
    {
        public Transform transform;
        public float distance;
    }

    public class Camera : Behaviour
    {
        public static Camera main => Scene.objects.Where (g => g.activeInHierarchy && g.tag == "MainCamera").Select (g => g.GetComponent<Camera> ()).FirstOrDefault (c => c != null);

        public Ray ScreenPointToRay (Vector3 p)
        {
            var c = transform.position;
            return new Ray { origin = new Vector3 (c.x + (p.x - 320) / 50, c.y, c.z + (p.y - 568) / 50), direction = new Vector3 (0, -1, 0) };
        }

        public Vector3 WorldToScreenPoint (Vector3 w)
        {
            var c = transform.position;
            return new Vector3 ((w.x - c.x) * 50 + 320, (w.z - c.z) * 50 + 568, c.y - w.y);
        }
    }

    public static class Physics
    {
        /// <summary>The nearest collider whose sphere the ray enters within maxDistance.</summary>
        public static bool Raycast (Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            foreach (var c in Scene.objects.Where (g => g.activeInHierarchy).Select (g => g.GetComponent<Collider> ()).Where (c => c != null)) {
                var o = c.transform.position - ray.origin;
                float along = Vector3.Dot (o, ray.direction), off = Vector3.Dot (o, o) - along * along;
                if (off > c.radius * c.radius) {
                    continue;
                }
                var enter = along - MathF.Sqrt (c.radius * c.radius - off);
                if (enter >= 0 && enter <= maxDistance && (hit.transform == null || enter < hit.distance)) {
                    hit = new RaycastHit { transform = c.transform, distance = enter };
                }
            }
            return hit.transform != null;
        }
    }

    /// <summary>The engine's part: the one scene's objects (prefabs kept out) and its frame loop at 60 frames a second.</summary>
    public static class Scene
    {
        public static readonly List<GameObject> objects = new List<GameObject> ();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
        static long frames;

        public static void Clear ()
        {
            objects.Clear ();
            Resources.assets.Clear ();
            frames = 0;
            Time.time = 0;
            Input.mouseButtonDown = false;
        }

        /// <summary>Takes the object and its children out of the scene, as an asset.</summary>
        public static GameObject Prefab (GameObject g)
        {
            objects.Remove (g);
            foreach (var c in g.transform.children) {
                Prefab (c.gameObject);
            }
            return g;
        }

        /// <summary>Start once for scripts not yet started, then FixedUpdate and Update for all.</summary>
        public static void Frame ()
        {
            frames++;
            // The time step is fixed, and FixedUpdate runs exactly once per frame, unlike Unity,
            // which varies deltaTime and may run FixedUpdate zero or several times in a frame.
            Time.deltaTime = 1f / 60;
            Time.time = frames / 60f;
            var live = objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components).OfType<MonoBehaviour> ().ToList ();
            foreach (var m in live.Where (m => !m.started)) {
                m.started = true;
                Call (m, "Start");
            }
            foreach (var m in live) {
                Call (m, "FixedUpdate");
            }
            foreach (var m in live) {
                Call (m, "Update");
            }
            Input.mouseButtonDown = false;
            PlayerPrefs.Save ();
        }

        public static void Quit ()
        {
            foreach (var g in objects.ToList ()) {
                g.SendMessage ("OnApplicationQuit", null, SendMessageOptions.DontRequireReceiver);
            }
            PlayerPrefs.Save ();
        }

        /// <summary>Calls a script's method by name, public or private; an exception is logged and play goes on.</summary>
        internal static bool Call (MonoBehaviour m, string name, object arg = null)
        {
            var key = (m.GetType (), name);
            if (!methods.TryGetValue (key, out var method)) {
                methods [key] = method = m.GetType ().GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            if (method == null) {
                return false;
            }
            try {
                method.Invoke (m, method.GetParameters ().Length == 0 ? null : new[] { arg });
            } catch (TargetInvocationException e) {
                Console.Error.WriteLine (e.InnerException);
            }
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class Button : MonoBehaviour
    {
    }
}
