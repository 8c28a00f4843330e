/*
 * Keeps one instance per WidgetName, loaded from the database's prefab path and parented under the
 * manager. It also keeps a display stack. Push moves a widget to the top, activates it and raises
 * OnShow. Pop deactivates the top widget, removes it and raises OnHide. Awake pre-loads entries
 * marked PoolOnLoad and leaves them inactive.
 */
using System.Collections.Generic;
using UnityEngine;

namespace milaTor.Widget
{
	public class WidgetManager : wSingleton<WidgetManager>
	{
		public WidgetDatabase database;
		Dictionary<WidgetName, Widget> widgets = new Dictionary<WidgetName, Widget> ();
		List<Widget> stack = new List<Widget> ();

		public int nowStackSize { get { return stack.Count; } }

		public override void Awake ()
		{
			base.Awake ();
			foreach (WidgetData d in database.GetDatabase ())
				if (d.PoolOnLoad)
					Get (d.Id).gameObject.SetActive (false);
		}

		Widget Get (WidgetName id)
		{
			Widget w;
			if (widgets.TryGetValue (id, out w))
				return w;
			string path = null;
			// With duplicate ids the last matching entry's path wins.
			foreach (WidgetData d in database.GetDatabase ())
				if (d.Id == id)
					path = d.perfabPath;
			GameObject go = Instantiate (Resources.Load (path)) as GameObject;
			go.transform.SetParent (transform, false);
			w = go.GetComponent<Widget> ();
			w.Id = id;
			widgets [id] = w;
			return w;
		}

		public void Push (WidgetName id, bool flag1, bool flag2, bool flag3, bool flag4)
		{
			Widget w = Get (id);
			// Removing before adding moves an already-stacked widget to the top instead of listing
			// it twice.
			stack.Remove (w);
			stack.Add (w);
			w.gameObject.SetActive (true);
			w.OnShow.Invoke ();
		}

		public void Pop (bool flag)
		{
			// Expects a non-empty stack; GetTopWidget returns null when the stack is empty.
			Widget w = GetTopWidget ();
			w.gameObject.SetActive (false);
			stack.Remove (w);
			w.OnHide.Invoke ();
		}

		public Widget GetTopWidget ()
		{
			return stack.Count > 0 ? stack [stack.Count - 1] : null;
		}

		internal void Forget (Widget w)
		{
			widgets.Remove (w.Id);
			stack.Remove (w);
		}
	}
}
