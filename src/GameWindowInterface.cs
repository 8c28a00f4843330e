/*
 * Window component that records whether it is open and raises open and close events. A static map
 * keeps one registered window per GameWindow value.
 */
using System.Collections.Generic;
using UnityEngine;

public enum GameWindow { DailyBonus }

public class GameWindowInterface : MonoBehaviour
{
	static Dictionary<GameWindow, GameWindowInterface> windows = new Dictionary<GameWindow, GameWindowInterface> ();
	public bool isActivate;
	public event System.Action OpenEvent;
	public event System.Action CloseEvent;

	public static void RegiseWindow (GameWindow window, GameWindowInterface target)
	{
		// Registering again for the same window replaces the earlier entry.
		windows [window] = target;
	}

	public virtual void OpenWindow ()
	{
		isActivate = true;
		if (OpenEvent != null)
			OpenEvent ();
	}

	public virtual void CloseWindow ()
	{
		isActivate = false;
		if (CloseEvent != null)
			CloseEvent ();
	}
}
