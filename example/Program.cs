/*
 * Turns typed console lines into game actions and printed state. It registers scene builders,
 * opens "Cover", and then passes each input line to Commands.Run until input ends. Run splits a
 * verb from its argument and dispatches on the verb. Targets are written as TARGET.MEMBER and
 * resolved by reflection: first against live components (by type name, then by GameObject name),
 * and then against static members of types in the game's assembly. Call and Set convert text
 * through Parse, results are formatted through F and Fields, and Click and Drag fire pointer
 * handlers directly on the named object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using milaTor.Widget;
using Object = UnityEngine.Object;

Scenes.Register ();
SceneManager.LoadScene ("Cover");
// This is the same zero-length step that Run issues after each state-changing command.
Engine.Step (0);
// ReadLine returns null at end of input, which ends the loop.
for (string l; (l = Console.ReadLine ()) != null;)
	Commands.Run (l);

public static class Commands
{
	/// <summary>
	/// Numbers are parsed and formatted with the invariant culture, so "0.5" means one half
	/// whatever the machine's locale is.
	/// </summary>
	static readonly CultureInfo IC = CultureInfo.InvariantCulture;
	/// <summary>
	/// DeclaredOnly limits GetMember to a single type. Members therefore walks the base chain
	/// itself, which lets it reach private members declared on base classes.
	/// </summary>
	const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;

	public static void Run (string line)
	{
		// Splits at the first space into verb and argument: "set Garage.index 2" gives verb "set"
		// and argument "Garage.index 2". A blank line leaves an empty verb and does nothing.
		string[] w = line.Trim ().Split (' ', 2);
		string a = w.Length > 1 ? w [1].Trim () : "";
		try {
			switch (w [0]) {
			case "": return;
			case "scene": SceneManager.LoadScene (a); break;
			case "wait":
				// Advances time in 0.02-second steps. "wait 1" rounds 1/0.02 to 50 steps, and any
				// value under 0.01 rounds to zero steps.
				for (int i = (int)Math.Round (Num (a) / 0.02f); i > 0; i--)
					Engine.Step (0.02f);
				return;
			case "call": Call (a); break;
			case "set": Set (a); break;
			case "show": Show (a); return;
			case "click": Click (a); break;
			case "drag": Drag (a); break;
			// Key names are matched against KeyCode ignoring case. An unknown name throws and is
			// printed as an error.
			case "key": Input.Press (Enum.Parse<KeyCode> (a, true)); break;
			case "prefs": Console.WriteLine (File.Exists (PlayerPrefs.Path) ? File.ReadAllText (PlayerPrefs.Path).TrimEnd () : "(no prefs)"); return;
			default: throw new Exception ("unknown command " + w [0]);
			}
			// Commands that can change state fall through to two zero-length steps. The wait, show
			// and prefs commands return before reaching them.
			Engine.Step (0);
			Engine.Step (0);
		} catch (Exception e) {
			// Exceptions thrown inside invoked methods arrive wrapped in
			// TargetInvocationException, so the inner message is printed instead.
			Console.WriteLine ("error: " + (e is TargetInvocationException t ? t.InnerException : e).Message);
		}
	}

	static float Num (string s) => float.Parse (s, IC);
	/// <summary>
	/// Prints at most three decimals and drops trailing zeros: 1.23456 prints as "1.235" and 2
	/// prints as "2".
	/// </summary>
	static string N (float f) => f.ToString ("0.###", IC);
	/// <summary>
	/// Active components come first. The second search, which includes inactive objects, repeats
	/// them and adds the inactive ones, so every lookup prefers active objects.
	/// </summary>
	static IEnumerable<Component> Live () => Object.FindObjectsOfType<Component> ().Concat (Object.FindObjectsOfType<Component> (true));
	/// <summary>
	/// Returns the first GameObject whose name matches exactly, preferring active ones, and throws
	/// when none matches.
	/// </summary>
	static GameObject Obj (string n) => Object.FindObjectsOfType<Transform> ().Concat (Object.FindObjectsOfType<Transform> (true)).Select (t => t.gameObject).FirstOrDefault (g => g.name == n) ?? throw new Exception ("no object " + n);
	static Component[] On (GameObject g) => g.GetComponents<Component> ();
	static IEnumerable<MemberInfo> Members (Type t, string n)
	{
		for (; t != null; t = t.BaseType)
			foreach (MemberInfo m in t.GetMember (n, All))
				yield return m;
	}

	/// <summary>
	/// Splits at the last dot, so "Garage.single" gives target "Garage" and member "single".
	/// Components whose type name equals the target are tried before components on a GameObject of
	/// that name, and the first type that yields a member wins. Failing that, a type of that name
	/// in the game's assembly is searched, and the member comes back paired with a null instance.
	/// </summary>
	static (object, T) Find<T> (string s, Func<Type, T> pick) where T : MemberInfo
	{
		int d = s.LastIndexOf ('.');
		string n = d < 0 ? throw new Exception ("use TARGET.MEMBER") : s [..d], m = s [(d + 1)..];
		foreach (Component c in Live ().Where (c => c.GetType ().Name == n).Concat (Live ().Where (c => c.gameObject.name == n))) {
			T r = pick (c.GetType ());
			if (r != null) return (c, r);
		}
		Type t = typeof(Cover).Assembly.GetTypes ().FirstOrDefault (x => x.Name == n);
		T st = t == null ? null : pick (t);
		return st != null ? (null, st) : throw new Exception ("no " + n + " with " + m);
	}

	static void Call (string s)
	{
		// Arguments are split on spaces, so no single argument can contain a space.
		string[] p = s.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		string mn = p [0] [(p [0].LastIndexOf ('.') + 1)..];
		// An overload qualifies when it has at least k parameters and at most k of them are
		// required, and the one with fewest parameters wins. For "call X.M 3", M(int a, bool b =
		// false) qualifies, while M() and M(int a, int b) do not.
		int k = p.Length - 1;
		(object o, MethodInfo m) = Find (p [0], t => Members (t, mn).OfType<MethodInfo> ()
			.Where (x => x.GetParameters ().Length >= k && x.GetParameters ().Count (q => !q.HasDefaultValue) <= k)
			.OrderBy (x => x.GetParameters ().Length).FirstOrDefault ());
		// Given arguments are converted to their parameter types, and the remaining parameters
		// take their declared defaults.
		object[] v = m.GetParameters ().Select ((q, i) => i < k ? Parse (p [i + 1], q.ParameterType) : q.DefaultValue).ToArray ();
		object r = m.Invoke (m.IsStatic ? null : o, v);
		// A non-void result prints as "= value", followed by one indented line for each public
		// field or property of the result.
		if (m.ReturnType != typeof(void))
			Console.WriteLine ("= " + F (r) + string.Concat (Fields (r).Select (f => "\n  " + f.Key + " = " + F (f.Value, 1))));
	}

	static void Set (string s)
	{
		string[] p = s.Split (' ', 2);
		// Everything after the first space is the value, so values given to Set may contain
		// spaces.
		string fn = p [0] [(p [0].LastIndexOf ('.') + 1)..], v = p.Length > 1 ? p [1] : "";
		(object o, MemberInfo m) = Find (p [0], t => Members (t, fn).FirstOrDefault (x => x is FieldInfo || x is PropertyInfo { CanWrite: true }));
		// Assigns the first field or writable property found while walking from the component's
		// own type toward its bases.
		if (m is FieldInfo f)
			f.SetValue (o, Parse (v, f.FieldType));
		else
			((PropertyInfo)m).SetValue (o, Parse (v, ((PropertyInfo)m).PropertyType));
	}

	/// <summary>
	/// The order of the checks matters. Strings are returned raw, so "null" stays text for them.
	/// For all other types "null" gives null. Bools accept true/false or "1", enums ignore case,
	/// and Vector3 reads "x,y,z". Arrays split on commas and convert each element. GameObject,
	/// Transform and Component types resolve an object by its name, and anything else goes through
	/// Convert.ChangeType.
	/// </summary>
	static object Parse (string s, Type t)
	{
		if (t == typeof(string)) return s;
		if (s == "null") return null;
		if (t == typeof(bool)) return bool.TryParse (s, out bool b) ? b : s == "1";
		if (t.IsEnum) return Enum.Parse (t, s, true);
		if (t == typeof(Vector3)) {
			float[] f = s.Split (',').Select (Num).ToArray ();
			return new Vector3 (f [0], f [1], f [2]);
		}
		if (t.IsArray) {
			string[] e = s.Split (',');
			Array a = Array.CreateInstance (t.GetElementType (), e.Length);
			for (int i = 0; i < e.Length; i++)
				a.SetValue (Parse (e [i], t.GetElementType ()), i);
			return a;
		}
		if (t == typeof(GameObject)) return Obj (s);
		if (typeof(Transform).IsAssignableFrom (t)) return Obj (s).transform;
		// Picks the first component on the named object that is an instance of the requested type.
		if (typeof(Component).IsAssignableFrom (t)) return On (Obj (s)).FirstOrDefault (t.IsInstanceOfType) ?? throw new Exception (s + " has no " + t.Name);
		return Convert.ChangeType (s, t, IC);
	}

	/// <summary>
	/// Lists public instance fields, then readable non-indexed properties. It skips properties
	/// declared on MonoBehaviour or its ancestors and on ScriptableObject. Nulls, strings and value
	/// types yield nothing.
	/// </summary>
	static IEnumerable<KeyValuePair<string, object>> Fields (object o)
	{
		if (o == null || o is string || o.GetType ().IsValueType) yield break;
		foreach (FieldInfo f in o.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance))
			yield return new (f.Name, f.GetValue (o));
		foreach (PropertyInfo p in o.GetType ().GetProperties (BindingFlags.Public | BindingFlags.Instance)) {
			if (!p.CanRead || p.GetIndexParameters ().Length > 0 || p.DeclaringType.IsAssignableFrom (typeof(MonoBehaviour)) || p.DeclaringType == typeof(ScriptableObject))
				continue;
			object v;
			try {
				v = p.GetValue (o);
			} catch (Exception e) {
				// A getter that throws reports its inner exception's message as the value.
				v = e.InnerException?.Message;
			}
			yield return new (p.Name, v);
		}
	}

	/// <summary>
	/// The order of the cases matters: strings and Transforms are both enumerable, so they must
	/// match before the IEnumerable case. Depth d limits nesting. Class values are expanded as
	/// {field=value} only at depth 1 or 2, and values with a Key property show just the key beyond
	/// depth 1. Anything deeper falls back to ToString.
	/// </summary>
	static string F (object v, int d = 0) => v switch {
		null => "null",
		string s => s,
		Material m => m.color.ToString (),
		Object u => u ? u.name : "null",
		Vector3 x => $"({N (x.x)},{N (x.y)},{N (x.z)})",
		float f => N (f),
		Delegate g => g.Method.Name,
		IEnumerable e => "[" + string.Join (", ", e.Cast<object> ().Select (i => F (i, d + 1))) + "]",
		_ when v.GetType ().GetProperty ("Key") is PropertyInfo k && d > 1 => k.GetValue (v) + "",
		_ when v.GetType ().IsClass && d is 1 or 2 => "{" + string.Join (", ", Fields (v).Select (f => f.Key + "=" + F (f.Value, d + 1))) + "}",
		_ => Convert.ToString (v, IC)
	};

	/// <summary>
	/// Appends a short summary for each known UI component to a Show listing line; other components
	/// add nothing.
	/// </summary>
	static string Ui (Component c) => c switch {
		Text x => " text=\"" + x.text + "\"",
		Toggle x => " isOn=" + x.isOn,
		Slider x => " value=" + N (x.value),
		Image x => " fill=" + N (x.fillAmount) + (x.enabled ? "" : " off"),
		Renderer x => " color=" + x.sharedMaterial.color,
		UITween x => " tween " + x.id + (x.shown ? " shown" : " hidden"),
		_ => ""
	};

	static string Tf (Transform t)
	{
		// Rotation and scale are compared as formatted text, so any component smaller than 0.0005
		// already counts as zero.
		string r = F (t.eulerAngles), s = F (t.localScale);
		// RectTransforms show only a scale that is not (1,1,1). Other transforms show their world
		// position, plus rotation and scale when these are not the defaults.
		return (t is RectTransform ? "" : " " + F (t.position) + (r == "(0,0,0)" ? "" : " rot=" + r)) + (s == "(1,1,1)" ? "" : " scale=" + s);
	}

	/// <summary>
	/// Joins names from the root with slashes, e.g. "BuyCarBanner/CarLock".
	/// </summary>
	static string Path (Transform t) => t.parent ? Path (t.parent) + "/" + t.name : t.name;

	static void Show (string n)
	{
		// An empty argument lists every active transform sorted by path; inactive objects are left
		// out.
		if (n == "") {
			foreach (Transform t in Object.FindObjectsOfType<Transform> ().OrderBy (Path, StringComparer.Ordinal))
				Console.WriteLine (Path (t) + Tf (t) + string.Concat (On (t.gameObject).Select (Ui)));
			return;
		}
		// A matching component type name takes precedence over a GameObject name. Otherwise every
		// non-Transform component on the named object is dumped.
		Component c = Live ().FirstOrDefault (x => x.GetType ().Name == n);
		foreach (Component x in c ? new[] { c } : On (Obj (n)).Where (x => !(x is Transform))) {
			Console.WriteLine (x.GetType ().Name + " on " + Path (x.transform) + ":");
			foreach (var f in Fields (x))
				Console.WriteLine ("  " + f.Key + " = " + F (f.Value, 1));
		}
	}

	static void Click (string n)
	{
		// Fires pointer down, then up, then click, on each matching handler on the object itself;
		// children and parents receive nothing. An inactive object is reported as an error.
		GameObject g = Obj (n);
		if (!g.activeInHierarchy) throw new Exception (n + " is inactive");
		Component[] cs = On (g);
		PointerEventData e = new PointerEventData ();
		foreach (IPointerDownHandler h in cs.OfType<IPointerDownHandler> ()) h.OnPointerDown (e);
		foreach (IPointerUpHandler h in cs.OfType<IPointerUpHandler> ()) h.OnPointerUp (e);
		foreach (IPointerClickHandler h in cs.OfType<IPointerClickHandler> ()) h.OnPointerClick (e);
	}

	static void Drag (string s)
	{
		string[] p = s.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		// Only OnEndDrag is sent, with a horizontal delta taken from the second argument. "drag
		// CarScroller -5" moves that scroller one item forward.
		PointerEventData e = new PointerEventData () { delta = new Vector2 (Num (p [1]), 0) };
		foreach (IEndDragHandler h in On (Obj (p [0])).OfType<IEndDragHandler> ()) h.OnEndDrag (e);
	}
}
