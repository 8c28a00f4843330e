/*
 * Sends a named message to a GameObject after the given number of seconds.
 */
using UnityEngine;
using DG.Tweening;

public static class FadeEffect
{
	public static void DoFade (float seconds, GameObject target, string method)
	{
		DOVirtual.DelayedCall (seconds, () => target.SendMessage (method));
	}
}
