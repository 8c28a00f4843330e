/*
 * Runs the title screen: Start makes sure the Main singleton exists, shows the Cover tween and
 * turns off each audio toggle whose persisted volume is zero. The toggle handlers write full or
 * zero volume back, and the buttons open or close settings, or change scene to help or the garage.
 */
using UnityEngine;
using UnityEngine.UI;

using DarkTonic.MasterAudio;
using milaTor.Widget;
public class Cover : MonoBehaviour
{
	public Toggle music;
	public Toggle sound;
	private bool isSettingOpen;

	void Start ()
	{
		Main.Sington ();
		UITween.ShowTween ("Cover");

		// Only exact zero switches a toggle off; any other volume leaves it in its scene state.
		if (PersistentAudioSettings.MixerVolume == 0) {
			sound.isOn = false;
		}

		if (PersistentAudioSettings.MusicVolume == 0) {
			music.isOn = false;
		}


	}

	public void OnSound (bool ison)
	{
		if (ison) {
			PersistentAudioSettings.MixerVolume = 1.0f;
		} else {
			PersistentAudioSettings.MixerVolume = 0.0f;
		}
	}

	public void OnMusic (bool ison)
	{
		if (ison) {
			PersistentAudioSettings.MusicVolume = 1.0f;
		} else {
			PersistentAudioSettings.MusicVolume = 0;
		}
	}

	public void OnSetting ()
	{
		// isSettingOpen mirrors the panel, so repeated calls alternate; OnCloseSetting clears it
		// so the next call shows again.
		if (!isSettingOpen) {
			isSettingOpen = true;
			UITween.ShowTween ("Setting");
		} else {
			isSettingOpen = false;
			UITween.HideTween ("Setting");
		}
	}

	public void OnCloseSetting ()
	{
		isSettingOpen = false;
		UITween.HideTween ("Setting");
	}

	public void OnHelp ()
	{
		ChangeScene.StartChange ("Help",2);
	}



	public void OnPlayer ()
	{
		Loading.LoadScene ("Garage","Loading");
	}
}
