/*
 * Quit dialog buttons: Yes quits the application, No destroys this dialog, ShowMoreGame opens the
 * more-games view then destroys it.
 */
using UnityEngine;

public class ExitGame : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}

	public void Yes(){
		Application.Quit();
		Debug.Log("Application.Quit ();");
	}

	public void No(){
		Destroy(gameObject);
	}

	public void ShowMoreGame(){
				
		ZenmerexGames.Common.Singleton<ZenmerexGames.MoreGames.MoreGamesManager>.GetInstance ().Show ();
		Destroy (gameObject);
	}
}
