// Stand-in for Unity's object model: Object (with Unity's "fake null"), GameObject, Component,
// Behaviour, MonoBehaviour and Transform. Messages, frames and scenes are run by Engine (Engine.cs).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        [NonSerialized] internal int id = ++nextId;
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string m_name = "";

        public string name
        {
            get { return this is Component c && c.gameObject != null ? c.gameObject.m_name : m_name; }
            set { if (this is Component c && c.gameObject != null) c.gameObject.m_name = value; else m_name = value; }
        }

        public int GetInstanceID() { return id; }

        /// <summary>
        /// Gives only the name, where Unity's ToString adds the type in parentheses after it.
        /// </summary>
        public override string ToString() { return name; }

        // The object itself, or the object a component is on; null for other assets.
        internal static GameObject GameObjectOf(Object o) { return o as GameObject ?? (o as Component)?.gameObject; }

        // A copy of an asset that is not a GameObject or component (a clip, a texture): its fields as they are.
        internal Object CloneAsset()
        {
            var copy = (Object)MemberwiseClone();
            copy.id = ++nextId;
            return copy;
        }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object o) { return o is Object other ? this == other : o == null && !this; }

        public override int GetHashCode() { return id; }

        public static T Instantiate<T>(T original) where T : Object { return Engine.Clone(original, null); }

        public static T Instantiate<T>(T original, Transform parent) where T : Object { return Engine.Clone(original, parent); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Engine.Clone(original, null, position, rotation);
        }

        public static void Destroy(Object obj) { if (obj) Engine.destroyQueue.Add(obj); }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = GameObjectOf(obj);
            if (go) go.Root.dontDestroy = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType<T>(false); }

        internal static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
        {
            var found = new List<T>();
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (!go.IsLive || !includeInactive && !go.activeInHierarchy) continue;
                if (go is T g) found.Add(g);
                foreach (Component c in go.components)
                    if (c is T t && !c.destroyed) found.Add(t);
            }
            return found.ToArray();
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] internal Transform m_transform;
        [NonSerialized] internal bool m_active = true;
        [NonSerialized] internal bool isPrefab;
        [NonSerialized] internal bool dontDestroy;
        [NonSerialized] int m_layer;
        [NonSerialized] string m_tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        internal GameObject(string name, bool rectTransform = false)
        {
            this.name = name;
            m_transform = rectTransform ? new RectTransform() : new Transform();
            m_transform.m_go = this;
            components.Add(m_transform);
            Engine.objects.Add(this);
            Engine.Created(this);
        }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any number is kept, where Unity only accepts layers 0 to 31 and logs an error for
        /// others.
        /// </summary>
        public int layer { get { return m_layer; } set { m_layer = value; } }
        /// <summary>
        /// An undefined tag is kept here, where Unity throws when a tag not defined in the project
        /// is set.
        /// </summary>
        public string tag { get { return m_tag; } set { m_tag = value; } }
        public bool activeSelf { get { return m_active; } }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        internal bool activeInHierarchy
        {
            get { return m_active && (m_transform.m_parent == null || m_transform.m_parent.gameObject.activeInHierarchy); }
        }

        internal GameObject Root
        {
            get { Transform t = m_transform; while (t.m_parent != null) t = t.m_parent; return t.gameObject; }
        }

        // In a loaded scene (not a prefab of the Resources registry) and not destroyed.
        internal bool IsLive { get { return !destroyed && !Root.isPrefab; } }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        internal Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_go = this;
            Engine.InitSerialized(c);
            components.Add(c);
            if (IsLive && activeInHierarchy) Engine.Awaken(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        internal Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        public void SetActive(bool value)
        {
            if (m_active != value) Engine.SetActive(this, value);
        }

        internal void SendMessage(string methodName, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
                if (!c.destroyed && Engine.Send(c, methodName)) received = true;
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject m_go;

        public GameObject gameObject { get { return m_go; } }
        public Transform transform { get { return m_go?.m_transform; } }
        public string tag { get { return m_go.tag; } set { m_go.tag = value; } }

        public T GetComponent<T>() { return m_go.GetComponent<T>(); }

        // The component on this object or the nearest parent that has one.
        public T GetComponentInParent<T>() where T : Component
        {
            // Inactive objects are searched too, where Unity's GetComponentInParent without
            // includeInactive returns only components on active objects.
            for (Transform t = transform; t != null; t = t.m_parent)
                if (t.GetComponent<T>() is T found) return found;
            return null;
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>(false);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            Collect(transform, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(Transform t, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy) return;
            foreach (Component c in t.gameObject.components) if (c is T x && !c.destroyed) found.Add(x);
            foreach (Transform child in t.m_children) Collect(child, includeInactive, found);
        }

        public void SendMessage(string methodName, SendMessageOptions options) { m_go.SendMessage(methodName, options); }

        // Engine work of a built-in component, once a frame while its object is active in a loaded scene.
        internal virtual void EngineStep(float dt) { }
    }

    public class Behaviour : Component
    {
        bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (this is MonoBehaviour mb && mb.awoken && gameObject.IsLive && gameObject.activeInHierarchy)
                    Engine.Send(mb, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;
        [NonSerialized] internal List<Engine.Invocation> invokes = new List<Engine.Invocation>();
        [NonSerialized] internal List<Coroutine> coroutines = new List<Coroutine>();

        public static void print(object message) { Debug.Log(message); }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add(new Engine.Invocation { method = methodName, due = Time.time + time, repeat = repeatRate });
        }

        public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.method == methodName); }

        /// <summary>
        /// Starts on an inactive object too, where Unity logs an error and starts nothing.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine(routine);
            co.Advance();
            if (!co.done) coroutines.Add(co);
            return co;
        }
    }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform m_parent;
        [NonSerialized] internal List<Transform> m_children = new List<Transform>();
        [NonSerialized] internal Vector3 m_localPosition = Vector3.zero;
        [NonSerialized] internal Quaternion m_localRotation = Quaternion.identity;
        [NonSerialized] internal Vector3 m_localScale = Vector3.one;

        public Transform parent { get { return m_parent; } set { SetParent(value); } }
        public int childCount { get { return m_children.Count; } }
        public Transform GetChild(int index) { return m_children[index]; }
        public IEnumerator GetEnumerator() { return m_children.ToArray().GetEnumerator(); }

        public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
        public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = Quaternion.Normalize(value); } }
        public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }

        internal Vector3 lossyScale
        {
            // Multiplies the scales axis by axis and ignores rotation, so it differs from Unity's
            // lossyScale under a rotated, non-uniformly scaled parent.
            get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); }
        }

        public Vector3 position
        {
            get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
            set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_parent == null ? m_localRotation : Quaternion.Multiply(m_parent.rotation, m_localRotation); }
            set
            {
                value = Quaternion.Normalize(value);
                m_localRotation = m_parent == null ? value : Quaternion.Multiply(Quaternion.Inverse(m_parent.rotation), value);
            }
        }

        public Vector3 eulerAngles { get { return rotation.ToEuler(); } set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }
        public Vector3 localEulerAngles
        {
            get { return m_localRotation.ToEuler(); }
            set { m_localRotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public Vector3 forward
        {
            get { return Quaternion.Rotate(rotation, Vector3.forward); }
            set { rotation = Quaternion.LookRotation(value, Vector3.up); }
        }
        public Vector3 right { get { return Quaternion.Rotate(rotation, Vector3.right); } }
        internal Vector3 up { get { return Quaternion.Rotate(rotation, Vector3.up); } }

        internal Vector3 TransformPoint(Vector3 p) { return position + Quaternion.Rotate(rotation, Vector3.Scale(lossyScale, p)); }

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Rotate(Quaternion.Inverse(rotation), p - position);
            Vector3 s = lossyScale;
            return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
        }

        public void Translate(Vector3 translation) { position = position + Quaternion.Rotate(rotation, translation); }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }

        internal void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            if (m_parent != null) m_parent.m_children.Remove(this);
            m_parent = newParent;
            if (newParent != null) newParent.m_children.Add(this);
            // Only position and rotation are restored, where Unity also adjusts the local scale to
            // keep the world scale.
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
        }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in t.m_children)
                    if (child.name == part) { next = child; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
    }

    /// <summary>
    /// Holds nothing beyond Transform, unlike Unity's RectTransform with its anchors, pivot and
    /// size.
    /// </summary>
    public class RectTransform : Transform { }
}
