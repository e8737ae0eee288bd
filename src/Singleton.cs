/*
 * Gives each subclass one shared Instance. The getter creates a GameObject carrying the component
 * if none exists, and Awake keeps the first instance across scene loads while destroying the
 * GameObject of any later duplicate.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject(typeof(T).ToString());
                instance = go.AddComponent<T>();
            }
            return instance;
        }

        private set { }
    }

    public virtual void Awake()
    {
        if (instance == null)
        {
            instance = GetComponent<T>();
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            if (instance.GetInstanceID() != this.GetInstanceID())
            {
                Destroy(gameObject);

            }
        }

    }
}
