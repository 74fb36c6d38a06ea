using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the handlers of each EventDefine and calls them on PostEvent. A handler registered with a
/// sender is called only for events that sender posts.
/// </summary>
public class EventManager : MonoBehaviour
{
	public delegate void EventHandler(EventDefine eventID, object sender, System.EventArgs e);

	class Listener
	{
		public EventHandler handler;
		public object sender;
	}

	Dictionary<EventDefine, List<Listener>> listeners = new Dictionary<EventDefine, List<Listener>>();

	static EventManager s_Instance = null;
	public EventManager()
	{
		s_Instance = this;
	}

	public static EventManager Instance
	{
		get{ return s_Instance; }
	}

	public void RegisterEvent(EventDefine eventID, EventHandler handler)
	{
		RegisterEvent(eventID, handler, null);
	}

	public void RegisterEvent(EventDefine eventID, EventHandler handler, object sender)
	{
		List<Listener> list;
		if (!listeners.TryGetValue(eventID, out list))
		{
			list = new List<Listener>();
			listeners[eventID] = list;
		}
		list.Add(new Listener { handler = handler, sender = sender });
	}

	public void UnregisterEvent(EventDefine eventID, EventHandler handler)
	{
		UnregisterEvent(eventID, handler, null);
	}

	public void UnregisterEvent(EventDefine eventID, EventHandler handler, object sender)
	{
		List<Listener> list;
		if (!listeners.TryGetValue(eventID, out list)) return;
		list.RemoveAll(l => l.handler == handler && Equals(l.sender, sender));
	}

	public void PostEvent(EventDefine eventID, object sender)
	{
		PostEvent(eventID, sender, System.EventArgs.Empty);
	}

	public void PostEvent(EventDefine eventID, object sender, System.EventArgs e)
	{
		List<Listener> list;
		if (!listeners.TryGetValue(eventID, out list)) return;
		// A handler may register or unregister while the event is delivered.
		foreach (Listener l in list.ToArray())
		{
			if (l.sender == null || Equals(l.sender, sender))
			{
				l.handler(eventID, sender, e);
			}
		}
	}
}
