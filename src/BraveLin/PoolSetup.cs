/*
 * A reusable pool of prefab copies. Init prefills inactive copies under a parent, GetObject hands
 * out the first inactive copy or makes a new one, and DePooling returns a copy by deactivating it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BraveLin
{
    [System.Serializable]
    public class PoolSetup
    {
        public GameObject prefab;
        public bool InitAwake;
        public int InitNumber;
        public bool ShowProcessing;
        private Transform parent;

        public List<GameObject> pools = new List<GameObject>();

        public void Init(Transform parent)
        {
            this.parent = parent;
            for (int i = 0; i < InitNumber; i++)
            {
                var g = Object.Instantiate(prefab, parent);
                g.SetActive(false);

                pools.Add(g);
            }
        }

        public GameObject GetObject()
        {
            GameObject pickObject = null;

            for (int i = 0; i < pools.Count; i++)
            {
                // A copy counts as free when it is not active in the hierarchy. The scan is linear
                // over every copy made so far.
                if (!pools[i].activeInHierarchy)
                {
                    pickObject = pools[i];
                    break;
                }
            }

            if (pickObject == null)
            {
                // Without a prior Init call the parent is unset, so new copies are made at the
                // scene root.
                pickObject = Object.Instantiate(prefab, parent);
                pools.Add(pickObject);
            }

            pickObject.SetActive(true);
            // Handed-out copies are detached to the scene root and stay there after DePooling,
            // while the list still tracks them.
            pickObject.transform.SetParent(null);
            return pickObject;
        }
    }

    public static class PoolExtension
    {
        public static void DePooling(this GameObject g)
        {
            g.SetActive(false);
 
        }
    }
}
