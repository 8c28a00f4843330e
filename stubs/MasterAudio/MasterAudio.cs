// Plain stand-in for the audio manager: prints the sounds it plays; volumes kept in PlayerPrefs.
using UnityEngine;

namespace DarkTonic.MasterAudio {
	public static class MasterAudio {
		public static void PlaySound (string name)
		{
			if (PersistentAudioSettings.MixerVolume != 0) Debug.Log ("MasterAudio plays " + name);
		}
	}

	public static class PersistentAudioSettings {
		public static float MixerVolume { get => PlayerPrefs.GetFloat ("MixerVolume", 1); set => PlayerPrefs.SetFloat ("MixerVolume", value); }
		public static float MusicVolume { get => PlayerPrefs.GetFloat ("MusicVolume", 1); set => PlayerPrefs.SetFloat ("MusicVolume", value); }
	}
}
