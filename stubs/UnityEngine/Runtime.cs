// Plain stand-in for the Unity engine: time, input, saved prefs, log, audio, animation, rendering data and web requests.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode { None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Space, Return, Escape }

	public static class Input
	{
		static HashSet<KeyCode> pressed = new HashSet<KeyCode> (), down = new HashSet<KeyCode> ();
		public static void Press (KeyCode key) { pressed.Add (key); }
		public static bool GetKeyDown (KeyCode key) { return down.Contains (key); }
		internal static void BeginFrame ()
		{
			down = pressed;
			pressed = new HashSet<KeyCode> ();
		}
		internal static void EndFrame () { down.Clear (); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loadedFrom;
		public static string Path { get { return Environment.GetEnvironmentVariable ("PLAYERPREFS") ?? "PlayerPrefs.txt"; } }

		static Dictionary<string, string> Values {
			get {
				if (values == null || loadedFrom != Path) {
					loadedFrom = Path;
					values = File.Exists (Path) ? File.ReadAllLines (Path).Select (l => l.Split ('\t')).Where (p => p.Length == 2).ToDictionary (p => p [0], p => p [1]) : new Dictionary<string, string> ();
				}
				return values;
			}
		}

		/// <summary>
		/// Every set rewrites the whole file at once. Unity keeps changes in memory until
		/// PlayerPrefs.Save or a normal quit.
		/// </summary>
		static void Set (string key, string value)
		{
			Values [key] = value;
			File.WriteAllLines (Path, Values.Select (p => p.Key + "\t" + p.Value));
		}

		public static int GetInt (string key, int defaultValue = 0) { string v; return Values.TryGetValue (key, out v) ? int.Parse (v) : defaultValue; }
		public static float GetFloat (string key, float defaultValue = 0) { string v; return Values.TryGetValue (key, out v) ? float.Parse (v, CultureInfo.InvariantCulture) : defaultValue; }
		public static string GetString (string key, string defaultValue = "") { string v; return Values.TryGetValue (key, out v) ? v : defaultValue; }
		public static void SetInt (string key, int value) { Set (key, value.ToString ()); }
		public static void SetFloat (string key, float value) { Set (key, value.ToString (CultureInfo.InvariantCulture)); }
		public static void SetString (string key, string value) { Set (key, value); }
		public static void DeleteAll ()
		{
			Values.Clear ();
			File.Delete (Path);
		}
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
		public static void LogError (object message) { Console.WriteLine ("ERROR: " + message); }
	}

	public static class Application
	{
		/// <summary>
		/// Quit and OpenURL only print a line for the tests to find. Unity closes the player or
		/// opens the link in a browser.
		/// </summary>
		public static void Quit () { Console.WriteLine ("Application.Quit: the game closes"); }
		public static void OpenURL (string url) { Console.WriteLine ("Application.OpenURL: " + url); }
	}

	public class Collider : Component { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Material () { }
		public Material (Material source) { color = source.color; name = source.name; }
	}

	public class Renderer : Component
	{
		public Material sharedMaterial = new Material ();
		bool ownMaterial;
		public Material material {
			get {
				if (!ownMaterial) sharedMaterial = new Material (sharedMaterial);
				ownMaterial = true;
				return sharedMaterial;
			}
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, playOnAwake = true;
		public void Play () { Console.WriteLine ("AudioSource on " + name + " plays " + (clip != null ? clip.name : "nothing")); }
	}

	public class Animator : Behaviour
	{
		public float speed = 1;
		public string state;
		void Show (string what) { Console.WriteLine ("Animator on " + name + ": " + what); }
		public void Play (string stateName, int layer = -1, float normalizedTime = 0)
		{
			state = stateName;
			Show ("play " + stateName);
		}
		public void CrossFade (string stateName, float duration)
		{
			state = stateName;
			Show ("cross-fade to " + stateName);
		}
		public void SetTrigger (string trigger) { Show ("trigger " + trigger); }
	}

	public enum TextureFormat { RGB24, RGBA32 }

	public class Texture2D : Object
	{
		public int width, height;
		public Texture2D (int width, int height, TextureFormat format = TextureFormat.RGBA32, bool mipChain = true)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect, name = "sprite" }; }
	}

	public class WWW
	{
		public string text = "", error;
		public byte[] bytes = new byte[0];
		public bool isDone { get { return true; } }

		/// <summary>
		/// The request finishes inside the constructor, with a three-second timeout, so isDone is
		/// true at once. Unity's WWW downloads in the background and sets isDone later.
		/// </summary>
		public WWW (string url)
		{
			string proxy = Environment.GetEnvironmentVariable ("http_proxy");
			try {
				using (var handler = new HttpClientHandler { UseProxy = !string.IsNullOrEmpty (proxy) })
				using (var client = new HttpClient (handler) { Timeout = TimeSpan.FromSeconds (3) }) {
					if (handler.UseProxy) handler.Proxy = new WebProxy (proxy);
					HttpResponseMessage reply = client.GetAsync (url).Result;
					bytes = reply.Content.ReadAsByteArrayAsync ().Result;
					text = Encoding.UTF8.GetString (bytes);
					if (!reply.IsSuccessStatusCode) error = (int)reply.StatusCode + " " + reply.ReasonPhrase;
				}
			} catch (Exception e) {
				error = e.GetBaseException ().Message;
			}
		}

		public Texture2D texture {
			get {
				var t = new Texture2D (0, 0);
				LoadImageIntoTexture (t);
				return t;
			}
		}

		/// <summary>
		/// Only width and height are set, read as big-endian 32-bit values at bytes 16 and 20 of a
		/// PNG. Unity also loads the pixels.
		/// </summary>
		public void LoadImageIntoTexture (Texture2D tex)
		{
			if (bytes.Length < 24 || bytes [1] != 'P') return;
			tex.width = bytes [16] << 24 | bytes [17] << 16 | bytes [18] << 8 | bytes [19];
			tex.height = bytes [20] << 24 | bytes [21] << 16 | bytes [22] << 8 | bytes [23];
		}
	}
}
