// Stands in for the Unity engine: its objects, components and player loop, without drawing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static void Destroy(Object obj) => Scene.doomed.Add((GameObject)obj);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)");
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var component in original.components.Where(c => c != original.transform))
            {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.Add(clone);
            }
            return copy;
        }

        public static T[] FindObjectsOfType<T>() where T : Component =>
            Scene.objects.SelectMany(o => o.components.OfType<T>()).ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new();
        readonly bool inScene;
        public Transform transform { get; }

        /// <param name="inScene">The stand-in's own: false keeps a prefab out of the scene.</param>
        public GameObject(string name, bool inScene = true)
        {
            this.name = name;
            this.inScene = inScene;
            transform = AddComponent<Transform>();
            if (inScene) Scene.objects.Add(this);
        }

        public static GameObject Find(string name) => Scene.objects.Find(o => o.name == name);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T { gameObject = this });

        internal Component Add(Component component)
        {
            components.Add(component);
            if (inScene && component is MonoBehaviour behaviour) behaviour.Call("Awake");
            return component;
        }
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
        public Quaternion rotation = Quaternion.identity;
        public Vector3 forward => rotation * new Vector3(0, 0, 1);
        public Vector3 right => rotation * Vector3.right;

        /// <summary>Turns about the object's own axes by the given euler angles.</summary>
        public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers);
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>Calls a message method by name, public or not, as the engine does.</summary>
        internal void Call(string method, params object[] args) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, args);
    }

    /// <summary>
    /// The stand-in's own, not Unity's: the scene that the host fills, and the call that runs one frame.
    /// </summary>
    public static class Scene
    {
        internal static readonly List<GameObject> objects = new();
        internal static readonly HashSet<GameObject> doomed = new();
        static HashSet<(SphereCollider, SphereCollider)> touching = new();

        /// <summary>Empties the scene, so that a new one can be built.</summary>
        public static void Clear()
        {
            objects.Clear();
            doomed.Clear();
            touching.Clear();
            Input.held.Clear();
        }

        /// <summary>
        /// Runs one frame with the given keys held: Start where it is due, then Update, then the
        /// contacts that began this frame, then the removal of destroyed objects.
        /// </summary>
        public static void RunFrame(params KeyCode[] held)
        {
            Input.last = Input.held;
            Input.held = new HashSet<KeyCode>(held);
            var live = objects.ToArray();
            var behaviours = live.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
            foreach (var behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (var behaviour in behaviours) behaviour.Call("Update");

            var colliders = objects.SelectMany(o => o.components.OfType<SphereCollider>()).ToArray();
            var now = new HashSet<(SphereCollider, SphereCollider)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    if (Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    Touch(a, b);
                    Touch(b, a);
                }
            touching = now;

            objects.RemoveAll(doomed.Contains);
            doomed.Clear();
        }

        static void Touch(SphereCollider self, SphereCollider other)
        {
            foreach (var behaviour in self.gameObject.components.OfType<MonoBehaviour>().ToArray())
            {
                if (self.isTrigger || other.isTrigger) behaviour.Call("OnTriggerEnter", other);
                else behaviour.Call("OnCollisionEnter", new Collision(other.gameObject));
            }
        }
    }
}
