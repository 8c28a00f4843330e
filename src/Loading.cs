/*
 * Stores the target scene statically and opens the loading scene, whose Start then loads the
 * target.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
{
	static string target;

	public static void LoadScene (string scene, string loadingScene)
	{
		target = scene;
		SceneManager.LoadScene (loadingScene);
	}

	void Start ()
	{
		SceneManager.LoadScene (target);
	}
}
