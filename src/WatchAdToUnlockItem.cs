/*
 * CloseInfo destroys every active GameObject that carries this component.
 */
using UnityEngine;

public class WatchAdToUnlockItem : MonoBehaviour
{
	public static void CloseInfo ()
	{
		foreach (WatchAdToUnlockItem item in FindObjectsOfType<WatchAdToUnlockItem> ())
			Destroy (item.gameObject);
	}
}
