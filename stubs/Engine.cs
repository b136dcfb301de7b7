// A stand-in for the Unity engine, not the engine: the frame loop, Instantiate's copy and Destroy,
// coroutines, time, mouse input and the log. Engine holds the calls that do the engine's own part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, double at)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static double now;

        /// <summary>
        /// Empties the scene, the clock and the input, as a new start.
        /// </summary>
        public static void Reset()
        {
            scene.Clear();
            doomed.Clear();
            routines.Clear();
            now = 0;
            Input.held = Input.up = false;
        }

        /// <summary>
        /// Keeps a prefab and its children out of the frame loop, as an asset is.
        /// </summary>
        public static GameObject Asset(GameObject prefab)
        {
            scene.Remove(prefab);
            foreach (var child in prefab.transform.children)
            {
                Asset(child.gameObject);
            }
            return prefab;
        }

        /// <summary>
        /// Puts the mouse at a screen position, with the left button held or not.
        /// </summary>
        public static void Mouse(float x, float y, bool held)
        {
            Input.up = Input.held && !held;
            Input.held = held;
            Input.mousePosition = new Vector3(x, y, 0);
        }

        /// <summary>
        /// Runs one frame of the given length.
        /// </summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds;
            now += seconds;
            foreach (var behaviour in Live<Behaviour>().Where(b => !b.awoken))
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            foreach (var behaviour in Live<Behaviour>().Where(b => b.awoken && b.enabled && !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (var message in new[] { "FixedUpdate", "Update" })
            {
                foreach (var behaviour in Live<Behaviour>().Where(b => b.started && b.enabled))
                {
                    Call(behaviour, message);
                }
            }
            foreach (var entry in routines.ToList())
            {
                if (!entry.owner.destroyed && now + 1e-5 < entry.at) continue;
                routines.Remove(entry);
                if (!entry.owner.destroyed) Resume(entry.owner, entry.routine);
            }
            Input.up = false;
            foreach (var o in doomed.ToList())
            {
                Kill(o);
            }
            doomed.Clear();
        }

        // The components of type T on active GameObjects of the scene, as they are now.
        internal static List<T> Live<T>() => scene.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        static void Kill(Object o)
        {
            if (o.destroyed) return;
            o.destroyed = true;
            if (o is GameObject gameObject)
            {
                scene.Remove(gameObject);
                gameObject.transform.parent = null;
                foreach (var child in gameObject.transform.children.ToList())
                {
                    Kill(child.gameObject);
                }
                gameObject.components.ForEach(c => c.destroyed = true);
            }
            else if (o is Component component)
            {
                component.gameObject.components.Remove(component);
            }
        }

        // Calls a method by name, private ones too; the most derived declaration wins.
        internal static object Call(Component target, string name)
        {
            var key = (target.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
            {
                for (var type = key.Item1; method == null && type != null; type = type.BaseType)
                {
                    method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                }
                methods[key] = method;
            }
            return method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        // Runs a coroutine up to its next yield; a WaitForSeconds holds it back that long.
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines.Add((owner, routine, now + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
        }

        // Copies a GameObject with its children and components, or any other object by its fields.
        internal static T Clone<T>(T original, Transform parent) where T : Object
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var root = (original as GameObject) ?? (original as Component)?.gameObject;
            if (root is null)
            {
                var copy = Activator.CreateInstance(original.GetType());
                CopyFields(original, copy, map);
                return (T)copy;
            }
            var pairs = new List<(Component from, Component to)>();
            CloneTree(root, parent, map, pairs);
            foreach (var (from, to) in pairs)
            {
                CopyFields(from, to, map);
            }
            return (T)map[original];
        }

        static void CloneTree(GameObject from, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var to = new GameObject(from.name) { tag = from.tag, active = from.active };
            to.transform.parent = parent;
            map[from] = to;
            foreach (var component in from.components)
            {
                var copy = component is Transform ? to.transform : to.Add(component.GetType());
                map[component] = copy;
                pairs.Add((component, copy));
            }
            foreach (var child in from.transform.children)
            {
                CloneTree(child.gameObject, to.transform, map, pairs);
            }
        }

        // Public fields are copied as the engine serializes them: lists, arrays and [Serializable]
        // classes as new copies, references into the copied hierarchy pointing to their copies.
        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (var field in from.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                field.SetValue(to, CopyValue(field.GetValue(from), map));
            }
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value is null || value is string || value.GetType().IsValueType) return value;
            if (map.TryGetValue(value, out var mapped)) return mapped;
            if (value is Object) return value;
            if (value is Array array)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (var i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var element in list)
                {
                    copy.Add(CopyValue(element, map));
                }
                return copy;
            }
            if (!value.GetType().IsDefined(typeof(SerializableAttribute), false) || value is Delegate) return value;
            var instance = Activator.CreateInstance(value.GetType());
            CopyFields(value, instance, map);
            return instance;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Input
    {
        internal static bool held, up;
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}
