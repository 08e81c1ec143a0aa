// Stand-in for the Unity engine: objects, components and the player loop that calls the scripts' messages.
// Plain: no physics simulation and no rendering; the host (example/) builds the scenes and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Only a null reference reads as false in this stub; in Unity a destroyed object also
        /// reads as false, while here an object stays true after Destroy.
        /// </summary>
        public static implicit operator bool(Object o) => (object)o != null;

        public static GameObject Instantiate(GameObject original) => Copy(original);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = Copy(original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>
        /// Only a GameObject can be destroyed in this stub, and a component gives an invalid cast,
        /// whereas Unity removes just that component.
        /// </summary>
        public static void Destroy(Object obj) => PlayerLoop.destroyed.Add((GameObject)obj);

        // The copy's references into its own hierarchy point at the copy's own objects.
        static GameObject Copy(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var root = Copy(original, map);
            foreach (var c in map.Values.OfType<Component>())
                for (var t = c.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out var mine))
                            f.SetValue(c, mine);
            root.name += "(Clone)";
            return root;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
        {
            var go = new GameObject(original.name) { tag = original.tag, active = original.active };
            map[original] = go;
            go.components.Clear();
            foreach (var c in original.components)
            {
                var copy = (Component)c.MemberwiseClone();
                copy.gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            go.transform.children = new List<Transform>();
            foreach (var child in original.transform.children)
                Copy(child.gameObject, map).transform.SetParent(go.transform);
            return go;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>() where T : Component
        {
            for (var t = transform; t; t = t.parent)
                if (t.gameObject.GetComponent<T>() is T found)
                    return found;
            return null;
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            PlayerLoop.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (!transform.parent || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => active = value;
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        // Calls the method on every script of the object, private ones too, as Unity does.
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            var args = value == null ? new object[0] : new[] { value };
            if (GetComponents<MonoBehaviour>().Count(m => PlayerLoop.Call(m, methodName, args)) == 0 && options == SendMessageOptions.RequireReceiver)
                Console.WriteLine("SendMessage " + methodName + " has no receiver on " + name);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        // The objects that turn stand at the root, so their local rotation is their rotation.
        public Quaternion localRotation { get => rotation; set => rotation = value; }
        public Transform parent { get; private set; }
        internal List<Transform> children = new List<Transform>();

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }

        public Transform Find(string n) => children.Find(c => c.gameObject.name == n);
    }

    public class MonoBehaviour : Component
    {
        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            PlayerLoop.timers.Add(new PlayerLoop.Timer { target = this, method = methodName, due = PlayerLoop.time + time, repeat = repeatRate });

        public void CancelInvoke(string methodName) =>
            PlayerLoop.timers.RemoveAll(t => t.target == this && t.method == methodName);

        /// <summary>
        /// The routine's first step waits for the timers of the next Frame, whereas Unity runs it
        /// at once up to its first yield; this stub also returns nothing, unlike Unity's Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) =>
            PlayerLoop.timers.Add(new PlayerLoop.Timer { target = this, routine = routine, due = PlayerLoop.time });
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    // The engine's part that Unity keeps to itself: the scene's objects and the frames that call their scripts.
    public static class PlayerLoop
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        internal static readonly List<Timer> timers = new List<Timer>();
        static readonly HashSet<Component> awoken = new HashSet<Component>(), started = new HashSet<Component>();
        internal static string sceneToLoad;
        internal static double time;

        internal class Timer
        {
            public MonoBehaviour target;
            public string method;
            public IEnumerator routine;
            public double due;
            public float repeat;
        }

        public static void Load(string scene)
        {
            objects.Clear();
            timers.Clear();
            awoken.Clear();
            started.Clear();
            Console.WriteLine("scene: " + scene);
            scenes[scene]();
        }

        public static void Frame()
        {
            GUI.labels.Clear();
            // Awake and Start of new objects, instantiated ones included, wait for the next frame
            // in this stub, whereas Unity calls Awake as the object is created.
            Send("Awake", c => awoken.Add(c));
            Send("Start", c => awoken.Contains(c) && started.Add(c));
            Send("Update", started.Contains);
            Time.frameCount++;
            // Advances a fixed 1/60 second each frame, not wall-clock time as Unity's
            // realtimeSinceStartup does.
            Time.realtimeSinceStartup += 1 / 60f;
            time += Time.timeScale / 60.0;
            foreach (var t in timers.Where(t => t.due <= time).ToList())
                if (timers.Contains(t))
                    Run(t);
            Send("OnGUI", started.Contains);
            foreach (var go in destroyed)
                Remove(go);
            destroyed.Clear();
            Input.mouseButton0 = false;
            Input.keyDown = KeyCode.None;
            if (sceneToLoad != null)
            {
                var scene = sceneToLoad;
                sceneToLoad = null;
                Load(scene);
            }
        }

        static void Send(string message, Func<Component, bool> when)
        {
            foreach (var m in objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList())
                if (m.gameObject.activeInHierarchy && when(m))
                    Call(m, message);
        }

        static void Run(Timer t)
        {
            if (t.routine == null)
            {
                Call(t.target, t.method);
                t.due += t.repeat;
                if (t.repeat == 0)
                    timers.Remove(t);
            }
            else if (t.routine.MoveNext())
                t.due = time + ((t.routine.Current as WaitForSeconds)?.seconds ?? 0);
            else
                timers.Remove(t);
        }

        static void Remove(GameObject go)
        {
            foreach (var child in go.transform.children)
                Remove(child.gameObject);
            objects.Remove(go);
            // No OnDestroy message is sent when an object is removed in this stub, unlike Unity.
            timers.RemoveAll(t => t.target.gameObject == go);
        }

        // Calls a script's method by name, private ones too; an error in it is printed, as Unity's console does.
        internal static bool Call(MonoBehaviour m, string name, params object[] args)
        {
            var method = m.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args.Select(a => a.GetType()).ToArray(), null);
            try
            {
                method?.Invoke(m, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine("error: " + e.InnerException);
            }
            return method != null;
        }
    }
}
