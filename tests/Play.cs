/*
 * Sets up the world the tests share. The static constructor points prefs at a per-process temp
 * file, starts the ad server script as the HTTP proxy and registers the scenes once. Each test's
 * constructor destroys every root object, deletes the prefs, turns paid billing off and captures
 * console output for Run.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using GameDataEditor;
using milaTor.Widget;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Drives the example's scenes and commands; each test starts from empty prefs and no live objects.
public abstract class Play
{
	static Play ()
	{
		Environment.SetEnvironmentVariable ("PLAYERPREFS", Path.Combine (Path.GetTempPath (), "tests-prefs-" + Environment.ProcessId + ".txt"));
		string dir = AppContext.BaseDirectory;
		while (!File.Exists (Path.Combine (dir, "stubs", "adserver.py"))) dir = Path.GetDirectoryName (dir);
		var ads = Process.Start (new ProcessStartInfo ("python3", Path.Combine (dir, "stubs", "adserver.py") + " 0") { RedirectStandardOutput = true });
		// The script's first output line is read as its port and becomes the proxy for every WWW
		// request.
		Environment.SetEnvironmentVariable ("http_proxy", "http://127.0.0.1:" + ads.StandardOutput.ReadLine ());
		AppDomain.CurrentDomain.ProcessExit += (s, e) => ads.Kill ();
		Scenes.Register ();
	}

	protected StringWriter output = new StringWriter ();

	protected Play ()
	{
		foreach (Transform t in Object.FindObjectsOfType<Transform> (true))
			if (t && t.parent == null) Object.Destroy (t.gameObject);
		PlayerPrefs.DeleteAll ();
		ZallalinSDK.Instance ().paysForTests = false;
		Console.SetOut (output);
	}

	protected string Run (params string[] lines)
	{
		foreach (string l in lines) Commands.Run (l);
		// Returns all output since the test began, not only what these lines printed.
		return output.ToString ();
	}

	protected void Garage ()
	{
		// Marks today as already entered and the tip as seen, so the garage opens without the
		// first-visit tip and daily panel.
		PlayerPrefs.SetInt ("IsFirstEnter_TodayData", DateTime.Now.DayOfYear);
		PlayerPrefs.SetInt ("ShowGarageTip1", 1);
		Run ("scene Garage", "wait 1.1");
	}

	protected static void Near (Vector3 v, float x, float y, float z)
	{
		Assert.Equal (x, v.x, 3);
		Assert.Equal (y, v.y, 3);
		Assert.Equal (z, v.z, 3);
	}

	protected static T Get<T> () where T : Object { return Object.FindObjectOfType<T> (); }
	protected static GameObject Obj (string name) { return GameObject.Find (name); }
	/// <summary>
	/// Searches inactive objects too. First throws when no tween has that id.
	/// </summary>
	protected static bool Shown (string id) { return Object.FindObjectsOfType<UITween> (true).First (t => t.id == id).shown; }
	protected static GDEUserData User { get { return Main.Sington ().GetUserData (); } }
	protected static GDECarData Car (int i) { return global::Garage.single.cars [i]; }
	protected static Widget Top { get { return WidgetManager.Instance.GetTopWidget (); } }
}
