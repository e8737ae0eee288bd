/*
 * Routes events by EventID: each ID keeps a list of callbacks, and PostEvent calls them in
 * registration order with an object payload. The extension methods go through the static Instance
 * set in Awake, so that Awake must have run before they are used.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Dispatcher : MonoBehaviour
{
    public static Dispatcher Instance;

    Dictionary<EventID, List<Action<object>>> eventDic = new Dictionary<EventID, List<Action<object>>>();

    private void Awake()
    {
        // The last Dispatcher to wake replaces any earlier one.
        Instance = this;
    }

    public void RegisterListener(EventID eventID, Action<object> CallBack)
    {
        if (!eventDic.ContainsKey(eventID))
        {
            eventDic.Add(eventID, new List<Action<object>> { CallBack });
        }
        else
        {
            eventDic[eventID].Add(CallBack);
        }
    }

    public void RemoveListener(EventID eventID, Action<object> CallBack)
    {
        if (!eventDic.ContainsKey(eventID))
        {
            return;
        }
        // Remove drops only the first matching delegate, so a callback registered twice still
        // stays registered once.
        eventDic[eventID].Remove(CallBack);
    }

    public void PostEvent(EventID eventID, object data)
    {
        if (!eventDic.ContainsKey(eventID))
        {
            return;
        }

        // Callbacks must not add or remove listeners for this ID while it posts, because the list
        // is being enumerated.
        foreach (var callback in eventDic[eventID])
        {
            callback(data);
        }
    }

    private void OnDestroy()
    {

    }
}
public static class Extension
{
    public static void RegisterListener(this MonoBehaviour m, EventID eventID, Action<object> callBack)
    {
        Debug.Log(m.gameObject.name);
        Dispatcher.Instance.RegisterListener(eventID, callBack);
    }

    public static void RemoveListener(this MonoBehaviour m, EventID eventID, Action<object> callBack)
    {
        Dispatcher.Instance.RemoveListener(eventID, callBack);
    }

    public static void PostEvent(this MonoBehaviour m, EventID eventID, object data)
    {
        Dispatcher.Instance.PostEvent(eventID, data);
    }
}
