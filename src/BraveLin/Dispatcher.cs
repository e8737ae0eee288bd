/*
 * Global event hub that keeps the listeners of each EventID in a list. Posting an event calls that
 * id's listeners in the order they registered, passing the sender and a data object. The extension
 * methods let any Component reach the shared Dispatcher singleton.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BraveLin
{
    public class Dispatcher : Singleton<Dispatcher>
    {
        private Dictionary<EventID, List<Action<Component, object>>> actionsDic = new Dictionary<EventID, List<Action<Component, object>>>();

        public void RegisterListener(EventID eventID, Action<Component, object> action)
        {
            if (!actionsDic.ContainsKey(eventID))
            {
                List<Action<Component, object>> list = new List<Action<Component, object>>();
                list.Add(action);
                actionsDic.Add(eventID, list);
            }
            else
            {
                // Registering the same delegate twice adds it twice, so it runs twice per post.
                actionsDic[eventID].Add(action);
            }
        }

        public void RemoveListener(EventID eventID, Action<Component, object> action)
        {
            if (!actionsDic.ContainsKey(eventID))
            {
                throw new Exception("This " + eventID + "not have a call back funtion!");
            }

            // This throws only for ids that never had a listener. List.Remove drops just the first
            // matching delegate.
            actionsDic[eventID].Remove(action);
        }

        public void PostEvent(Component c, EventID eventID, object data)
        {
            if (!actionsDic.ContainsKey(eventID))
            {
                // Posting an id that never had a listener throws. An id whose listeners were all
                // removed posts to an empty list without error.
                throw new Exception("This " + eventID + "not register");
            }

            // Listeners must not add or remove listeners of this same id while it posts, because
            // changing a list during foreach makes the enumeration throw.
            foreach (Action<Component, object> action in actionsDic[eventID])
            {
                action.Invoke(c, data);
            }
        }
    }

    public static class DispatcherExtension
    {
        public static void RegisterListener(this Component c, EventID eventID, Action<Component, object> action)
        {
            Dispatcher.Instance.RegisterListener(eventID, action);
        }

        public static void PostEvent(this Component c, EventID eventID, object data)
        {
            Dispatcher.Instance.PostEvent(c, eventID, data);
        }

        public static void RemoveListener(this Component c, EventID eventID, Action<Component, object> action)
        {
            Dispatcher.Instance.RemoveListener(eventID, action);
        }
    }
}
