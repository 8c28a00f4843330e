/*
 * Base for UI widgets: an id from WidgetName, show and hide events raised by WidgetManager, and a
 * call that removes the widget from the manager's cache and stack.
 */
using UnityEngine;

namespace milaTor.Widget
{
	public enum WidgetName { DailyPanel, FirstPuechasePanel, ShopPanel, SettingPanel }

	public class Widget : MonoBehaviour
	{
		public WidgetName Id;
		public WidgetEvent OnShow = new WidgetEvent ();
		public WidgetEvent OnHide = new WidgetEvent ();

		protected virtual void Awake ()
		{
		}

		public void DestroyWidget ()
		{
			if (WidgetManager.Instance != null)
				WidgetManager.Instance.Forget (this);
		}
	}
}
