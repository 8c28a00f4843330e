/*
 * Lazily creates a Main object that survives scene loads and initialises GDEDataManager from
 * gamedata.json in the application's base folder. GetUserData reads the record for the first key
 * of the "User" schema.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using GameDataEditor;

public class Main : MonoBehaviour
{
	static Main single;

	public static Main Sington ()
	{
		if (single == null) {
			GameObject go = new GameObject ("Main");
			DontDestroyOnLoad (go);
			single = go.AddComponent<Main> ();
			GDEDataManager.Init (Path.Combine (System.AppContext.BaseDirectory, "gamedata.json"));
		}
		return single;
	}

	public List<string> GetKeysBySchema (string schema)
	{
		List<string> keys;
		GDEDataManager.GetAllDataKeysBySchema (schema, out keys);
		return keys;
	}

	public GDEUserData GetUserData ()
	{
		GDEUserData data;
		GDEDataManager.DataDictionary.TryGetCustom (GetKeysBySchema ("User") [0], out data);
		return data;
	}
}
