/*
 * A confirmation dialog: Yes quits the application, and No hides the dialog through BaseDialog's
 * Hide. Button listeners are attached in Start.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
public class ExitDialog : BaseDialog
{
    
    
    [SerializeField] Button yesButton;
    [SerializeField] Button noButton;

    private void Start()
    {
        yesButton.onClick.AddListener(OnYesButtonClicked);
        noButton.onClick.AddListener(OnNoButtonClicked);
    }

    void OnYesButtonClicked()
    {
        Application.Quit();
    }

    void OnNoButtonClicked()
    {
        Hide();
    }

}
