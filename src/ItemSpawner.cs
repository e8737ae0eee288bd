/*
 * Spawns pickup items at intervals, drawing on per-type object pools. Awake maps each prefab's
 * ItemType to its prefab, and Spawn starts an endless loop that runs until StopSpawn. Each pass
 * waits Rate seconds and picks a random prefab. It then reuses an inactive pooled instance of that
 * type, or instantiates a new one, and places it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemSpawner : MonoBehaviour {
    [SerializeField]
    private Transform StartTransform;
    [SerializeField]
    private Transform EndTransform;
    [SerializeField]
    private List<GameObject> itemPrefabs;
    [SerializeField]
    private bool SpawnOnStart;
    [Header("Spawn Control")]
    public float Rate = 5f;
    private Dictionary<ItemType, GameObject> prefabDiction = new Dictionary<ItemType, GameObject>();
    private Dictionary<ItemType, List<GameObject>> itemsPool = new Dictionary<ItemType, List<GameObject>>();
    private void Awake() {
        foreach (GameObject prefab in itemPrefabs) {
            BaseItem baseItem = prefab.GetComponent<BaseItem>();
            // Dictionary.Add throws on a duplicate key, so the prefab list may hold each ItemType
            // only once.
            prefabDiction.Add(baseItem.Type, prefab);
        }
        if (SpawnOnStart) {
            Spawn();
        }
    }
    public void Spawn() {
        StartCoroutine(SpawnRoutine());
    }
    private IEnumerator SpawnRoutine() {
        for (;;) {
            // Rate is read on every pass, so a change made between spawns applies from the next
            // wait.
            yield return new WaitForSeconds(Rate);
            GameObject random = Util.RadomFromList<GameObject>(itemPrefabs);
            BaseItem baseItem = random.GetComponent<BaseItem>();
            GameObject item = Spawn(baseItem.Type);
            Vector3 itemPos = Vector3.zero;
            if (baseItem.Type == ItemType.Boom) {
                // Boom items keep the start height but sit 8 or 9 units left or right of x = 0,
                // because the integer Random.Range excludes 10.
                float distance = Random.Range(8, 10);
                float sign = (Random.value > 0.5f) ? 1f : -1f;
                itemPos = StartTransform.position;
                itemPos.x = distance * sign;
            } else {
                // Other items land at a random point on the segment from StartTransform to
                // EndTransform.
                itemPos = StartTransform.position + Random.value * (EndTransform.position - StartTransform.position);
            }
            item.transform.position = itemPos;
        }
    }
    private GameObject Spawn(ItemType type) {
        if (!itemsPool.ContainsKey(type)) {
            itemsPool.Add(type, new List<GameObject>());
        }
        foreach (GameObject pooledItem in itemsPool[type]) {
            if (!pooledItem.activeInHierarchy) {
                pooledItem.SetActive(true);
                return pooledItem;
            }
        }
        GameObject newItem = Instantiate(prefabDiction[type]);
        itemsPool[type].Add(newItem);
        return newItem;
    }
    public void StopSpawn() {
        StopAllCoroutines();
    }
}
