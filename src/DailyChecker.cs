/*
 * Records the calendar days a reward is claimed on, saved as JSON in PlayerPrefs, and returns
 * today's claim number.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class JsonWapper<T>
{
    public List<T> data = new List<T>();
}
public class DailyChecker : MonoBehaviour
{
    const string DAILY_KEY = "DAILY_KEY";
    JsonWapper<int> wrapper = new JsonWapper<int>();
    [SerializeField, Range(100,1000)]
    int ClearDayNumber = 200;
    public int GetRewardDay()
    {
        if (PlayerPrefs.HasKey(DAILY_KEY))
        {
            var json = PlayerPrefs.GetString(DAILY_KEY);
            Debug.Log("Json :" + json);

            wrapper = JsonUtility.FromJson<JsonWapper<int>>(json);
        }

        var currentDay = GetDayToInt(DateTime.Now);
        // Today is already recorded, so a repeat call on the same day yields -1.
        if (wrapper.data.Contains(currentDay))
        {
            return -1;
        }
        wrapper.data.Add(currentDay);
        // This is read before the reset below, so claim ClearDayNumber+1 still returns that count
        // while the saved list restarts with today alone.
        var top = wrapper.data.Count;

        if (wrapper.data.Count > ClearDayNumber)
        {
            wrapper.data.Clear();
            wrapper.data.Add(currentDay);
        }
        var jsonSave = JsonUtility.ToJson(wrapper);
        PlayerPrefs.SetString(DAILY_KEY, jsonSave);

        return top;
    }

    private int GetDayToInt(DateTime date)
    {
        // The digits read as year, two-digit month and two-digit day, giving one distinct int per
        // date.
        return date.Year * 10000 + date.Month * 100 + date.Day;
    }
}
