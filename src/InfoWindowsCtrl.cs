/*
 * Creates a bare InfoWindow object that logs the text and remembers a target plus the message
 * names for yes and no. Yes and No send their message and destroy the window; No sends only when a
 * name was given.
 */
using UnityEngine;

public class InfoWindowsCtrl : MonoBehaviour
{
	public GameObject target;
	public string yesMethod;
	public string noMethod;

	public static void AddInfo (GameObject target, string text, string yesMethod, bool flag, string noMethod)
	{
		InfoWindowsCtrl info = new GameObject ("InfoWindow").AddComponent<InfoWindowsCtrl> ();
		info.target = target;
		info.yesMethod = yesMethod;
		info.noMethod = noMethod;
		Debug.Log (text);
	}

	public void Yes ()
	{
		target.SendMessage (yesMethod);
		Destroy (gameObject);
	}

	public void No ()
	{
		if (!string.IsNullOrEmpty (noMethod))
			target.SendMessage (noMethod);
		Destroy (gameObject);
	}
}
