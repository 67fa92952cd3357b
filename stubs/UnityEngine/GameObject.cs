// Stand-in for the Unity engine: the game object, its components and the tag search.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        readonly Transform _transform;
        bool _activeSelf = true;

        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            _transform = new Transform();
            _transform._gameObject = this;
            Engine.Register(this);
        }

        public Transform transform { get { return _transform; } }

        public bool activeSelf { get { return _activeSelf; } }

        /// <summary>Active with all its parents, and not destroyed.</summary>
        internal bool live
        {
            get { return !_destroyed && _activeSelf && (_transform.parent == null || _transform.parent.gameObject.live); }
        }

        /// <summary>Turning a live object on wakes the components that never woke.</summary>
        public void SetActive(bool value)
        {
            _activeSelf = value;
            Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            Engine.Wake(this);
            return component;
        }

        internal void Attach(Component component)
        {
            component._gameObject = this;
            _components.Add(component);
        }

        public Collider collider { get { return GetComponent<Collider>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in _components)
            {
                if (c is T && !c._destroyed)
                {
                    return (T)c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>() where T : Component
        {
            List<T> found = new List<T>();
            Collect(found, false);
            return found.ToArray();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : null;
        }

        /// <summary>Itself first, then its children depth-first.</summary>
        public T[] GetComponentsInChildren<T>() where T : Component
        {
            List<T> found = new List<T>();
            Collect(found, true);
            return found.ToArray();
        }

        void Collect<T>(List<T> found, bool children) where T : Component
        {
            foreach (Component c in _components)
            {
                if (c is T && !c._destroyed)
                {
                    found.Add((T)c);
                }
            }
            if (children)
            {
                foreach (Transform child in _transform._children)
                {
                    child.gameObject.Collect(found, true);
                }
            }
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] found = FindGameObjectsWithTag(tag);
            return found.Length > 0 ? found[0] : null;
        }

        /// <summary>Live objects only: a prefab is never found.</summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in Engine.Objects())
            {
                if (go.tag == tag && go.live)
                {
                    found.Add(go);
                }
            }
            return found.ToArray();
        }
    }
}
