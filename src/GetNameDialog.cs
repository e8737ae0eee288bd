/*
 * Popup that asks the player for a name. Show pops the panel in, and typing clears the warning. OK
 * warns when the name is too short. Otherwise it stores the name, sends it to PlayfabController
 * and shows a confirmation, then after a pause hides the popup and opens the leaderboard.
 */
using System.Collections;
using System.Collections.Generic;
using BraveLin;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GetNameDialog : MonoBehaviour
{
    [SerializeField] private Button okButton;
    [SerializeField] private Button closeButton;
    [SerializeField] private InputField nameInputField;
    [SerializeField] private Transform content;
    [SerializeField] private GameObject noticeWarning;
    [SerializeField] private Transform updateInfoText;

    private bool isOkClicked = false;

    public void Show()
    {
        gameObject.SetActive(true);
        content.localScale = Vector3.zero;
        content.DOScale(1f, 0.2f).SetEase(Ease.InOutBounce).Play();
    }

    void Awake()
    {
        okButton.onClick.AddListener(OnOkButtonClicked);
        closeButton.onClick.AddListener(OnCloseButtonClicked);
        nameInputField.onValueChanged.AddListener(OnValueChangedInput);

        noticeWarning.SetActive(false);
        updateInfoText.gameObject.SetActive(false);
    }

    private void OnValueChangedInput(string arg0)
    {
        noticeWarning.SetActive(false);
    }

    private void OnOkButtonClicked()
    {
        // After one name is accepted, further OK clicks do nothing for the life of this component,
        // which blocks a double submit.
        if (isOkClicked)
        {
            return;
        }

        // At least 3 characters are needed: Al shows the warning, Ali is accepted.
        if (nameInputField.text.Length >= 3)
        {
            isOkClicked = true;

            Game.PlayerName = nameInputField.text;

            Singleton<PlayfabController>.Instance.UpdateDisplayName(Game.PlayerName);

            updateInfoText.localScale = Vector3.zero;
            updateInfoText.gameObject.SetActive(true);
            updateInfoText.DOScale(1f, 0.5f).SetEase(Ease.InOutBounce).Play();

            StartCoroutine(HideRoutine());
        }
        else
        {
            noticeWarning.SetActive(true);
        }
    }

    private IEnumerator HideRoutine()
    {
        // Closing the dialog during this 1.5 s wait deactivates it, which stops the coroutine, so
        // the leaderboard is not opened.
        yield return new WaitForSeconds(1.5f);

        content.transform.DOScale(1f, 0.2f).Play().OnComplete(() =>
        {
            gameObject.SetActive(false);
            FindObjectOfType<StartGameUI>().ShowLeaderBoard();
        });
    }

    private void OnCloseButtonClicked()
    {
        gameObject.SetActive(false);
    }
}
