/*
 * Generic persistent singleton for MonoBehaviours. The first instance to wake becomes Instance and
 * survives scene loads, and later ones destroy their objects. Reading Instance when none exists,
 * or after it was destroyed, creates a new GameObject holding T.
 */
using UnityEngine;

namespace BraveLin
{
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = CreatNewInstance();
                }
                return instance;
            }
        }


        public virtual void Awake()
        {
            if (instance == null)
            {
                instance = GetComponent<T>();
                DontDestroyOnLoad(gameObject);
                Debug.Log("1");
            }
            else
            {
                if (instance != null && instance.GetInstanceID() != GetInstanceID())
                {
                    Debug.Log("2");
                    Destroy(gameObject);
                }
            }
        }

        private static T CreatNewInstance()
        {
            GameObject g = new GameObject(typeof(T).ToString());
            // AddComponent runs Awake at once. That Awake finds instance still null, so it
            // registers and persists this new component.
            return g.AddComponent<T>();
        }
    }
}
