/*
 * Routes named events to handlers and keeps one handler per name, so adding under an existing name
 * replaces the old handler instead of combining them. Dispatching an unknown name only logs it,
 * and removing an unknown name is ignored.
 */
using System.Collections.Generic;
using UnityEngine;

public class DelegateHandler
{
    private Dictionary<string, EventFunction> eventDy;
    public delegate void EventFunction(string eventName, object value);

    public DelegateHandler()
    {
        eventDy = new Dictionary<string, EventFunction>();
    }

    public void AddEventListener(string eventName, EventFunction handler)
    {
        if (eventDy.ContainsKey(eventName))
        {
            eventDy[eventName] = handler;
        }
        else
        {
            eventDy.Add(eventName, handler);
        }
    }

    public void EventDispatch(string eventName, object value)
    {
        if (eventDy.ContainsKey(eventName))
        {
            // The handler receives the event name as well as the value, so one handler can serve
            // several names.
            eventDy[eventName].Invoke(eventName, value);
        }
        else
        {
            Debug.Log(string.Format("EventDispatch: {0} is not find",eventName));
        }
    }

    public void RemoveEventListener(string eventName)
    {
        if (eventDy.ContainsKey(eventName))
        {
            eventDy.Remove(eventName);
        }
    }
}
