/*
 * Loads a named scene when a delayed call fires after the given seconds.
 */
using UnityEngine.SceneManagement;
using DG.Tweening;

public static class ChangeScene
{
	public static void StartChange (string scene, float seconds)
	{
		DOVirtual.DelayedCall (seconds, () => SceneManager.LoadScene (scene));
	}
}
