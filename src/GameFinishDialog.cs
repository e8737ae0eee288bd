using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shown when one side of the duel reaches the target score.
/// </summary>
public class GameFinishDialog : BaseDialog
{
    [SerializeField] private Text winText;

    public void SetWinInfo(bool isPlayer1Win)
    {
        winText.text = isPlayer1Win ? "PLAYER A WIN" : "PLAYER B WIN";
    }
}
