// Stand-in for the Unity engine (UnityEngine): Component and Behaviour.
// Written from the game's calls and Unity's public API.
using System;
using UnityHost;

namespace UnityEngine
{
    /// <summary>
    /// Awake, OnEnable and OnDisable reach a component only through Wake and Sleep, where Unity's
    /// engine sends them itself. Awake goes out at most once, and the live flag keeps each OnEnable
    /// matched by one OnDisable. Turning enabled off leaves coroutines running, as in Unity.
    /// </summary>
    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken;
        internal bool live;

        public GameObject gameObject => go;
        public Transform transform => go.transform;

        public override string name
        {
            get => go.name;
            set => go.name = value;
        }

        public string tag
        {
            get => go.tag;
            set => go.tag = value;
        }

        public bool CompareTag(string tag) => go.CompareTag(tag);
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();

        internal virtual bool IsEnabled => true;

        // Lifecycle messages (Awake, OnEnable, OnDisable, OnDestroy) reach every component here;
        // scripts get them by name, engine components may override this to react.
        internal virtual void Message(string message)
        {
        }

        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Message("Awake");
            }
            if (!live && IsEnabled && !IsDestroyed && go.activeInHierarchy)
            {
                live = true;
                Message("OnEnable");
            }
        }

        internal void Sleep(bool stopCoroutines)
        {
            if (stopCoroutines && this is MonoBehaviour mb)
            {
                mb.StopAllCoroutines();
            }
            if (live)
            {
                live = false;
                Message("OnDisable");
            }
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;

        public bool enabled
        {
            get => enabledFlag;
            set
            {
                if (enabledFlag == value)
                {
                    return;
                }
                enabledFlag = value;
                if (awoken && !Engine.Building && go.activeInHierarchy)
                {
                    if (value)
                    {
                        Wake();
                    }
                    else
                    {
                        Sleep(false);
                    }
                }
            }
        }

        public bool isActiveAndEnabled => enabledFlag && go.activeInHierarchy;

        internal override bool IsEnabled => enabledFlag;
    }
}
