/*
 * Broadcasts UI events to listeners kept per event in the order they were added; this class has no
 * way to remove one, and sending an event nobody listens to does nothing.
 */
using System;
using System.Collections.Generic;

public class UINotify
{
    private readonly Dictionary<UIEvent, List<Action<object[]>>> listeners = new Dictionary<UIEvent, List<Action<object[]>>>();

    public void AddListener(UIEvent uiEvent, Action<object[]> listener)
    {
        if (!listeners.ContainsKey(uiEvent))
            listeners[uiEvent] = new List<Action<object[]>>();
        listeners[uiEvent].Add(listener);
    }

    public void SendNotification(UIEvent uiEvent, params object[] args)
    {
        // The list is copied before the calls, so a listener added during a send first hears the
        // next one.
        if (listeners.TryGetValue(uiEvent, out List<Action<object[]>> list))
            foreach (Action<object[]> listener in list.ToArray())
                listener(args);
    }
}
