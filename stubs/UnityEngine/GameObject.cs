// Stand-in for Unity's GameObject (not Unity's code): active flags, tag, layer, components, Find and SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;
        internal bool asset;
        bool _active = true;

        /// <summary>
        /// Any string is accepted as a tag here; Unity throws when assigning a tag not defined in
        /// its tag list.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Host.objects.Add(this);
        }

        public bool activeSelf { get { return _active; } }

        public bool activeInHierarchy
        {
            get { return _active && !destroyed && (transform.parent == null ? !asset : transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (_active == value) return;
            _active = value;
            Host.Wake(this);
        }

        internal void SetActiveQuiet(bool value) { _active = value; }

        /// <summary>
        /// Matches the whole name only; Unity also accepts a path such as parent/child and follows
        /// it down the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b) b.Refresh();
            return c;
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

        public T GetComponentInChildren<T>() where T : Component { return GetComponentsInChildren<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            var found = new List<T>();
            Collect(found);
            return found.ToArray();
        }

        void Collect<T>(List<T> found) where T : Component
        {
            if (!activeInHierarchy) return;
            found.AddRange(components.OfType<T>());
            foreach (Transform child in transform.children) child.gameObject.Collect(found);
        }

        public void SendMessage(string methodName)
        {
            Message(methodName);
        }

        // A message to every enabled behaviour on this object: OnTriggerEnter, OnCollisionEnter, OnRenderImage, ...
        internal void Message(string methodName, params object[] args)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
                if (b.isLive) b.Call(methodName, args);
        }

        internal void RemoveComponent(Component c)
        {
            if (c is Behaviour b) b.enabled = false;
            components.Remove(c);
            c.destroyed = true;
        }

        internal void DestroyNow()
        {
            if (destroyed) return;
            _active = false;
            Host.Wake(this);
            foreach (Transform child in transform.children.ToList()) child.gameObject.DestroyNow();
            transform.SetParentLocal(null);
            foreach (Component c in components) c.destroyed = true;
            destroyed = true;
            Host.objects.Remove(this);
        }
    }
}
