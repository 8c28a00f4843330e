// Plain stand-in for the Unity engine (not a rebuild): object model, messages, scenes and the frame step the host runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objName;
		public virtual string name { get { return objName; } set { objName = value; } }

		public static bool operator == (Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return o != null; }
		public override bool Equals (object o) { return ReferenceEquals (this, o); }
		public override int GetHashCode () { return base.GetHashCode (); }
		/// <summary>
		/// Returns only the name, whereas Unity's Object.ToString adds the type in parentheses
		/// after the name.
		/// </summary>
		public override string ToString () { return name; }

		/// <summary>
		/// Destruction takes effect at once here, so the object compares equal to null right after
		/// the call, while Unity defers it until after the current frame's update loop. A Transform
		/// is only marked destroyed here, whereas Unity refuses to destroy a Transform and logs an
		/// error.
		/// </summary>
		public static void Destroy (Object o)
		{
			if (o == null) return;
			if (o is GameObject g) {
				g.transform.Detach ();
				Engine.Kill (g);
			} else if (o is Component c && !(c is Transform)) {
				Engine.Kill (c, c.gameObject.activeInHierarchy);
				c.gameObject.components.Remove (c);
			} else o.destroyed = true;
		}

		/// <summary>
		/// Marks the root's whole hierarchy as kept even when called on a child, while Unity
		/// honours DontDestroyOnLoad only for root GameObjects and warns otherwise.
		/// </summary>
		public static void DontDestroyOnLoad (Object o)
		{
			GameObject g = o as GameObject ?? (o as Component)?.gameObject;
			if (g != null) g.transform.root.gameObject.keep = true;
		}

		public static Object Instantiate (Object original)
		{
			if (original is GameObject g) return Engine.Copy (g);
			if (original is Component c) {
				int i = c.gameObject.components.IndexOf (c);
				return Engine.Copy (c.gameObject).components [i];
			}
			// Any other object gets a shallow member copy, so reference-type fields such as lists
			// stay shared with the original, unlike Unity's serialized copy.
			return (Object)original.MemberwiseClone ();
		}
		public static T Instantiate<T> (T original) where T : Object { return (T)Instantiate ((Object)original); }

		/// <summary>
		/// Only components are searched, so asking for GameObject gives an empty array, unlike
		/// Unity.
		/// </summary>
		public static Object[] FindObjectsOfType (Type t, bool includeInactive = false)
		{
			return Engine.all.Where (g => includeInactive || g.activeInHierarchy).SelectMany (g => g.components).Where (t.IsInstanceOfType).ToArray ();
		}
		public static T[] FindObjectsOfType<T> (bool includeInactive = false) where T : Object
		{
			return FindObjectsOfType (typeof(T), includeInactive).Cast<T> ().ToArray ();
		}
		public static T FindObjectOfType<T> () where T : Object { return FindObjectsOfType<T> ().FirstOrDefault (); }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		internal bool active = true, asset, keep;
		public Transform transform { get; private set; }

		public GameObject (string name = "New Game Object", params Type[] types)
		{
			this.name = name;
			transform = types.Contains (typeof(RectTransform)) ? new RectTransform () : new Transform ();
			transform.gameObject = this;
			components.Add (transform);
			Engine.all.Add (this);
			foreach (Type t in types)
				if (!typeof(Transform).IsAssignableFrom (t)) AddComponent (t);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value)
		{
			if (active == value) return;
			if (value) {
				active = true;
				if (activeInHierarchy) Engine.Enable (this, true);
			} else {
				if (activeInHierarchy) Engine.Enable (this, false);
				active = false;
			}
		}

		public Component AddComponent (Type t)
		{
			var c = (Component)Activator.CreateInstance (t, true);
			c.gameObject = this;
			components.Add (c);
			if (Engine.building == 0 && !asset && activeInHierarchy) Engine.Wake (c);
			return c;
		}
		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof(T)); }
		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }
		public Component GetComponent (Type t) { return components.FirstOrDefault (t.IsInstanceOfType); }
		public T[] GetComponents<T> () { return components.OfType<T> ().ToArray (); }
		public T[] GetComponentsInChildren<T> (bool includeInactive = false)
		{
			if (!includeInactive && !activeInHierarchy) return new T[0];
			return GetComponents<T> ().Concat (transform.children.SelectMany (c => c.gameObject.GetComponentsInChildren<T> (includeInactive))).ToArray ();
		}

		public void SendMessage (string methodName, object value = null)
		{
			bool found = false;
			foreach (Component c in components.ToArray ())
				if (c is MonoBehaviour && !c.destroyed) found |= Engine.Send (c, methodName, value);
			if (!found) Debug.LogError ("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find (string name)
		{
			return Engine.all.FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public T[] GetComponentsInChildren<T> (bool includeInactive = false) { return gameObject.GetComponentsInChildren<T> (includeInactive); }
		public void SendMessage (string methodName, object value = null) { gameObject.SendMessage (methodName, value); }
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;
		public bool enabled {
			get { return m_Enabled; }
			set {
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (awoken && gameObject.activeInHierarchy) Engine.Send (this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Yielded values are never read: after the first step, which runs here, the routine
		/// resumes once per Engine.Step whatever it yields, so WaitForSeconds or a nested routine
		/// does not wait as in Unity. It also starts on an inactive object, where Unity logs an
		/// error instead.
		/// </summary>
		public Coroutine StartCoroutine (IEnumerator routine)
		{
			var co = new Coroutine { routine = routine, owner = this };
			if (Engine.Advance (co)) Engine.routines.Add (co);
			return co;
		}
		public void Invoke (string methodName, float time) { Engine.invokes.Add (new Engine.Timer { owner = this, method = methodName, left = time }); }
		/// <summary>
		/// Writes straight to the console, whereas Unity's print goes through Debug.Log.
		/// </summary>
		public static void print (object message) { Console.WriteLine (message); }
	}

	public class ScriptableObject : Object
	{
		/// <summary>
		/// Sends only OnEnable, while Unity calls Awake before OnEnable on a new ScriptableObject.
		/// </summary>
		public static T CreateInstance<T> () where T : ScriptableObject, new()
		{
			var o = new T { name = typeof(T).Name };
			Engine.Send (o, "OnEnable");
			return o;
		}
	}

	public static class Resources
	{
		static Dictionary<string, GameObject> assets = new Dictionary<string, GameObject> ();
		public static void Register (string path, GameObject prefab)
		{
			Engine.MakeAsset (prefab);
			assets [path] = prefab;
		}
		public static Object Load (string path)
		{
			GameObject g;
			if (assets.TryGetValue (path, out g)) return g;
			// A path that was never registered gives a fresh empty GameObject asset named after
			// the last path segment, built anew on each call, whereas Unity returns null.
			g = new GameObject (path.Substring (path.LastIndexOf ('/') + 1));
			Engine.MakeAsset (g);
			return g;
		}
	}

	public static class Engine
	{
		internal class Timer { public MonoBehaviour owner; public string method; public float left; }
		internal static List<GameObject> all = new List<GameObject> ();
		internal static List<Coroutine> routines = new List<Coroutine> ();
		internal static List<Timer> invokes = new List<Timer> ();
		internal static int building;
		internal static bool stepping;
		internal static string pendingScene;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		static Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]> ();

		public static void Step (float dt)
		{
			stepping = true;
			Time.deltaTime = dt;
			Input.BeginFrame ();
			try {
				foreach (MonoBehaviour b in Live ())
					if (!b.started && Runs (b)) {
						b.started = true;
						Send (b, "Start");
					}
				foreach (MonoBehaviour b in Live ())
					if (b.started && Runs (b)) Send (b, "Update");
				foreach (Timer t in invokes.ToArray ()) {
					t.left -= dt;
					if (t.left > 0) continue;
					invokes.Remove (t);
					if (t.owner != null) Send (t.owner, t.method);
				}
				foreach (Coroutine co in routines.ToArray ()) {
					if (co.owner == null || !co.owner.gameObject.activeInHierarchy) {
						routines.Remove (co);
						continue;
					}
					if (!Advance (co)) routines.Remove (co);
				}
			} finally {
				Input.EndFrame ();
				stepping = false;
			}
			if (pendingScene != null) {
				string scene = pendingScene;
				pendingScene = null;
				SceneManagement.SceneManager.LoadScene (scene);
			}
		}

		static List<MonoBehaviour> Live ()
		{
			return all.Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<MonoBehaviour> ()).Where (b => b.awoken).ToList ();
		}

		static bool Runs (MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		internal static bool IsEnabled (Component c) { return !(c is Behaviour b) || b.enabled; }

		internal static bool Advance (Coroutine co)
		{
			try {
				return co.routine.MoveNext ();
			} catch (Exception e) {
				Debug.LogError ("Coroutine of " + co.owner.GetType ().Name + ": " + e.Message);
				return false;
			}
		}

		internal static bool Send (object target, string name, object arg = null)
		{
			Type type = target.GetType ();
			MethodInfo m;
			if (!methods.TryGetValue ((type, name), out m)) {
				for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault (x => x.Name == name && x.GetParameters ().Length <= 1);
				methods [(type, name)] = m;
			}
			if (m == null) return false;
			try {
				m.Invoke (target, m.GetParameters ().Length == 0 ? null : new[] { arg });
			} catch (TargetInvocationException e) {
				Debug.LogError (type.Name + "." + name + ": " + e.InnerException);
			}
			return true;
		}

		internal static void Wake (Component c)
		{
			if (c.awoken || c.destroyed) return;
			c.awoken = true;
			Send (c, "Awake");
			if (!c.destroyed && IsEnabled (c) && c.gameObject.activeInHierarchy) Send (c, "OnEnable");
		}

		internal static void WakeAll ()
		{
			foreach (GameObject g in all.ToArray ())
				if (!g.destroyed && g.activeInHierarchy)
					foreach (Component c in g.components.ToArray ()) Wake (c);
		}

		internal static void Enable (GameObject g, bool on)
		{
			if (building > 0 || g.asset) return;
			foreach (Component c in g.components.ToArray ()) {
				if (on && !c.awoken) Wake (c);
				else if (c.awoken && IsEnabled (c)) Send (c, on ? "OnEnable" : "OnDisable");
			}
			foreach (Transform t in g.transform.children.ToArray ())
				if (t.gameObject.active) Enable (t.gameObject, on);
		}

		internal static void Kill (GameObject g)
		{
			foreach (Transform t in g.transform.children.ToArray ()) Kill (t.gameObject);
			bool on = g.activeInHierarchy;
			foreach (Component c in g.components.ToArray ()) Kill (c, on);
			g.destroyed = true;
			all.Remove (g);
		}

		internal static void Kill (Component c, bool on)
		{
			if (c.awoken && on && IsEnabled (c)) Send (c, "OnDisable");
			if (c.awoken) Send (c, "OnDestroy");
			c.destroyed = true;
		}

		internal static void MakeAsset (GameObject g)
		{
			g.asset = true;
			all.Remove (g);
			foreach (Transform t in g.transform.children) MakeAsset (t.gameObject);
		}

		internal static GameObject Copy (GameObject original)
		{
			var map = new Dictionary<object, object> ();
			building++;
			GameObject copy;
			try {
				copy = CopyTree (original, map);
				foreach (var pair in map.ToArray ())
					if (pair.Key is Component)
						CopyFields (pair.Key, pair.Value, map);
			} finally {
				building--;
			}
			if (building == 0) WakeAll ();
			return copy;
		}

		static GameObject CopyTree (GameObject g, Dictionary<object, object> map)
		{
			var copy = new GameObject (g.name, g.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			copy.active = g.active;
			Transform from = g.transform, to = copy.transform;
			to.localPosition = from.localPosition;
			to.localRotation = from.localRotation;
			to.localScale = from.localScale;
			map [g] = copy;
			map [from] = to;
			foreach (Component c in g.components)
				if (!(c is Transform)) {
					var cc = (Component)Activator.CreateInstance (c.GetType (), true);
					cc.gameObject = copy;
					copy.components.Add (cc);
					map [c] = cc;
				}
			foreach (Transform child in from.children) {
				Transform t = CopyTree (child.gameObject, map).transform;
				t.parentTransform = to;
				to.children.Add (t);
			}
			return copy;
		}

		static FieldInfo[] Fields (Type type)
		{
			FieldInfo[] f;
			if (fieldCache.TryGetValue (type, out f)) return f;
			var list = new List<FieldInfo> ();
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				list.AddRange (t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where (x => (x.IsPublic || x.IsDefined (typeof(SerializeField))) && !x.IsInitOnly && !x.IsNotSerialized && !typeof(Delegate).IsAssignableFrom (x.FieldType)));
			return fieldCache [type] = list.ToArray ();
		}

		static void CopyFields (object from, object to, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in Fields (from.GetType ())) f.SetValue (to, Clone (f.GetValue (from), map));
		}

		static object Clone (object v, Dictionary<object, object> map)
		{
			object mapped;
			if (v == null || v is string || v.GetType ().IsValueType) return v;
			if (v is Object) return map.TryGetValue (v, out mapped) ? mapped : v;
			if (v is Array a) {
				Array na = Array.CreateInstance (a.GetType ().GetElementType (), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue (Clone (a.GetValue (i), map), i);
				return na;
			}
			Type t = v.GetType ();
			if (v is IList list && t.IsGenericType) {
				var nl = (IList)Activator.CreateInstance (t);
				foreach (object o in list) nl.Add (Clone (o, map));
				return nl;
			}
			if (v is Events.UnityEventBase ev) {
				var ne = (Events.UnityEventBase)Activator.CreateInstance (t);
				foreach (Delegate d in ev.calls)
					ne.calls.Add (d.Target != null && map.TryGetValue (d.Target, out mapped) ? Delegate.CreateDelegate (d.GetType (), mapped, d.Method) : d);
				return ne;
			}
			if (t.IsSerializable && t.GetConstructor (Type.EmptyTypes) != null) {
				object o = Activator.CreateInstance (t);
				CopyFields (v, o, map);
				return o;
			}
			return v;
		}
	}

	[AttributeUsage (AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage (AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage (AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute (string header) { } }
	[AttributeUsage (AttributeTargets.Method)] public class ContextMenu : Attribute { public ContextMenu (string itemName) { } }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		public static void Register (string name, Action build) { scenes [name] = build; }

		/// <summary>
		/// Outside Engine.Step the old scene is torn down and the new one built at once, and during
		/// a step the load waits until the step ends, while Unity loads a scene in the next frame
		/// in both cases.
		/// </summary>
		public static void LoadScene (string name)
		{
			Action build;
			if (!scenes.TryGetValue (name, out build)) {
				Debug.LogError ("Scene '" + name + "' is not registered");
				return;
			}
			if (Engine.stepping) {
				Engine.pendingScene = name;
				return;
			}
			foreach (GameObject g in Engine.all.ToArray ())
				if (!g.destroyed && g.transform.parent == null && !g.keep) Object.Destroy (g);
			Engine.building++;
			try {
				build ();
			} finally {
				Engine.building--;
			}
			Debug.Log ("Scene loaded: " + name);
			Engine.WakeAll ();
		}
	}
}
