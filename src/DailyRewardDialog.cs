/*
 * Shows the day reward items, unlocks the one matching a claim number, adds its gold when it is
 * collected, then shrinks and hides itself. Items report collection through OnItemCollected,
 * subscribed in Start and removed in OnDestroy.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class DailyRewardDialog : MonoBehaviour
{
    [SerializeField] List<DayItem> days;
    [SerializeField] Transform content;

    private void Awake()
    {
        // The content starts at zero scale so Show can grow it in.
        content.localScale = Vector3.zero;
    }

    private void Start()
    {
        foreach (var day in days)
        {
            day.OnItemCollected += Day_OnItemCollected;
        }
    }

    public void SetRewardDay(int day)
    {
        // A zero or negative day, including the -1 for a repeat claim, leaves every item as it
        // was.
        if (day <= 0)
        {
            return;
        }
        DisplayDay(day);
    }

    private void DisplayDay(int day)
    {
        // Claim numbers wrap around the item list: with 7 items, day 8 gives index 0 and day 14
        // gives index 6.
        int index = (day -1) % days.Count;
      
        for (int i = 0; i < days.Count; i++)
        {
            if (i == index)
            {
                days[index].ShowTakeOn();
            }
            else
            {
                days[i].ShowTakeOff();
            }
        }
    }

    private void Day_OnItemCollected(DayItem day)
    {
        Debug.Log("rewarded: " + day.Day + " - " + day.GiveGold);

        Game.Gold += day.GiveGold;

        content.transform.DOScale(0, 0.2f).Play().OnComplete(() => { gameObject.SetActive(false); });
    }

    private void OnDestroy()
    {
        foreach (var day in days)
        {
            day.OnItemCollected -= Day_OnItemCollected;
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
        content.transform.DOScale(1,0.25f).SetEase(Ease.InOutBounce).SetDelay(1).Play();
    }
}
