// Stand-in for the Unity engine (UnityEngine): objects, hierarchy, messages, the frame clock and coroutines.
// Not Unity: a plain frame loop that does the engine's part for the scripts; nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        public virtual string name { get; set; }

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && !this;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Copy(original, parent, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Engine.Copy(original, null, (position, rotation));

        public static T[] FindObjectsOfType<T>() where T : Object =>
            GameObject.InSceneActive.SelectMany(o => o.components).OfType<T>().ToArray();

        public static void Destroy(Object obj, float t = 0)
        {
            // With no delay the object is destroyed at once, before the caller's next line runs,
            // so a test such as if (obj) turns false straight away. Unity always holds destruction
            // until after the current Update loop.
            if (t > 0) Engine.destroyLater.Add((obj, Engine.time + t));
            else Engine.DestroyNow(obj);
        }
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool prefab;
        internal bool active = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal GameObject root => transform.parent == null ? this : transform.parent.gameObject.root;
        internal bool InScene => !destroyed && !root.prefab;

        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());
        public Component AddComponent(Type type) => Attach((Component)Activator.CreateInstance(type));

        internal Component Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            return c;
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy) Engine.Wake(this);
            if (was && !activeInHierarchy) Engine.Sleep(this);
        }

        public bool CompareTag(string t) => tag == t;

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t && !c.destroyed) return t;
            return default;
        }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default;
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
                if (found == null) found = child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        public T GetComponentInParent<T>()
        {
            T found = GetComponent<T>();
            return found != null || transform.parent == null ? found : transform.parent.gameObject.GetComponentInParent<T>();
        }

        /// <summary>
        /// A method name that no script on the object has is passed over in silence in this stub.
        /// Unity's SendMessage uses RequireReceiver by default and logs an error for such a name.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
                if (!mb.destroyed) Engine.Call(mb, methodName, value);
        }

        internal static IEnumerable<GameObject> InSceneActive => Engine.objects.Where(o => o.InScene && o.activeInHierarchy).ToList();

        public static GameObject Find(string name) => InSceneActive.FirstOrDefault(o => o.name == name);
        public static GameObject FindWithTag(string tag) => InSceneActive.FirstOrDefault(o => o.tag == tag);
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => InSceneActive.Where(o => o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }
        public bool CompareTag(string t) => go.tag == t;
        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
        public void SendMessage(string methodName, object value = null) => go.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour mb) Engine.Enabled(mb);
            }
        }
        public bool isActiveAndEnabled => enabled && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, onEnabled, started;

        public Coroutine StartCoroutine(string methodName, object value = null) =>
            Engine.StartCoroutine(this, (IEnumerator)Engine.Run(this, methodName, value), methodName);

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.invokes.Add(new Engine.Invoke { owner = this, method = methodName, next = Engine.time + time, rate = repeatRate });

        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);

        public void StopCoroutine(string methodName) => Engine.coroutines.RemoveAll(c => c.owner == this && c.name == methodName);

        public void StopCoroutine(Coroutine routine) => Engine.coroutines.Remove(routine);

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        /// <summary>
        /// Transform in this stub has no scale, so position and TransformDirection ignore any
        /// parent scaling. In Unity, a parent's scale stretches the world positions of its
        /// children.
        /// </summary>
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent { get => parentT; set => SetParent(value, true); }

        internal void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
        }

        public Vector3 position
        {
            get => parentT == null ? localPosition : parentT.position + parentT.rotation * localPosition;
            set => localPosition = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position);
        }

        public Quaternion rotation
        {
            get => parentT == null ? localRotation : parentT.rotation * localRotation;
            set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal long frame;
        internal double resumeAt;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>The frame loop that the host steps: the part of the engine that drives the scripts.</summary>
    public static class Engine
    {
        internal class Invoke
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double next;
            internal float rate;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invoke> invokes = new List<Invoke>();
        internal static readonly List<(Object obj, double at)> destroyLater = new List<(Object, double)>();
        internal static AsyncOperation loading;
        internal static double time;
        static long frame;
        const double Epsilon = 1e-6;
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

        /// <summary>Host only: marks an object as a prefab, kept outside the scene.</summary>
        public static void MakePrefab(GameObject go) => go.prefab = true;

        /// <summary>Host only: steps one frame of the given seconds.</summary>
        public static void Tick(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            if (loading != null) LoadStep();
            WakeAll();

            List<MonoBehaviour> live = Behaviours();
            foreach (MonoBehaviour mb in live)
                if (!mb.started && Live(mb))
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            // FixedUpdate runs once per frame here, with the frame's own step, and always just
            // before Update. Unity runs it on its fixed timestep, which can mean zero or several
            // calls in one frame.
            if (Time.deltaTime > 0) Send(live, "FixedUpdate");
            Send(live, "Update");

            foreach (Invoke inv in invokes.ToList())
                while (invokes.Contains(inv) && !inv.owner.destroyed && time + Epsilon >= inv.next)
                {
                    inv.next += inv.rate > 0 ? inv.rate : double.PositiveInfinity;
                    Call(inv.owner, inv.method);
                }
            invokes.RemoveAll(i => i.owner.destroyed);

            foreach (Coroutine co in coroutines.ToList())
                if (coroutines.Contains(co) && co.frame < frame && time + Epsilon >= co.resumeAt) Step(co);

            foreach (var later in destroyLater.ToList())
                if (time + Epsilon >= later.at)
                {
                    destroyLater.Remove(later);
                    DestroyNow(later.obj);
                }

            foreach (GameObject o in GameObject.InSceneActive)
            {
                foreach (NavMeshAgent agent in o.components.OfType<NavMeshAgent>())
                    if (agent.enabled) agent.Move(Time.deltaTime);
                // A body here only drifts by its velocity: there is no gravity, drag or collision,
                // and no trigger or collision messages are sent. Unity's physics applies gravity
                // to a non-kinematic Rigidbody by default.
                foreach (Rigidbody body in o.components.OfType<Rigidbody>())
                    if (!body.isKinematic) o.transform.position += body.velocity * Time.deltaTime;
            }
            Input.EndFrame();
        }

        static List<MonoBehaviour> Behaviours() =>
            GameObject.InSceneActive.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static void Send(List<MonoBehaviour> live, string message)
        {
            foreach (MonoBehaviour mb in live)
                if (mb.started && Live(mb)) Call(mb, message);
        }

        static bool Live(MonoBehaviour mb) => mb.isActiveAndEnabled && !mb.destroyed;

        /// <summary>A message, as Unity sends it: a method that returns IEnumerator starts as a coroutine,
        /// and an exception is written to the log while the frame goes on.</summary>
        internal static void Call(MonoBehaviour mb, string name, object value = null)
        {
            try
            {
                if (Run(mb, name, value) is IEnumerator routine) StartCoroutine(mb, routine);
            }
            catch (Exception e)
            {
                Debug.Log(e);
            }
        }

        internal static object Run(MonoBehaviour mb, string name, object value)
        {
            Type type = mb.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo[] found))
            {
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && list.Count == 0; t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name));
                methods[(type, name)] = found = list.ToArray();
            }
            MethodInfo method = found.FirstOrDefault(m => m.GetParameters().Length == (value == null ? 0 : 1))
                ?? found.FirstOrDefault(m => m.GetParameters().Length <= 1);
            if (method == null) return null;
            object[] args = method.GetParameters().Length == 1 ? new[] { value } : null;
            return method.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static IEnumerable<GameObject> Subtree(GameObject g) =>
            new[] { g }.Concat(g.transform.children.ToList().SelectMany(c => Subtree(c.gameObject)));

        /// <summary>Awake and OnEnable for what the host built since the last frame or scene load.</summary>
        internal static void WakeAll()
        {
            foreach (GameObject root in objects.Where(o => o.transform.parent == null).ToList()) Wake(root);
        }

        internal static void Wake(GameObject root)
        {
            if (!root.InScene) return;
            foreach (GameObject g in Subtree(root))
                foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (!g.activeInHierarchy || mb.destroyed) continue;
                    if (!mb.awoken)
                    {
                        mb.awoken = true;
                        Call(mb, "Awake");
                    }
                    if (mb.enabled && !mb.onEnabled && g.activeInHierarchy)
                    {
                        mb.onEnabled = true;
                        Call(mb, "OnEnable");
                    }
                }
        }

        internal static void Sleep(GameObject root)
        {
            var asleep = new HashSet<GameObject>(Subtree(root));
            // Deactivating here only clears the flags and stops the subtree's coroutines. Unity
            // also sends OnDisable to each enabled script that goes inactive, and this stub never
            // sends it.
            foreach (MonoBehaviour mb in asleep.SelectMany(g => g.components.OfType<MonoBehaviour>())) mb.onEnabled = false;
            coroutines.RemoveAll(c => asleep.Contains(c.owner.go));
        }

        internal static void Enabled(MonoBehaviour mb)
        {
            // Disabling a script sends no OnDisable here, unlike Unity.
            if (!mb.enabled) mb.onEnabled = false;
            else if (mb.awoken && !mb.onEnabled && mb.go.activeInHierarchy && mb.go.InScene)
            {
                mb.onEnabled = true;
                Call(mb, "OnEnable");
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name = null)
        {
            var co = new Coroutine { owner = owner, routine = routine, name = name };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            bool more = false;
            try
            {
                more = !co.owner.destroyed && co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.Log(e);
            }
            if (!more)
            {
                coroutines.Remove(co);
                return;
            }
            co.frame = frame;
            co.resumeAt = co.routine.Current is WaitForSeconds wait ? time + wait.seconds : time;
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            // Destruction here sends neither OnDisable nor OnDestroy. Unity calls both on
            // destroyed scripts that were enabled or had awoken.
            obj.destroyed = true;
            if (obj is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in g.components) c.destroyed = true;
                g.transform.parent?.children.Remove(g.transform);
                objects.Remove(g);
            }
            else if (obj is Component c) c.go.components.Remove(c);
            coroutines.RemoveAll(co => co.owner.destroyed);
        }

        internal static void Clear()
        {
            foreach (GameObject g in objects.Where(o => o.InScene && o.transform.parent == null).ToList()) DestroyNow(g);
            invokes.RemoveAll(i => i.owner.destroyed);
            destroyLater.RemoveAll(d => !d.obj);
        }

        static void LoadStep()
        {
            if (loading.progress < 0.9f) loading.progress = Math.Min(0.9f, loading.progress + 0.3f);
            else if (loading.allowSceneActivation)
            {
                string scene = loading.sceneName;
                loading = null;
                SceneManager.LoadScene(scene);
            }
        }

        internal static T Copy<T>(T original, Transform parent, (Vector3 position, Quaternion rotation)? at) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, map);
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
            copy.name = source.name + "(Clone)";
            if (parent != null) copy.transform.SetParent(parent, false);
            if (at != null)
            {
                copy.transform.position = at.Value.position;
                copy.transform.rotation = at.Value.rotation;
            }
            if (copy.activeInHierarchy) Wake(copy);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject g, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(g.name) { tag = g.tag, layer = g.layer, active = g.active };
            map[g] = copy;
            map[g.transform] = copy.transform;
            copy.transform.localPosition = g.transform.localPosition;
            copy.transform.localRotation = g.transform.localRotation;
            foreach (Component c in g.components.Where(c => !(c is Transform)))
                map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            foreach (Transform child in g.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        // Unity copies what it serializes: every field of the engine's own components, the public fields of scripts;
        // references into the original are pointed at the copy's own parts, arrays and lists are copied.
        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            object Mapped(object v) => v is Object o && map.TryGetValue(o, out Object m) ? m : v;
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Non-public script fields are never copied here, even those marked
                    // SerializeField, which Unity would copy. A clone keeps their initializer
                    // values instead.
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || (!f.IsPublic && t.Assembly != typeof(Object).Assembly)) continue;
                    object v = f.GetValue(from);
                    if (v is Array a)
                    {
                        var array = (Array)a.Clone();
                        for (int i = 0; i < array.Length; i++) array.SetValue(Mapped(array.GetValue(i)), i);
                        v = array;
                    }
                    else if (v is IList list)
                    {
                        var copy = (IList)Activator.CreateInstance(v.GetType());
                        foreach (object e in list) copy.Add(Mapped(e));
                        v = copy;
                    }
                    else if (v != null && !(v is Object) && !(v is string) && !f.FieldType.IsValueType) continue;
                    f.SetValue(to, Mapped(v));
                }
        }
    }
}
