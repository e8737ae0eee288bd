/*
 * The win panel. It shows the finish time and bonus coins, and its buttons raise OnNext and
 * OnBack. Disabling the panel clears both events, so subscribers must attach again for each
 * showing.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinDialog : MonoBehaviour
{
    public event System.Action OnNext = () => { };
    public event System.Action OnBack = () => { };

    [SerializeField]
    private Button backButton;

    [SerializeField]
    private Button nextButton;

    [SerializeField]
    private Text timeText;

    [SerializeField]
    private Text bonusCoinText;

    private void Awake()
    {
        backButton.onClick.AddListener(OnBackButtonClicked);
        nextButton.onClick.AddListener(OnNextButtonClicked);
    }

    private void OnBackButtonClicked()
    {
        OnBack();
    }

    private void OnNextButtonClicked()
    {
        OnNext();
    }

    public void Show(float finshTime, int bonusCoin)
    {
        gameObject.SetActive(true);
        // The "0.00" format shows two decimals. For example, 12.345 becomes "12.35".
        timeText.text = finshTime.ToString("0.00");
        bonusCoinText.text = bonusCoin.ToString();
    }

    private void OnDisable()
    {
        ClearCallBacks();
    }

    private void ClearCallBacks()
    {
        // The events become null rather than empty handlers, so they need new subscribers before
        // the buttons are used again.
        OnNext = null;
        OnBack = null;
    }
}
