// Stand-in for the Unity engine, which can't be had here: only the engine members that the game's
// scripts call, and the few that the host (example/) needs to build scenes and run the frames.
// Nothing is drawn and nothing is heard: positions are local only, a Sprite or AudioClip is a blank
// placeholder named by its path, and the Animator and AudioSource print what they play.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name = string.Empty;
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        internal Object shallowCopy()
        {
            return (Object)MemberwiseClone();
        }

        /// <summary>
        /// The copy keeps the original's name, where Unity adds "(Clone)" to it.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            if (original is GameObject prefab)
            {
                return (T)(Object)prefab.copy();
            }
            Component component = original as Component;
            GameObject clone = component.gameObject.copy();
            return (T)(Object)clone.components[component.gameObject.components.IndexOf(component)];
        }

        /// <summary>
        /// Takes effect at once, so the object reads as null on the very next line; Unity destroys
        /// at the end of the current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                go.destroy();
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                component.destroyed = true;
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.keptOnLoad = true;
        }
    }

    public class GameObject : Object
    {
        // The objects of the loaded scene, children included; prefabs are not among them.
        internal static List<GameObject> live = new List<GameObject>();

        internal List<Component> components = new List<Component>();
        internal bool keptOnLoad;
        internal bool isPrefab;
        bool active = true;

        public Transform transform { get; private set; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform();
            attach(transform);
            live.Add(this);
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Calls no OnEnable or OnDisable, unlike Unity; it only runs Awake on behaviours that have
        /// newly become active.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            awakeAll();
        }

        public T GetComponent<T>() where T : class
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return new T[0];
            }
            return components.OfType<T>().Concat(transform.children.SelectMany(child => child.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            attach(component);
            awakeAll();
            return component;
        }

        // Calls the named method on every MonoBehaviour of this object, as a click does.
        public void SendMessage(string methodName)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                behaviour.call(methodName);
            }
        }

        void attach(Component component)
        {
            component.gameObject = this;
            // A component's name is copied once here, so renaming the object later leaves it
            // stale; in Unity a component's name is always its object's.
            component.name = name;
            components.Add(component);
        }

        internal IEnumerable<GameObject> hierarchy()
        {
            return new[] { this }.Concat(transform.children.ToList().SelectMany(child => child.gameObject.hierarchy()));
        }

        // Awake runs once for each behaviour, as soon as its object is active in the scene.
        internal void awakeAll()
        {
            foreach (GameObject go in hierarchy().Where(go => go.activeInHierarchy && !go.isPrefab))
            {
                foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
                {
                    behaviour.awoken = true;
                    behaviour.call("Awake");
                }
            }
        }

        internal void destroy()
        {
            if (destroyed)
            {
                return;
            }
            transform.SetParent(null);
            foreach (GameObject go in hierarchy())
            {
                go.destroyed = true;
                go.components.ForEach(component => component.destroyed = true);
                live.Remove(go);
            }
        }

        // A fresh copy of this object and its children; references inside the copy point into the copy.
        internal GameObject copy()
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = copyInto(null, map);
            // Every field is copied, private and non-serialized ones too, and only one-dimensional
            // arrays get fresh copies. Unity copies only serialized fields and gives a List field
            // its own copy, whereas here a List stays shared with the original.
            foreach (Component component in map.Values.OfType<Component>().Where(c => !(c is Transform)))
            {
                for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        field.SetValue(component, remap(field.GetValue(component), map));
                    }
                }
            }
            root.awakeAll();
            return root;
        }

        GameObject copyInto(Transform parent, Dictionary<Object, Object> map)
        {
            GameObject clone = new GameObject(name);
            clone.active = active;
            clone.transform.localPosition = transform.localPosition;
            clone.transform.localScale = transform.localScale;
            clone.transform.localEulerAngles = transform.localEulerAngles;
            clone.transform.SetParent(parent);
            map[this] = clone;
            map[transform] = clone.transform;
            foreach (Component component in components.Where(c => !(c is Transform)))
            {
                Component copied = (Component)component.shallowCopy();
                if (copied is MonoBehaviour behaviour)
                {
                    behaviour.awoken = false;
                    behaviour.started = false;
                }
                clone.attach(copied);
                map[component] = copied;
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.copyInto(clone.transform, map);
            }
            return clone;
        }

        static object remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj && map.TryGetValue(obj, out Object mapped))
            {
                return mapped;
            }
            if (value is Array array && array.Rank == 1)
            {
                Array copied = (Array)array.Clone();
                for (int i = 0; i < copied.Length; i++)
                {
                    copied.SetValue(remap(copied.GetValue(i), map), i);
                }
                return copied;
            }
            return value;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal bool awoken;
        internal bool started;

        /// <summary>
        /// Returns nothing, where Unity returns a Coroutine that StopCoroutine can take. A routine
        /// here ends only by finishing or when its object is destroyed or deactivated.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(coroutine);
            coroutine.resume();
        }

        internal void call(string methodName)
        {
            if (!methods.TryGetValue((GetType(), methodName), out MethodInfo method))
            {
                method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                methods[(GetType(), methodName)] = method;
            }
            try
            {
                method?.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }

    class Coroutine
    {
        public MonoBehaviour owner;
        public IEnumerator routine;
        int readyFrame;
        double readyTime;

        public bool ready
        {
            get { return Time.frameCount >= readyFrame && Engine.time + 1e-6 >= readyTime; }
        }

        // Runs the routine to its next yield; a yield of null waits one frame, a WaitForSeconds its time.
        public void resume()
        {
            if (!routine.MoveNext())
            {
                Engine.coroutines.Remove(this);
                return;
            }
            readyFrame = Time.frameCount + 1;
            // Any other yielded value, a nested IEnumerator included, also waits just one frame;
            // Unity would run a nested routine to its end first.
            readyTime = routine.Current is WaitForSeconds wait ? Engine.time + wait.seconds : 0;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // The host's side of the engine: it runs the frames, each one a fixed step of game time.
    public static class Engine
    {
        public const float step = 0.02f;
        internal static double time;
        internal static List<Coroutine> coroutines = new List<Coroutine>();

        public static void Frame()
        {
            Time.frameCount++;
            Time.deltaTime = step;
            time += step;
            SceneManager.loadPending();
            List<MonoBehaviour> behaviours = GameObject.live.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                if (!behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    behaviour.call("Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.destroyed && behaviour.enabled && behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.call("Update");
                }
            }
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (coroutine.owner.destroyed || !coroutine.owner.gameObject.activeInHierarchy)
                {
                    coroutines.Remove(coroutine);
                }
                else if (coroutine.ready)
                {
                    coroutine.resume();
                }
            }
        }

        // Runs frames until done() holds or the game time runs out; says whether done() held.
        public static bool RunUntil(Func<bool> done, float seconds)
        {
            for (float passed = 0; passed < seconds; passed += step)
            {
                Frame();
                if (done())
                {
                    return true;
                }
            }
            return false;
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 localEulerAngles;
        internal List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        /// <summary>
        /// Local position, scale and angles stay as they are, so the object moves with its new
        /// parent; Unity's SetParent keeps the world position by default and changes the local
        /// values instead.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public void Translate(Vector3 translation)
        {
            Translate(translation, Space.Self);
        }

        // Space.Self moves along the object's own axes, rotated by its Euler angles (Z, then X, then Y).
        public void Translate(Vector3 translation, Space relativeTo)
        {
            // Space.World adds the vector to the local position, which matches Unity only while
            // every parent is unscaled and unrotated.
            if (relativeTo == Space.Self)
            {
                translation = rotate(rotate(rotate(translation, 0, 1, localEulerAngles.z), 1, 2, localEulerAngles.x), 2, 0, localEulerAngles.y);
            }
            localPosition += translation;
        }

        static Vector3 rotate(Vector3 v, int from, int to, float degrees)
        {
            double radians = degrees * Math.PI / 180;
            float[] axes = { v.x, v.y, v.z };
            float a = axes[from], b = axes[to];
            axes[from] = (float)(a * Math.Cos(radians) - b * Math.Sin(radians));
            axes[to] = (float)(a * Math.Sin(radians) + b * Math.Cos(radians));
            return new Vector3(axes[0], axes[1], axes[2]);
        }
    }

    public enum Space
    {
        World,
        Self
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        public static Vector3 forward
        {
            get { return new Vector3(0, 0, 1); }
        }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y + z * z); }
        }

        public Vector3 normalized
        {
            get { return magnitude > 1e-5f ? this * (1 / magnitude) : zero; }
        }

        public void Scale(Vector3 scale)
        {
            x *= scale.x;
            y *= scale.y;
            z *= scale.z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        // The upper bound is excluded; min is returned when max is not above it.
        public static int Range(int min, int max)
        {
            return max > min ? generator.Next(min, max) : min;
        }

        public static float Range(float min, float max)
        {
            // Never returns max, since NextDouble stays below 1; Unity's float Range can return
            // either bound.
            return min + (float)generator.NextDouble() * (max - min);
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static int frameCount;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Resources
    {
        static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        // The host registers each prefab by its path; it leaves the scene and is only copied from then on.
        public static void Register(string path, GameObject prefab)
        {
            foreach (GameObject go in prefab.hierarchy())
            {
                go.isPrefab = true;
                GameObject.live.Remove(go);
            }
            prefabs[path] = prefab;
        }

        public static T Load<T>(string path) where T : Object
        {
            // A Sprite or AudioClip comes back for any path, even one with nothing behind it,
            // where Unity returns null.
            if (typeof(T) == typeof(Sprite) || typeof(T) == typeof(AudioClip))
            {
                T placeholder = (T)Activator.CreateInstance(typeof(T));
                placeholder.name = path;
                return placeholder;
            }
            if (!prefabs.TryGetValue(path, out GameObject prefab))
            {
                return null;
            }
            return prefab as T ?? prefab.GetComponent<T>();
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Collider2D : Behaviour
    {
    }

    public class Animator : Behaviour
    {
        public void Play(string stateName)
        {
            Console.WriteLine("[anim] " + name + ": " + stateName);
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;

        public void Play()
        {
            Console.WriteLine("[sound] " + (loop ? "loops " : "plays ") + clip.name);
        }

        /// <summary>
        /// Reads clip.name, so Play or Stop on a source with no clip, or PlayOneShot with null,
        /// throws here, where Unity raises no exception.
        /// </summary>
        public void Stop()
        {
            Console.WriteLine("[sound] stops " + clip.name);
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            Console.WriteLine("[sound] plays " + oneShot.name);
        }
    }

    // Kept in the file that the environment variable PLAYERPREFS_FILE names (PlayerPrefs.txt in
    // the working folder when it is unset), one key=value a line, written at every change.
    public static class PlayerPrefs
    {
        static string path
        {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt"; }
        }

        static Dictionary<string, string> read()
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            if (File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path).Where(l => l.Contains('=')))
                {
                    values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
                }
            }
            return values;
        }

        static void write(string key, string value)
        {
            Dictionary<string, string> values = read();
            values[key] = value;
            File.WriteAllLines(path, values.Select(pair => pair.Key + "=" + pair.Value));
        }

        public static void SetInt(string key, int value)
        {
            write(key, value.ToString());
        }

        /// <summary>
        /// Any stored text that parses as a number counts, so a value set with SetString("5") reads
        /// back as 5; Unity keeps ints and strings apart and would give the default.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0)
        {
            return read().TryGetValue(key, out string value) && int.TryParse(value, out int number) ? number : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            write(key, value);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return read().TryGetValue(key, out string value) ? value : defaultValue;
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class ContextMenuAttribute : Attribute
    {
        public string menuItem;

        public ContextMenuAttribute(string itemName)
        {
            menuItem = itemName;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string active = string.Empty;
        static string pending;

        // The host registers how each scene is built.
        public static void Register(string sceneName, Action build)
        {
            builders[sceneName] = build;
        }

        // As in Unity, the scene changes at the start of the next frame.
        public static void LoadScene(string sceneName)
        {
            // An unknown scene throws here; Unity logs an error and stays in the current scene.
            if (!builders.ContainsKey(sceneName))
            {
                throw new ArgumentException("Scene '" + sceneName + "' is not in the build");
            }
            pending = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = active };
        }

        internal static void loadPending()
        {
            if (pending == null)
            {
                return;
            }
            foreach (GameObject go in GameObject.live.Where(go => go.transform.parent == null && !go.keptOnLoad).ToList())
            {
                go.destroy();
            }
            active = pending;
            pending = null;
            Console.WriteLine("[scene] " + active);
            builders[active]();
        }
    }
}
