// Plain stand-in for the tween library: sequences, colour tweens and delayed calls advanced by the frame step.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {
	public delegate void TweenCallback ();
	public enum Ease { Linear }

	public class Tween {
		internal float dur, t;
		internal int loops = 1;
		internal System.Action begin;
		internal System.Action<float> apply;
		internal TweenCallback done;
		bool begun;

		internal virtual void Restart () { t = 0; }

		// One pass; gives the time left over when it ends, else -1.
		internal virtual float Run (float dt)
		{
			if (!begun) { begun = true; begin?.Invoke (); }
			t += dt;
			bool end = t >= dur - 1e-4f;
			apply?.Invoke (end ? 1 : t / dur);
			if (!end) return -1;
			done?.Invoke ();
			return System.Math.Max (t - dur, 0);
		}

		internal bool Tick (float dt)
		{
			for (float left; (left = Run (dt)) >= 0; dt = left) {
				if (loops > 0 && --loops == 0) return true;
				Restart ();
				if (left >= dt) return false;
			}
			return false;
		}
	}

	public class Sequence : Tween {
		List<Tween> list = new List<Tween> ();
		int i;

		public Sequence Append (Tween tw) { Runner.all.Remove (tw); list.Add (tw); return this; }

		internal override void Restart () { i = 0; foreach (Tween tw in list) tw.Restart (); }

		internal override float Run (float dt)
		{
			for (; i < list.Count; i++) if ((dt = list[i].Run (dt)) < 0) return -1;
			return dt;
		}
	}

	public static class DOTween {
		public static Sequence Sequence () { return Runner.Add (new Sequence ()); }
	}

	public static class DOVirtual {
		public static Tween DelayedCall (float delay, TweenCallback callback) { return Runner.Add (new Tween { dur = delay, done = callback }); }
	}

	public static class TweenExtensions {
		public static T SetLoops<T> (this T tw, int loops) where T : Tween { tw.loops = loops; return tw; }
		/// <summary>
		/// This stub ignores the ease, so every tween runs linearly; the library applies the chosen
		/// easing curve.
		/// </summary>
		public static T SetEase<T> (this T tw, Ease ease) where T : Tween { return tw; }

		public static Tween DOColor (this Material m, Color to, float duration)
		{
			Color from = to;
			return Runner.Add (new Tween { dur = duration, begin = () => from = m.color, apply = p => m.color = Color.Lerp (from, to, p) });
		}
	}

	class Runner : MonoBehaviour {
		internal static List<Tween> all = new List<Tween> ();
		static Runner me;

		internal static T Add<T> (T tw) where T : Tween
		{
			if (me == null) {
				all.Clear ();
				GameObject g = new GameObject ("[DOTween]");
				DontDestroyOnLoad (g);
				me = g.AddComponent<Runner> ();
			}
			all.Add (tw);
			return tw;
		}

		void Update ()
		{
			foreach (Tween tw in all.ToArray ()) {
				bool end = true;
				try { end = tw.Tick (Time.deltaTime); } catch (System.Exception e) { Debug.LogError ("Tween callback: " + e.Message); }
				if (end) all.Remove (tw);
			}
		}
	}
}
