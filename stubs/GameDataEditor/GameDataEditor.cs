// Plain stand-in for the game data store: reads the data file; values set are kept in PlayerPrefs.
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor {
	public static class GDEDataManager {
		internal static Dictionary<string, JsonElement> rows = new Dictionary<string, JsonElement> ();
		static Dictionary<string, List<string>> schemas = new Dictionary<string, List<string>> ();
		public static GDEDictionary DataDictionary { get; private set; } = new GDEDictionary ();

		public static bool Init (string filePath)
		{
			rows.Clear ();
			schemas.Clear ();
			DataDictionary = new GDEDictionary ();
			try {
				foreach (JsonProperty s in JsonDocument.Parse (File.ReadAllText (filePath)).RootElement.EnumerateObject ()) {
					List<string> keys = schemas [s.Name] = new List<string> ();
					foreach (JsonProperty r in s.Value.EnumerateObject ()) {
						keys.Add (r.Name);
						rows [r.Name] = r.Value;
					}
				}
				return true;
			} catch (System.Exception) {
				return false;
			}
		}

		public static bool GetAllDataKeysBySchema (string schema, out List<string> keys)
		{
			keys = schemas.TryGetValue (schema, out List<string> k) ? new List<string> (k) : new List<string> ();
			return k != null;
		}
	}

	public class GDEDictionary {
		Dictionary<string, GDEData> made = new Dictionary<string, GDEData> ();

		public bool TryGetCustom<T> (string key, out T data) where T : GDEData, new()
		{
			data = null;
			if (key == null || !GDEDataManager.rows.ContainsKey (key)) return false;
			if (!made.TryGetValue (key, out GDEData d)) made [key] = d = new T { Key = key };
			data = d as T;
			return data != null;
		}
	}

	public class GDEData {
		public string Key { get; internal set; }

		JsonElement Val (string f) { return GDEDataManager.rows [Key].GetProperty (f); }
		protected string S ([CallerMemberName] string f = null) { return PlayerPrefs.GetString (Key + "_" + f, Val (f).GetString ()); }
		protected int I ([CallerMemberName] string f = null) { return PlayerPrefs.GetInt (Key + "_" + f, Val (f).GetInt32 ()); }
		protected float N ([CallerMemberName] string f = null) { return PlayerPrefs.GetFloat (Key + "_" + f, Val (f).GetSingle ()); }
		protected bool B ([CallerMemberName] string f = null) { return PlayerPrefs.GetInt (Key + "_" + f, Val (f).GetBoolean () ? 1 : 0) != 0; }

		protected GDEItemData Item ([CallerMemberName] string f = null)
		{
			GDEDataManager.DataDictionary.TryGetCustom (S (f), out GDEItemData d);
			return d;
		}

		protected List<GDEItemData> Items ([CallerMemberName] string f = null)
		{
			List<GDEItemData> l = new List<GDEItemData> ();
			foreach (JsonElement e in Val (f).EnumerateArray ()) {
				GDEDataManager.DataDictionary.TryGetCustom (e.GetString (), out GDEItemData d);
				l.Add (d);
			}
			return l;
		}

		protected void Set (object v, [CallerMemberName] string f = null)
		{
			string k = Key + "_" + f;
			if (v is int i) PlayerPrefs.SetInt (k, i);
			else if (v is bool b) PlayerPrefs.SetInt (k, b ? 1 : 0);
			else PlayerPrefs.SetString (k, v is GDEData d ? d.Key : (string)v);
		}
	}

	public class GDEItemData : GDEData {
		public bool isunlcok { get => B (); set => Set (value); }
		public string resouce => S ();
	}

	public class GDEUserData : GDEData {
		public int money { get => I (); set => Set (value); }
		public string nowcar { get => S (); set => Set (value); }
	}

	public class GDECarData : GDEData {
		List<GDEItemData> paints, wheels;
		public string toshow => S ();
		public bool isunlcok { get => B (); set => Set (value); }
		public List<GDEItemData> paint_list => paints ??= Items ();
		public List<GDEItemData> wheel_list => wheels ??= Items ();
		public GDEItemData temppaint { get => Item (); set => Set (value); }
		public GDEItemData tempwheel { get => Item (); set => Set (value); }
		public GDEItemData nowpaint { get => Item (); set => Set (value); }
		public GDEItemData nowwheel { get => Item (); set => Set (value); }
		public int nowLevel { get => I (); set => Set (value); }
		public float speed => N ();
		public float speedAdd => N ();
		public float handl => N ();
		public float handlAdd => N ();
		public int upDateMoney => I ();
		public int money => I ();
		public string buycarneedrealmoney => S ();
		public string buycarkeykey => S ();
		public string fullUpdatekey => S ();
	}
}
