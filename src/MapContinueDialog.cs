/*
 * Countdown dialog that offers a continue. Show starts a countdown that ticks once per second.
 * Events report whether the player continued, closed the dialog, or let the timer run out, and the
 * dialog hides itself in the last two cases.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MapContinueDialog : MonoBehaviour
{
    public const string NO_NETWORK_CONTENT = "Sorry! Fail Load Video At The Time!";
    public event Action OnCloseByButton = () => { };
    public event Action OnContinue = () => { };
    public event Action OnCloseByTime = () => { };
    [SerializeField] private Text countText;
    [SerializeField] private Button closeButton;
    [SerializeField] private Button continueButton;
    [SerializeField] private int Time = 10;
    public Text noNetWork;

    IEnumerator counter;

    public bool IsContinueClicked;
    public int ClickCount;

    private void Awake()
    {
        closeButton.onClick.AddListener(OnCloseButtonClicked);
        continueButton.onClick.AddListener(OnContinueButtonClicked);
    }
    /// <summary>
    /// Each activation clears the notice and resets the click state, so OnContinue fires at most
    /// once per showing.
    /// </summary>
    private void OnEnable()
    {
        noNetWork.text = string.Empty;
        IsContinueClicked = false;
        ClickCount = 0;
    }

    public virtual void OnCloseButtonClicked()
    {
        DisposeCounterRoutine();

        Hide();

        CallBackByCloseButton();
    }

    void OnContinueButtonClicked()
    {

        ClickCount++;
        // From the fifth click on, the no-network notice is shown; clicks still count after a
        // continue was accepted.
        if (ClickCount > 4)
        {
            DisplayNoNetWork();
        }

        if (IsContinueClicked)
        {
            return;
        }

        // The countdown keeps running after a continue, so the timer can still close the dialog.
        IsContinueClicked = true;
        OnContinue();
    }

    public void Show()
    {
        // The object is activated first, because a coroutine cannot start on an inactive object.
        gameObject.SetActive(true);

        DisposeCounterRoutine();

        StartCountRoutine();
    }

    void StartCountRoutine()
    {
        counter = ShowCountTimeRoutine();
        StartCoroutine(counter);
    }

    IEnumerator ShowCountTimeRoutine()
    {
        int displayTime = Time;
        // The countdown runs from Time down to 0 inclusive, so Time 10 shows 11 numbers over about
        // 11 s.
        while (displayTime >= 0)
        {
            countText.text = displayTime.ToString();
            yield return new WaitForSeconds(1);
            displayTime--;
        }

        OnCloseByTime();

        Hide();
    }

    protected void DisposeCounterRoutine()
    {
        if (counter != null)
        {
            StopCoroutine(counter);
        }
    }

    public void Hide()
    {
        DisposeCounterRoutine();

        gameObject.SetActive(false);
    }

    protected void CallBackByCloseButton()
    {
        OnCloseByButton();
    }

    public void DisplayNoNetWork()
    {
        noNetWork.text = NO_NETWORK_CONTENT;
    }
}
