/*
 * Pools prefab instances under a key read from each prefab's PoolType component. Spawn reuses the
 * first inactive instance or instantiates and enqueues a new one. SpawnWithMax also moves reused
 * instances to the back so the front stays the oldest, and once past its limit it hands back that
 * front instance.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EnumFactory<T> : MonoBehaviour
{
    [SerializeField] GameObject[] prefabs;

    Dictionary<T, GameObject> prefabsDic = new Dictionary<T, GameObject>();

    Dictionary<T, Queue<GameObject>> poolDic = new Dictionary<T, Queue<GameObject>>();

    public virtual void Awake()
    {
        foreach(var prefab in prefabs)
        {
            // Every prefab needs a PoolType<T> component with a distinct Type, since
            // Dictionary.Add throws on a duplicate key.
            var poolType = prefab.GetComponent<PoolType<T>>();
            var type = poolType.Type;

            prefabsDic.Add(type, prefab);
            poolDic.Add(type, new Queue<GameObject>());

        }
    }
    //Tạo đối tượng từ ENUM truyền vào
    public GameObject Spawn(T type)
    {
        foreach(var obj in poolDic[type])
        {
            // A destroyed entry ends the scan and leads to a fresh instance.
            if(obj == null)
            {
                break;
            }
            if (! obj.activeInHierarchy)
            {
                obj.SetActive(true);
               
                return obj;
            }
        }

        var newObj = Instantiate(prefabsDic[type]);

        poolDic[type].Enqueue(newObj);

        return newObj;
    }
    //Tạo đối tượng từ ENUM truyền vào có giới hạn tối đa
    public GameObject SpawnWithMax(T type, int Max)
    {
        int CountObj = 0;

        foreach (var obj in poolDic[type])
        {
            if (obj == null)
            {
                break;
            }
            if (!obj.activeInHierarchy)
            {
                obj.SetActive(true);

                // Moved to the back, as the oldest-first order below expects.
                poolDic[type] = new Queue<GameObject>(poolDic[type].Where(o => o != obj));
                poolDic[type].Enqueue(obj);

                return obj;
            }
            CountObj++;
        }
        Debug.Log("Display Object Pool: " + CountObj);
        // Reached only when no inactive instance was found. With Max 3, a fourth instance is still
        // created; once four are active, the front one moves to the back and is returned while
        // still active.
        if (CountObj > Max)
        {
            var newObj1 = poolDic[type].Dequeue();
            poolDic[type].Enqueue(newObj1);

            return newObj1;
        }
        var newObj = Instantiate(prefabsDic[type]);
        poolDic[type].Enqueue(newObj);
        return newObj;
    }
}
