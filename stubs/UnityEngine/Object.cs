// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform, RectTransform): only what the game's scripts call, plus what
// the host needs to build a scene. Messages (Awake, Start, OnEnable, ...) are sent by Runtime.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;
        internal virtual bool Dead => destroyed;

        public static T FindObjectOfType<T>() where T : Component => Runtime.FindObjectOfType<T>();

        /// <summary>The object and its children are gone at once, not at the frame's end as in Unity.</summary>
        public static void Destroy(Object target) => Runtime.Destroy((GameObject)target);

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            go.transform.Root.gameObject.kept = true;
        }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(a, null)) return ReferenceEquals(b, null) || b.Dead;
            if (ReferenceEquals(b, null)) return a.Dead;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>A RectTransform among the types becomes the object's transform, as for UI objects.</summary>
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = Array.IndexOf(types, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Runtime.Register(this);
            foreach (var type in types)
                if (type != typeof(RectTransform)) AddComponent(type);
        }

        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (var c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (c is Behaviour b) Runtime.Added(b);
            return c;
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Runtime.Activated(this, value);
        }

        /// <summary>
        /// Matches whole names only, unlike Unity, which reads a name holding / as a path down the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Runtime.Find(name);

        /// <summary>
        /// A message no behaviour has is passed over in silence, unlike Unity, which by default
        /// logs an error when nothing receives it.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour b) Runtime.Send(b, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool Dead => gameObject.destroyed;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        private bool on = true;
        internal bool awoken, started, live;

        public bool enabled
        {
            get => on;
            set
            {
                on = value;
                Runtime.Refresh(this);
            }
        }

        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Neither overload returns a Coroutine or checks that the object is active, unlike Unity,
        /// which refuses to start one on an inactive object and logs an error.
        /// </summary>
        public void StartCoroutine(string methodName)
        {
            var method = Runtime.FindMethod(GetType(), methodName);
            Runtime.StartRoutine(this, (IEnumerator)method.Invoke(this, null));
        }

        public void StartCoroutine(IEnumerator routine) => Runtime.StartRoutine(this, routine);
    }

    /// <summary>
    /// World position and rotation follow the parent chain: parent.position + parent.rotation *
    /// local, parent.rotation * localRotation (no scale).
    /// </summary>
    public class Transform : Component
    {
        private Vector3 local;
        private Quaternion localRot = Quaternion.identity;
        private readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        internal Transform Root => parent == null ? this : parent.Root;

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            var pos = position;
            var rot = rotation;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays) { position = pos; rotation = rot; }
        }

        public Vector3 localPosition { get => local; set => local = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value.normalized; }

        public Vector3 position
        {
            get => parent == null ? local : parent.position + parent.rotation * local;
            set => local = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRot : parent.rotation * localRot;
            set => localRot = (parent == null ? value.normalized : Quaternion.Inverse(parent.rotation) * value.normalized).normalized;
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }
    }

    /// <summary>
    /// Has none of Unity's RectTransform members such as anchors or sizeDelta; it only marks a UI
    /// object's transform.
    /// </summary>
    public class RectTransform : Transform
    {
    }
}
