// A stand-in of the Unity engine: objects, components, messages, coroutines and frames, with only
// what src/ calls and what the host's part (example/ and tests/) needs. Not Unity itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var copy = (GameObject)original.MemberwiseClone();
            copy.components = ((GameObject)original).components.Select(c =>
            {
                var k = (Component)c.MemberwiseClone();
                k.gameObject = copy;
                return k;
            }).ToList();
            copy.transform.position = position;
            Engine.scene.Add(copy);
            return copy;
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            double at = Engine.time + t;
            Engine.destroys[obj] = Engine.destroys.TryGetValue(obj, out var was) ? Math.Min(was, at) : at;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;

        public GameObject()
        {
            AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public Transform transform => GetComponent<Transform>();
        public GameObject gameObject => this;
        /// <summary>
        /// SetActive only sets the flag here; Unity would also send OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// No Awake is sent here, unlike Unity, which calls Awake at once on an active object; this
        /// stub sends only Start, in the next frame.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        /// <summary>
        /// The message reaches inactive objects too, and nothing is reported when no script has the
        /// method, unlike Unity, which skips inactive objects and logs an error when there is no
        /// receiver.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
                Engine.Send(b, methodName, value);
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.scene.Where(g => g.activeSelf && g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;

        public void Translate(float x, float y, float z) =>
            position = new Vector3(position.x + x, position.y + y, position.z + z);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Engine.Step(new Engine.Routine { owner = this, body = routine });
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class HideInInspectorAttribute : Attribute { }

    /// <summary>
    /// The host's part of the engine: the scene's objects, frames, prefabs and level loads.
    /// </summary>
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double due;
            public int frame;
        }

        internal static List<GameObject> scene = new List<GameObject>();
        internal static Dictionary<Object, double> destroys = new Dictionary<Object, double>();
        static List<Routine> routines = new List<Routine>();
        static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        internal static double time;
        static int frame;

        /// <summary>Called with the level's name once a load has cleared the scene, to lay it out.</summary>
        public static Action<string> levelLoaded;

        /// <summary>Takes the object out of the scene as a prefab asset, for Instantiate to copy.</summary>
        public static GameObject Prefab(GameObject asset)
        {
            scene.Remove(asset);
            return asset;
        }

        /// <summary>Runs one frame of deltaTime seconds.</summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            frame++;
            GUI.boxes.Clear();
            // A frame here sends only Start, Update and OnGUI and steps coroutines; unlike Unity,
            // it runs no FixedUpdate, LateUpdate or physics.
            var live = scene.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            bool Live(MonoBehaviour b) => b.enabled && b.gameObject.activeSelf;
            foreach (var b in live)
                if (Live(b) && started.Add(b))
                    Send(b, "Start", null);
            foreach (var b in live)
                if (Live(b))
                    Send(b, "Update", null);
            foreach (var r in routines.ToList())
                if (r.due <= time && r.frame < frame && routines.Remove(r))
                    Step(r);
            foreach (var b in live)
                if (Live(b))
                    Send(b, "OnGUI", null);

            foreach (var obj in destroys.Where(d => d.Value <= time).Select(d => d.Key).ToList())
            {
                destroys.Remove(obj);
                if (obj is GameObject g)
                    scene.Remove(g);
                else if (obj is Component c)
                    c.gameObject.components.Remove(c);
                routines.RemoveAll(r => r.owner == obj || r.owner.gameObject == obj);
            }

            if (Application.next != null)
            {
                scene.Clear();
                destroys.Clear();
                routines.Clear();
                started.Clear();
                Application.Load(Application.next);
                levelLoaded?.Invoke(Application.loadedLevelName);
            }
        }

        internal static void Send(MonoBehaviour b, string name, object value)
        {
            var m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        internal static void Step(Routine r)
        {
            try
            {
                if (!r.body.MoveNext())
                    return;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                return;
            }
            r.due = time + ((r.body.Current as WaitForSeconds)?.seconds ?? 0f);
            r.frame = frame;
            routines.Add(r);
        }
    }
}
