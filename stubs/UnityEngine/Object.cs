// Stand-in for the Unity engine (which can't run here): objects, components and behaviours, written
// from what the game's scripts call. It is not the engine and only does what those calls need.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        internal virtual bool Alive => !destroyed;

        /// <summary>A destroyed object counts as null and as false, as in Unity.</summary>
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && o.Alive;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (!a && !b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Copies a GameObject with copies of its components and their field values.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var source = (GameObject)original;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag, activeSelf = source.activeSelf };
            foreach (var component in source.components.Skip(1))
                copy.Attach(component.Copy());
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = source.transform.localScale;
            return copy;
        }

        /// <summary>Destroys a GameObject at the end of the frame, or after t seconds of game time.</summary>
        public static void Destroy(Object obj, float t = 0f) => Engine.destroys.Add(((GameObject)obj, Time.time + t));

        public static Object FindObjectOfType(Type type) =>
            Engine.Scene.SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            Attach(new Transform());
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public GameObject gameObject => this;
        public Transform transform => (Transform)components[0];
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Renderer renderer => GetComponent<Renderer>();
        public AudioSource audio => GetComponent<AudioSource>();

        public void SetActive(bool value) => activeSelf = value;

        internal T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component, new() => Attach(new T());
        public Component AddComponent(Type type) => Attach((Component)Activator.CreateInstance(type));
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

        /// <summary>Calls the named method, private ones too, on each component that has it.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var component in components.ToArray())
            {
                var method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public Renderer renderer => gameObject.renderer;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool Alive => gameObject;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        internal Component Copy()
        {
            var copy = (Component)MemberwiseClone();
            if (copy is MonoBehaviour behaviour)
                behaviour.started = false;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>Runs the routine to its first yield now; the frame loop resumes it.</summary>
        public void StartCoroutine(IEnumerator routine) => new Engine.Routine(this, routine).Step();

        public static void print(object message) => Console.WriteLine(message);
    }

    /// <summary>Positions are world positions; the parent only carries whether the object is active.</summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 localScale = Vector3.one;
        public Transform parent;
    }
}
