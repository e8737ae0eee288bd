/*
 * Runs a star with two ways to be destroyed. Touching a Star-tagged collider spawns particles and
 * reports a loss to MapController. DestroyByArrow spawns particles and plays a collect sound.
 */
using UnityEngine;

public class Star : MonoBehaviour
{
    [SerializeField] private GameObject particlePrefab;

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag(TAGS.Star))
        {
            // Destroy takes effect at the end of the frame, so the position read on the next line
            // is still valid.
            Destroy(gameObject);
            Instantiate(particlePrefab, transform.position, Quaternion.identity);
            if ( MapController.Instance != null )
            {
                MapController.Instance.LoseProcessing();
            }
        }
    }

    public void DestroyByArrow()
    {
        Destroy(gameObject);
        Instantiate(particlePrefab, transform.position, Quaternion.identity);
        Singleton<SoundManager>.Instance.PlayOneShot("collectItem");

    }
}
