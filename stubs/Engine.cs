// Stand-in for the Unity engine's object model and frame loop (Object, GameObject, Component,
// MonoBehaviour, Transform, coroutines, scene loading). A plain replacement that lets the game's
// scripts run outside Unity, not the engine: no renderer, and no physics beyond Rigidbody2D's
// velocity; contacts are reported by the host. A transform holds its world position, so children
// keep theirs when the parent moves.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;
        public virtual string name { get => objectName; set => objectName = value; }

        // Unity's rule: a destroyed object compares equal to null and is false in an if.
        static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);

        public static void Destroy(Object obj, float t = 0) => Engine.doomed.Add((obj, Time.time + t));
        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;

        /// <summary>Clones the whole hierarchy with every component's field values; references that
        /// pointed inside the original point at their copies.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = source.Clone(map, null);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var component in map.Values.OfType<Component>())
                Remap(component, map);
            Engine.Awaken(copy);
            return (T)map[original];
        }

        static void Remap(Component component, Dictionary<Object, Object> map)
        {
            for (Type type = component.GetType(); type != typeof(Object); type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(component);
                    if (value is Object o && map.TryGetValue(o, out var mapped))
                        field.SetValue(component, mapped);
                    else if (value is IList list && field.FieldType.IsGenericType)
                    {
                        var copy = (IList)Activator.CreateInstance(field.FieldType);
                        foreach (object item in list)
                            copy.Add(item is Object i && map.TryGetValue(i, out var m) ? m : item);
                        field.SetValue(component, copy);
                    }
                }
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool kept, prefab;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; private set; }
        public GameObject gameObject => this;

        public GameObject(string name = "New Game Object", params Type[] types)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.all.Add(this);
            foreach (var type in types)
                AddComponent(type);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool InScene => transform.parent == null ? !prefab && !destroyed : transform.parent.gameObject.InScene;

        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            activeSelf = value;
            // Only Awake runs on activation here; this stub never calls OnEnable or OnDisable,
            // which Unity sends when an object is activated or deactivated.
            if (value)
                Engine.Awaken(this);
            else // The body leaves the simulation, so it comes back at rest.
                foreach (var body in Engine.Tree(this, false).Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b))
                    body.velocity = Vector2.zero;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            if (component is Transform newTransform)
                return transform = newTransform;
            // As the editor does for serialized fields, a null List field starts empty.
            foreach (var field in type.GetFields().Where(f => f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)))
                field.SetValue(component, field.GetValue(component) ?? Activator.CreateInstance(field.FieldType));
            components.Add(component);
            if (component is MonoBehaviour behaviour && !Engine.loading && InScene && activeInHierarchy)
                Engine.Awake(behaviour);
            return component;
        }

        public T GetComponent<T>() where T : Component => transform as T ?? components.OfType<T>().FirstOrDefault();

        /// <summary>Calls the named method on every script of this object, as Unity's messages do.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // Here a method that no script has is passed over silently, whereas Unity's
            // SendMessage by default logs an error when nothing receives the message.
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
                Engine.Call(behaviour, methodName, value);
        }

        internal GameObject Clone(Dictionary<Object, Object> map, Transform parent)
        {
            var copy = new GameObject(name, transform.GetType()) { tag = tag, activeSelf = activeSelf };
            copy.transform.position = transform.position;
            copy.transform.rotation = transform.rotation;
            copy.transform.localScale = transform.localScale;
            copy.transform.parent = parent;
            map[this] = copy;
            map[transform] = copy.transform;
            foreach (var component in components)
            {
                var clone = (Component)component.MemberwiseCopy();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour)
                    behaviour.awoken = behaviour.started = false;
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (Transform child in transform)
                child.gameObject.Clone(map, copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        internal object MemberwiseCopy() => MemberwiseClone();
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.Run(routine, this);
        public void StopCoroutine(Coroutine routine) => Engine.routines.Remove(routine);
        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public void SetParent(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        /// <summary>
        /// Here right can only be set, while Unity's Transform.right can also be read.
        /// </summary>
        public Vector3 right { set => rotation = Quaternion.Euler(0, 0, MathF.Atan2(value.y, value.x) * 180 / MathF.PI); }
        /// <summary>
        /// The relativeTo argument is ignored and the angles are simply added to the Euler angles.
        /// Unity turns about local axes for Space.Self and world axes for Space.World.
        /// </summary>
        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self) => rotation = Quaternion.Euler(rotation.eulerAngles + eulers);
    }

    public class RectTransform : Transform { }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal int frame;
        internal float until;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>The host's side of the stand-in: scenes by build index, the frame loop and the objects.</summary>
    public static class Engine
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        internal static List<(Object target, float at)> doomed = new List<(Object, float)>();
        internal static bool loading;
        internal static int? pendingScene;
        static int frame;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
        public static int LoadedScene { get; private set; } = -1;
        public static IEnumerable<GameObject> Roots => all.Where(g => g.transform.parent == null && !g.prefab).ToList();

        /// <summary>Keeps the object out of the scene, so it never updates and only its clones play.</summary>
        public static GameObject Prefab(GameObject gameObject)
        {
            gameObject.prefab = true;
            return gameObject;
        }

        public static void Reset()
        {
            foreach (var g in all.ToList())
                Destroyed(g);
            all.Clear();
            routines.Clear();
            doomed.Clear();
            pendingScene = null;
            LoadedScene = -1;
            Time.time = 0;
            Time.deltaTime = 1 / 60f;
            Input.mousePosition = Vector3.zero;
            Input.buttonDown = Input.buttonUp = Application.quitRequested = false;
        }

        /// <summary>The active objects of the tree, parents first.</summary>
        public static IEnumerable<GameObject> Tree(GameObject root, bool activeOnly = true)
        {
            if (activeOnly && !root.activeSelf)
                yield break;
            yield return root;
            foreach (Transform child in root.transform)
                foreach (var g in Tree(child.gameObject, activeOnly))
                    yield return g;
        }

        /// <summary>Every active object of the scene, parents first.</summary>
        internal static IEnumerable<GameObject> Active => Roots.SelectMany(r => Tree(r));

        public static GameObject Find(string name) => Active.FirstOrDefault(g => g.name == name);

        public static void Frame()
        {
            Time.time += Time.deltaTime;
            frame++;
            var live = Active.ToList();
            var behaviours = StartAll(live);
            foreach (var body in live.Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b))
            {
                // Velocity is integrated once per frame, with gravity -9.81 times gravityScale,
                // rather than on Unity's fixed physics timestep.
                body.velocity += new Vector2(0, -9.81f * body.gravityScale * Time.deltaTime);
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            }
            // Only Start and Update run each frame; this stub never calls FixedUpdate or
            // LateUpdate, which Unity calls.
            foreach (var b in behaviours.Where(b => b.started && Alive(b)))
                Call(b, "Update");
            foreach (var routine in routines.ToList())
            {
                if (routine.owner is object && !Alive(routine.owner))
                    routines.Remove(routine);
                else if (routine.frame < frame && routine.until <= Time.time + 1e-4f && routines.Remove(routine))
                    Step(routine);
            }
            int? scene = pendingScene;
            if (scene != null)
                Load(scene.Value);
            foreach (var entry in doomed.Where(d => d.at <= Time.time + 1e-4f).ToList())
            {
                doomed.Remove(entry);
                DestroyNow(entry.target);
            }
            // The new scene starts before the player can touch it.
            if (scene != null)
                StartAll(Active.ToList());
        }

        static List<MonoBehaviour> StartAll(List<GameObject> live)
        {
            var behaviours = live.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in behaviours.Where(b => !b.started && Alive(b)))
            {
                b.started = true;
                if (Call(b, "Start") is IEnumerator routine)
                    Run(routine, b);
            }
            return behaviours;
        }

        static void Load(int index)
        {
            pendingScene = null;
            foreach (var g in all.Where(g => g.transform.parent == null && !g.kept).ToList())
                DestroyNow(g);
            Debug.Log("scene " + index + " loaded");
            loading = true;
            Scenes[index]();
            loading = false;
            LoadedScene = index;
            foreach (var root in Roots)
                Awaken(root);
        }

        static bool Alive(MonoBehaviour b) => b && b.gameObject.activeInHierarchy;

        internal static void Awaken(GameObject root)
        {
            if (loading || !root.InScene || !root.activeInHierarchy)
                return;
            foreach (var b in Tree(root).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
                if (!b.awoken)
                    Awake(b);
        }

        internal static void Awake(MonoBehaviour behaviour)
        {
            behaviour.awoken = true;
            Call(behaviour, "Awake");
        }

        static void DestroyNow(Object target)
        {
            if (target is GameObject g)
            {
                foreach (var part in Tree(g, false).ToList())
                    Destroyed(part);
                g.transform.parent = null;
            }
            else if (target is Component c)
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }

        static void Destroyed(GameObject g)
        {
            g.destroyed = true;
            all.Remove(g);
            foreach (var c in g.components)
                c.destroyed = true;
        }

        internal static Coroutine Run(IEnumerator routine, MonoBehaviour owner)
        {
            var coroutine = new Coroutine { routine = routine, owner = owner };
            Step(coroutine);
            return coroutine;
        }

        static void Step(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext())
                return;
            coroutine.frame = frame;
            // Any yielded value other than WaitForSeconds waits one frame, whereas Unity waits for
            // a yielded Coroutine or IEnumerator to finish.
            coroutine.until = Time.time + ((coroutine.routine.Current as WaitForSeconds)?.seconds ?? 0);
            routines.Add(coroutine);
        }

        /// <summary>Calls a message method by name, private ones too, as Unity does.</summary>
        internal static object Call(Component target, string name, object value = null)
        {
            var key = (target.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                return method?.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }
}
