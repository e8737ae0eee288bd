/*
 * A bomb that explodes the first time an arrow-tagged collider enters its trigger. It shows the
 * explosion object, hides the bomb graphic and plays the "explosion" sound. isExplosed ignores
 * later hits.
 */
using System.Collections;
using UnityEngine;

public class MapBoom : MonoBehaviour
{
    [SerializeField]
    private GameObject explose;

    [SerializeField]
    private GameObject boomGraphic;

    private bool isExplosed;

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (isExplosed)
        {
            return;
        }

        if (col.CompareTag(TAGS.Arrow))
        {
            Explose();
        }
    }

    private void Explose()
    {
        isExplosed = true;
        explose.SetActive(true);
        StartCoroutine(ActiveBox());
        boomGraphic.SetActive(false);
        Singleton<SoundManager>.Instance.PlayOneShot("explosion");
    }

    private IEnumerator ActiveBox()
    {
        // The explosion's collider stays enabled for only 0.05 seconds, so it hits only what
        // overlaps it right away.
        yield return new WaitForSeconds(0.05f);
        explose.GetComponent<Collider2D>().enabled = false;
    }
}
