/*
 * Scene component holding a list of object pools and a static handle to itself. On Awake it makes
 * a named parent object per pool under itself and prefills the pools marked InitAwake.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BraveLin
{
    public class DevPooling : MonoBehaviour
    {
        private static DevPooling instance;

        [SerializeField] private bool DestroyOnLoad = true;

        public List<PoolSetup> pools = new List<PoolSetup>();

        public static DevPooling Instance => instance;

        private void Awake()
        {


            // With DestroyOnLoad on, each new instance simply replaces the static handle.
            // Otherwise the first instance persists across scenes and later copies destroy their
            // own objects.
            if (DestroyOnLoad)
            {
                instance = this;
            }
            else
            {
                if (instance == null)
                {
                    instance = this;
                    DontDestroyOnLoad(gameObject);
                }
                else
                {
                    if (instance.GetInstanceID() != GetInstanceID())
                    {
                        Destroy(gameObject);
                    }
                }
            }

            foreach (var pool in pools)
            {
                var poolObject = new GameObject(pool.prefab.name + " - Parent ");
                poolObject.transform.SetParent(this.transform);
                if (pool.InitAwake)
                {
                    pool.Init(poolObject.transform);
                }
            }
        }

    }
}
