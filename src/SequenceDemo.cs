using DG.Tweening;
using UnityEngine;

public class SequenceDemo : MonoBehaviour
{
    private Tween tweenX;
    private Tween tweenY;

    private Sequence sequence;

    private void Awake()
    {
        // tweenX lives inside the sequence, so the P and R keys play and restart it through the
        // sequence.
        tweenX = transform.DOMoveX(5f, 5f, false).OnRewind(OnRewind).SetAutoKill(false);
        // tweenY auto-kills and lives inside the sequence, so it is only replayed by restarting
        // the sequence.
        tweenY = transform.DOMoveY(5, 5f, false).OnRewind(OnYReWind);

        // SetAutoKill(false) keeps the sequence alive after completing, so Space can still restart
        // it.
        sequence = DOTween.Sequence().SetAutoKill(false);
        // Order: move X over 5s, log, wait 2s, log, move Y over 5s; about 12s in all.
        sequence.Append(tweenX)
            .AppendCallback(AppendCallBAck)
            .AppendInterval(2)
            .AppendCallback(AppendCallBAck)
            .Append(tweenY).Play();
    }

    private void AppendCallBAck()
    {
        Debug.Log("AppendCallBAck");
    }

    private void OnYReWind()
    {
        Debug.Log("On Y rewind!");
    }

    private void OnRewind()
    {
        Debug.Log("On rewind!");
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // The true argument includes any sequence delay on restart.
            sequence.Restart(true);
        }

        if (Input.GetKeyDown(KeyCode.P))
        {
            sequence.Play();
        }

        if (Input.GetKeyDown(KeyCode.R))
        {
            sequence.Restart(true);
        }
    }
}
