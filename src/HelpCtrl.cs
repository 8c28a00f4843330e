/*
 * Help screen: shows the "Help" tween when enabled; its buttons change scene to SceneSelect or
 * Cover.
 */
using UnityEngine;
using milaTor.Widget;

public class HelpCtrl : MonoBehaviour {

	public void OnPlay()
	{
		ChangeScene.StartChange ("SceneSelect", 2);
	}

	void OnEnable ()
	{
		UITween.ShowTween ("Help");
	}
		
public void OnBack(){
		ChangeScene.StartChange ("Cover", 2);
	}
}
