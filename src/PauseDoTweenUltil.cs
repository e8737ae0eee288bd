/*
 * Pauses or resumes the DOTweenAnimation on the same object, from the Space and R keys checked
 * each frame or through the public Pause and Resume methods.
 */
using DG.Tweening;
using UnityEngine;

public class PauseDoTweenUltil : MonoBehaviour
{
    private DOTweenAnimation dot;

    private void Awake()
    {
        dot = GetComponent<DOTweenAnimation>();
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Pause();
        }

        if (Input.GetKeyDown(KeyCode.R))
        {
            Resume();
        }
    }

    public void Pause()
    {
        dot.DOPause();
    }

    public void Resume()
    {
        dot.DOPlay();
    }
}
