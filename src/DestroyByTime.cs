/*
 * Destroys its GameObject as soon as its particle system stops playing.
 */
using UnityEngine;

public class DestroyByTime : MonoBehaviour
{
    ParticleSystem ps;
    void Awake()
    {
        ps = GetComponent<ParticleSystem>();
    }

    void Update()
    {
        if (!ps.isPlaying)
        {
            Destroy(gameObject);
        }
    }
}
