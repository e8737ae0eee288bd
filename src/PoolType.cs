/*
 * Tags a prefab with the key that EnumFactory<T> pools it under.
 */
using UnityEngine;

public class PoolType<T> : MonoBehaviour
{
    public T Type;
}
