// A stand-in for the Unity engine, not the engine: objects, components and the scene hierarchy that
// the game's scripts call, doing their plain work.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in the engine, a destroyed object equals null and is false as a bool.
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();
        static bool IsNull(Object o) => o is null || o.destroyed;

        public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Clone(original, parent);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var copy = Engine.Clone(original, null);
            var transform = (copy as GameObject)?.transform ?? (copy as Component).transform;
            transform.position = position;
            transform.rotation = rotation;
            return copy;
        }

        // Goes at the end of the frame, with its children and components.
        public static void Destroy(Object o)
        {
            if (o) Engine.doomed.Add(o);
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true;
        internal readonly List<Component> components = new List<Component>();

        // A new GameObject is in the scene; Engine.Asset takes a prefab out of it.
        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = (Transform)Add(typeof(Transform));
            Engine.scene.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        internal bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => active = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component => (T)Add(typeof(T));

        internal Component Add(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            // This copies the name at the moment the component is added, so renaming the
            // GameObject later leaves it unchanged, whereas a Unity component's name is always its
            // GameObject's name.
            component.name = name;
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        // Calls the named method on every component of this object that has one.
        public void SendMessage(string methodName)
        {
            // A message that no component handles passes silently here, whereas Unity by default
            // logs an error saying the message has no receiver.
            foreach (var component in components.ToList())
            {
                Engine.Call(component, methodName);
            }
        }

        public static GameObject Find(string name) => Engine.scene.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>()
        {
            var own = GetComponent<T>();
            if (own != null) return own;
            // Inactive children are searched too, whereas Unity's default call skips inactive
            // GameObjects.
            foreach (var child in transform.children)
            {
                var found = child.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool awoken, started;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(string methodName) => Engine.Resume(this, (System.Collections.IEnumerator)Engine.Call(this, methodName));
    }

    public class Transform : Component
    {
        /// <summary>
        /// This is a plain field, so moving a parent leaves its children where they are, unlike
        /// Unity, where a child's world position follows its parent.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 eulerAngles => rotation.eulerAngles;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        // Finds a child by its path of names, "a/b".
        public Transform Find(string path)
        {
            var found = this;
            foreach (var part in path.Split('/'))
            {
                found = found.children.FirstOrDefault(c => c.gameObject.name == part);
                if (found is null) return null;
            }
            return found;
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }
    }
}
