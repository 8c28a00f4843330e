/*
 * Observer registry keyed by notification name. Components subscribe to a name, and
 * PostNotification delivers a Notification to each of them through SendMessage, using that name as
 * the method name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NotificationCenter
{
	public static NotificationCenter DefaultCenter = new NotificationCenter ();
	Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>> ();

	public void AddObserver (Component observer, string name)
	{
		// Duplicates are not checked, so an observer added twice is messaged twice.
		if (!observers.ContainsKey (name))
			observers [name] = new List<Component> ();
		observers [name].Add (observer);
	}

	public void PostNotification (Component sender, string name, Hashtable data = null)
	{
		List<Component> list;
		if (!observers.TryGetValue (name, out list))
			return;
		// Destroyed observers compare equal to null and are pruned before delivery.
		list.RemoveAll (o => o == null);
		Notification note = new Notification (sender, name, data);
		// Iterates over a copy, so observers can subscribe during delivery without breaking the
		// loop.
		foreach (Component o in list.ToArray ())
			o.SendMessage (name, note);
	}

	public class Notification
	{
		public Component sender;
		public string name;
		public Hashtable data;

		public Notification (Component sender, string name, Hashtable data)
		{
			this.sender = sender;
			this.name = name;
			this.data = data;
		}
	}
}
