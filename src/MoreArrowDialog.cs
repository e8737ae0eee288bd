/*
 * A continue dialog whose close button buys the extra arrows for 500 gold. Each enable resets the
 * click flags, the click count and the network message.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoreArrowDialog : MapContinueDialog
{
    public bool IsCloseClicked;

    private int NeedGold = 500;

    private void OnEnable()
    {
        noNetWork.text = string.Empty;
        IsCloseClicked = false;
        IsContinueClicked = false;
        ClickCount = 0;
    }

    public override void OnCloseButtonClicked()
    {
        if (IsCloseClicked)
        {
            return;
        }

        IsCloseClicked = true;
       
        // With too little gold, IsCloseClicked stays true, so later presses are ignored until the
        // dialog is enabled again.
        if (Game.Gold >= NeedGold)
        {
            Game.Gold -= NeedGold;
            DisposeCounterRoutine();
            Hide();
            CallBackByCloseButton();
        }
    }
}
