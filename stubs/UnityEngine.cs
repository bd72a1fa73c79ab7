// Stand-in for the Unity engine's core (UnityEngine): objects, components, scripts with their
// messages found by name, coroutines and the frame loop. It is not the engine, only what the
// game's scripts call. Host plays the part of the player that runs the engine: it registers and
// loads levels, runs frames and holds keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        /// <summary>
        /// Only a GameObject is destroyed here, and at once. A component passed in is ignored,
        /// whereas Unity removes it, and Unity also puts off destruction until the end of the
        /// frame.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (o is GameObject g) Host.Destroy(g);
        }

        /// <summary>
        /// Only a GameObject can be copied: given a component, the copy step gets null and throws,
        /// whereas Unity copies the component's object and returns the copied component.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var copy = Host.Copy(original as GameObject, null);
            copy.name += "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Host.EnableActive(copy.GetComponentsInChildren<MonoBehaviour>());
            return copy as T;
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Any string is accepted as a tag in this stub, whereas Unity throws when a tag is set
        /// that the project does not define.
        /// </summary>
        public string tag = "Untagged";
        public bool activeSelf = true;
        public readonly Transform transform = new Transform();
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            Attach(transform);
            Host.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb) Host.scripts.Add(mb);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            Attach(c);
            if (c is MonoBehaviour mb && !Host.loading && activeInHierarchy) Host.Enable(mb);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Inactive children are included here, unlike Unity's GetComponentsInChildren, which
        /// leaves them out unless asked to include them.
        /// </summary>
        public T[] GetComponentsInChildren<T>() =>
            components.OfType<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();

        public void SetActive(bool on)
        {
            if (activeSelf == on) return;
            if (!on)
                foreach (var mb in GetComponentsInChildren<MonoBehaviour>().Where(m => m.state == 2))
                {
                    mb.state = 1;
                    Host.Call(mb, "OnDisable");
                }
            activeSelf = on;
            if (on && !Host.loading) Host.EnableActive(GetComponentsInChildren<MonoBehaviour>());
        }

        /// <summary>Calls the method on every script of this object that has it.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            var receivers = components.OfType<MonoBehaviour>().Where(m => Host.Method(m, methodName) != null).ToList();
            if (receivers.Count == 0) Debug.Log("SendMessage " + methodName + " has no receiver!");
            foreach (var mb in receivers) Host.Call(mb, methodName, value);
        }

        /// <summary>
        /// Only a plain name is matched here, whereas Unity's Find also accepts a path with
        /// slashes.
        /// </summary>
        public static GameObject Find(string name) => Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>
        /// An undefined tag gives an empty array here, where Unity throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        internal Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal int state; // 0 new, 1 awake (or disabled), 2 enabled
        internal bool started;

        public static void print(object message) => Debug.Log(message);

        /// <summary>
        /// Returns nothing here, whereas Unity returns a Coroutine handle.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Host.StartRoutine(routine, this);

        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Host.Call(this, methodName));
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        /// <summary>Setting the parent keeps the world position and rotation, as SetParent does.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;
        public Vector3 TransformDirection(Vector3 v) => rotation * v;
        public Vector3 InverseTransformDirection(Vector3 v) => Quaternion.Inverse(rotation) * v;
    }

    /// <summary>
    /// The player's side of the engine: levels, the frame loop, held keys, contacts held between
    /// bodies, and the lists that the stand-in keeps of objects, scripts and coroutines.
    /// </summary>
    public static class Host
    {
        public const float step = 0.02f; // one frame of real time, and the physics step
        public static bool quitting;
        internal static bool loading;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(GameObject body, Collision collision)> contacts = new List<(GameObject, Collision)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static double clock, physicsDue;
        static int frame;

        class Routine
        {
            public IEnumerator body;
            public MonoBehaviour owner;
            public double until;
            public int frame;
        }

        public static void Register(string level, Action build) => levels[level] = build;

        /// <summary>Unloads every object, then builds the level: all fields are set before any Awake.</summary>
        public static void Load(string level)
        {
            foreach (var g in objects.Where(g => g.transform.parent == null).ToList()) Destroy(g);
            Application.loadedLevelName = level;
            if (!levels.TryGetValue(level, out var build))
            {
                Debug.Log("Level '" + level + "' is not part of this code");
                return;
            }
            loading = true;
            try { build(); }
            finally { loading = false; }
            EnableActive(scripts.ToList());
        }

        /// <summary>Wakes and enables those of the scripts whose objects are active.</summary>
        internal static void EnableActive(IEnumerable<MonoBehaviour> all)
        {
            foreach (var mb in all)
                if (mb.gameObject.activeInHierarchy) Enable(mb);
        }

        public static void Hold(KeyCode key) => keys.Add(key);
        public static void Release(KeyCode key) => keys.Remove(key);

        /// <summary>The body touches another object: OnCollisionEnter, then OnCollisionStay each physics step while the seconds run.</summary>
        public static void Rest(GameObject body, Collision collision, float seconds)
        {
            body.SendMessage("OnCollisionEnter", collision);
            var contact = (body, collision);
            contacts.Add(contact);
            Run(seconds);
            contacts.Remove(contact);
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / step); i++) Frame();
        }

        static void Frame()
        {
            frame++;
            Time.unscaledDeltaTime = step;
            Time.deltaTime = step * Time.timeScale;
            clock += Time.deltaTime;
            Time.time = (float)clock;
            foreach (var mb in scripts.Where(m => m.state == 2 && !m.started).ToList())
            {
                mb.started = true;
                if (Call(mb, "Start") is IEnumerator e) mb.StartCoroutine(e);
            }
            for (; physicsDue + Time.fixedDeltaTime <= clock + 1e-6; physicsDue += Time.fixedDeltaTime)
            {
                Send("FixedUpdate");
                foreach (var body in objects.SelectMany(g => g.components.OfType<Rigidbody>()).ToList()) body.Step();
                foreach (var (body, collision) in contacts.ToList()) body.SendMessage("OnCollisionStay", collision);
            }
            Send("Update");
            foreach (var r in routines.ToList())
            {
                if (r.owner != null && (r.owner.state != 2 || r.owner.destroyed)) routines.Remove(r);
                else if (r.frame < frame && clock >= r.until - 1e-6) Resume(r);
            }
        }

        static void Send(string message)
        {
            foreach (var mb in scripts.ToList())
                if (mb.state == 2 && !mb.destroyed) Call(mb, message);
        }

        internal static MethodInfo Method(MonoBehaviour mb, string name)
        {
            var key = (mb.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = mb.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m;
        }

        /// <summary>Calls a script's message; what it throws is printed and the frame goes on, as in the engine.</summary>
        internal static object Call(MonoBehaviour mb, string name, object arg = null)
        {
            var m = Method(mb, name);
            try
            {
                return m?.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        static void Report(Exception e) => Debug.Log(e.GetType().Name + ": " + e.Message + " (in " + e.TargetSite?.DeclaringType?.Name + "." + e.TargetSite?.Name + ")");

        internal static void Enable(MonoBehaviour mb)
        {
            if (mb.state == 2 || mb.destroyed) return;
            if (mb.state == 0)
            {
                mb.state = 1;
                Call(mb, "Awake");
                if (mb.destroyed) return;
            }
            mb.state = 2;
            Call(mb, "OnEnable");
        }

        /// <summary>Runs a coroutine to its first yield; an owner that is destroyed or disabled ends it.</summary>
        public static void StartRoutine(IEnumerator body, MonoBehaviour owner = null)
        {
            if (body == null) return;
            var r = new Routine { body = body, owner = owner };
            routines.Add(r);
            Resume(r);
        }

        static void Resume(Routine r)
        {
            r.frame = frame;
            try
            {
                if (!r.body.MoveNext()) routines.Remove(r);
                else r.until = clock + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
            }
            catch (Exception e)
            {
                Report(e);
                routines.Remove(r);
            }
        }

        internal static void Destroy(GameObject g)
        {
            var all = g.GetComponentsInChildren<Component>();
            foreach (var mb in all.OfType<MonoBehaviour>())
            {
                if (mb.state == 2) Call(mb, "OnDisable");
                if (mb.state > 0) Call(mb, "OnDestroy");
            }
            foreach (var c in all)
            {
                c.destroyed = c.gameObject.destroyed = true;
                objects.Remove(c.gameObject);
                if (c is MonoBehaviour mb) scripts.Remove(mb);
            }
            g.transform.parent?.children.Remove(g.transform);
        }

        /// <summary>A copy of the object and its children, with copies of their components.</summary>
        internal static GameObject Copy(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                var clone = c.Clone();
                if (clone is MonoBehaviour mb)
                {
                    mb.state = 0;
                    mb.started = false;
                }
                copy.Attach(clone);
            }
            foreach (var child in original.transform.children) Copy(child.gameObject, copy.transform);
            return copy;
        }
    }
}
