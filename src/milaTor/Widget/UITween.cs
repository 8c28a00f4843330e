/*
 * Tween marker identified by a string id. The static show and hide calls set shown on each
 * instance with that id, inactive ones included.
 */
using UnityEngine;

namespace milaTor.Widget
{
	public class UITween : MonoBehaviour
	{
		public string id;
		public bool shown;

		public static void ShowTween (string id)
		{
			Set (id, true);
		}

		public static void HideTween (string id)
		{
			Set (id, false);
		}

		static void Set (string id, bool show)
		{
			foreach (UITween t in FindObjectsOfType<UITween> (true))
				if (t.id == id)
					t.shown = show;
		}
	}
}
