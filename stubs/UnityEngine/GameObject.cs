// Stand-in for the Unity engine (UnityEngine): GameObject, with activation and the lifecycle calls it starts.
// Written from the game's calls and Unity's public API.
using System;
using System.Collections.Generic;
using UnityHost;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        internal bool ActiveSelfFlag = true;
        internal bool IsPrefab;
        internal bool DontDestroy;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.Objects.Add(this);
        }

        public Transform transform { get; }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf => ActiveSelfFlag;
        public bool activeInHierarchy => !IsPrefab && ActiveChain;
        public GameObject gameObject => this;

        internal bool ActiveChain => ActiveSelfFlag && (transform.Parent == null || transform.Parent.gameObject.ActiveChain);

        public void SetActive(bool value)
        {
            if (ActiveSelfFlag == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            ActiveSelfFlag = value;
            if (was != activeInHierarchy)
            {
                if (value)
                {
                    Activate();
                }
                else
                {
                    Deactivate();
                }
            }
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            if (activeInHierarchy && !Engine.Building)
            {
                c.Wake();
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in Components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default;
        }

        public Component GetComponent(Type type) => Components.Find(type.IsInstanceOfType);

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in Components)
            {
                if (c is T t)
                {
                    list.Add(t);
                }
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            if (includeInactive || ActiveChain)
            {
                Collect(list, includeInactive);
            }
            return list.ToArray();
        }

        void Collect<T>(List<T> list, bool includeInactive)
        {
            list.AddRange(GetComponents<T>());
            foreach (var child in transform.Children)
            {
                if (includeInactive || child.gameObject.ActiveSelfFlag)
                {
                    child.gameObject.Collect(list, includeInactive);
                }
            }
        }

        /// <summary>
        /// Inactive objects are searched too, while Unity's GetComponentInParent without
        /// includeInactive finds components only on active objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.Parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default;
        }

        /// <summary>
        /// A tag that was never defined gives an empty array here, while Unity throws an exception.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.Objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();

        /// <summary>
        /// Only an exact name matches; Unity also accepts a path such as Parent/Child, which finds
        /// nothing here unless an object carries that whole string as its name.
        /// </summary>
        public static GameObject Find(string name) => Engine.Objects.Find(go => go.name == name && go.activeInHierarchy);

        internal void Attach(Component c)
        {
            c.go = this;
            Components.Add(c);
        }

        internal void SetDontDestroy(bool value)
        {
            DontDestroy = value;
            foreach (var child in transform.Children)
            {
                child.gameObject.SetDontDestroy(value);
            }
        }

        // Awake (first time) and OnEnable for each component, then the same for active children.
        internal void Activate()
        {
            if (Engine.Building)
            {
                return;
            }
            foreach (var c in Components.ToArray())
            {
                if (!activeInHierarchy)
                {
                    return;
                }
                if (!c.IsDestroyed)
                {
                    c.Wake();
                }
            }
            foreach (var child in transform.Children.ToArray())
            {
                if (child.gameObject.ActiveSelfFlag && activeInHierarchy)
                {
                    child.gameObject.Activate();
                }
            }
        }

        internal void Deactivate()
        {
            foreach (var c in Components.ToArray())
            {
                c.Sleep(true);
            }
            foreach (var child in transform.Children.ToArray())
            {
                child.gameObject.Deactivate();
            }
        }

        internal void SendMessageToBehaviours(string method, object argument)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (var c in Components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.enabled && !mb.IsDestroyed)
                {
                    mb.Call(method, argument);
                }
            }
        }
    }
}
