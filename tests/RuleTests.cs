/*
 * Checks game rules in detail: daily-bonus streaks and loop modes, fallback of locked previews,
 * wheel-list jumps and house-ad show counts. It also checks TransformAdjust and TransformTrack
 * math under a rotated parent, and the WidgetDatabase list. Several tests set prefs or fields
 * first and then call the game code directly.
 */
using System;
using milaTor.Widget;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class RuleTests : Play
{
	/// <summary>
	/// Garage() marks today as already entered, so the daily panel is pushed by hand before the
	/// extra commands run.
	/// </summary>
	void Daily (params string[] lines)
	{
		Garage ();
		Run ("call WidgetManager.Push DailyPanel true false false false");
		Run (lines);
	}

	[Theory]
	[InlineData (1, 2, 400)]
	[InlineData (1, 4, 100)]
	[InlineData (3, 2, 100)]
	public void DailyStreakAdvancesWrapsAndRestarts (int daysAgo, int slot, int coins)
	{
		// From slot 2 one day ago it pays 400, from slot 4 one day ago it wraps to 100, and after
		// three days it restarts at 100.
		PlayerPrefs.SetInt ("NowDay", DateTime.Now.AddDays (-daysAgo).DayOfYear);
		PlayerPrefs.SetInt ("DailyBouns", slot);
		Daily ();
		Assert.Equal (coins, Get<DailyBonusCtrl> ().nowDay.coins);
	}

	[Fact]
	public void DailyTestModeCountsEachRefreshAsANewDay ()
	{
		Daily ("set DailyBonusCtrl.isTest true", "call DailyBonusCtrl.FreashData", "call DailyBonusCtrl.FreashData");
		Assert.Equal (2, PlayerPrefs.GetInt ("DailyBouns"));
	}

	[Theory]
	[InlineData (DailyBonusCtrl.loopType.restart, 0)]
	[InlineData (DailyBonusCtrl.loopType.continueLastDay, 4)]
	public void DailyLoopTypeAtTheLastDay (DailyBonusCtrl.loopType loop, int dayNumber)
	{
		Daily ("set DailyBonusCtrl.dayLoop " + loop);
		// These prefs are set after the panel has loaded, so CheckIsNewDay is called to read them
		// again. At day 4, restart goes back to 0 and continueLastDay stays at 4.
		PlayerPrefs.SetInt ("NowDay", DateTime.Now.AddDays (-1).DayOfYear);
		PlayerPrefs.SetInt ("DayNumber", 4);
		Run ("call DailyBonusCtrl.CheckIsNewDay");
		Assert.Equal (dayNumber, PlayerPrefs.GetInt ("DayNumber"));
	}

	[Fact]
	public void LockedPreviewFromBeforeFallsBackToTheOwnedItem ()
	{
		// paint3 is saved as the preview before the garage loads and is expected to fall back to
		// the owned paint0.
		PlayerPrefs.SetString ("car0_temppaint", "paint3");
		Garage ();
		Assert.Equal ("paint0", Car (0).temppaint.Key);
	}

	[Fact]
	public void WheelTabJumpsTheWheelList ()
	{
		Garage ();
		Run ("click RightButton", "click RightButton", "click WheelButton");
		Assert.Equal (2, global::Garage.single.wheelScroller.activeCellViews [3].dataIndex);
		Assert.Equal (0, global::Garage.single.paintScroller.activeCellViews [3].dataIndex);
	}

	[Theory]
	[InlineData (0f, new int[0], "000")]
	[InlineData (1f, new[] { 2, 3 }, "0010001")]
	public void HouseAdChanceAndShowCounts (float chance, int[] counts, string pattern)
	{
		// Each load of this scene builds a bare house ad with the given chance and counts. Each
		// load appends localScale.x, which prints as 0 or 1.
		SceneManager.Register ("Ad", () => {
			GameObject g = new GameObject ("ad", typeof(RectTransform));
			g.AddComponent<Image> ();
			houseadnew h = g.AddComponent<houseadnew> ();
			h.showChangce = chance;
			h.showCount = counts;
		});
		string seen = "";
		// With chance 1 and counts {2,3}, the pattern 0010001 expects two hidden loads then a
		// shown one, then three hidden loads then a shown one.
		foreach (char c in pattern) {
			Run ("scene Ad");
			seen += Obj ("housead").transform.localScale.x;
		}
		Assert.Equal (pattern, seen);
		// The SDK setter refreshes every ZallalinComponent. It is set back to true because the SDK
		// singleton outlives the test and Play resets only paysForTests.
		ZallalinSDK.Instance ().isHouseadOpen = true;
		Assert.Equal (1, Obj ("housead").transform.localScale.x);
		ZallalinSDK.Instance ().isHouseadOpen = false;
		Assert.Equal (0, Obj ("housead").transform.localScale.x);
		ZallalinSDK.Instance ().isHouseadOpen = true;
	}

	static Transform Parent ()
	{
		Transform p = new GameObject ("parent").transform;
		p.position = new Vector3 (10, 0, 0);
		p.rotation = Quaternion.Euler (0, 90, 0);
		return p;
	}

	[Theory]
	[InlineData (TransformProperties.Position, TransformAdjustCalculation.Add, TransformAdjustSpace.Local, 1, 0, 1)]
	[InlineData (TransformProperties.Position, TransformAdjustCalculation.Add, TransformAdjustSpace.Self, 2, 0, 0)]
	[InlineData (TransformProperties.Position, TransformAdjustCalculation.Add, TransformAdjustSpace.World, 10, 0, 0)]
	[InlineData (TransformProperties.Position, TransformAdjustCalculation.SetValue, TransformAdjustSpace.World, 0, 0, 1)]
	[InlineData (TransformProperties.Rotaition, TransformAdjustCalculation.Add, TransformAdjustSpace.Self, 0, 90, 1)]
	[InlineData (TransformProperties.Rotaition, TransformAdjustCalculation.Add, TransformAdjustSpace.World, 0, 180, 359)]
	[InlineData (TransformProperties.Rotaition, TransformAdjustCalculation.multiply, TransformAdjustSpace.Local, 0, 0, 0)]
	[InlineData (TransformProperties.Scale, TransformAdjustCalculation.Add, TransformAdjustSpace.World, 1, 1, 2)]
	public void AdjustSpaces (TransformProperties property, TransformAdjustCalculation calculation, TransformAdjustSpace space, float x, float y, float z)
	{
		TransformAdjust a = new GameObject ("child").AddComponent<TransformAdjust> ();
		a.transform.SetParent (Parent (), false);
		a.transform.localPosition = new Vector3 (1, 0, 0);
		a.transform.localRotation = Quaternion.Euler (0, 90, 0);
		a.targetProperties = property;
		a.targetCaculation = calculation;
		a.targetSpace = space;
		a.adjustValue = new Vector3 (0, 0, 1);
		// The child sits at local (1,0,0) with a 90-degree yaw. For World, the parent's yaw turns
		// that into (0,0,-1), giving (10,0,-1), and adding (0,0,1) gives (10,0,0). Multiplying the
		// local euler (0,90,0) by (0,0,1) gives (0,0,0), and scale (1,1,1) plus (0,0,1) gives
		// (1,1,2).
		a.Adjust ();
		Near (a.CurrentValue, x, y, z);
	}

	[Theory]
	[InlineData (true, 1, 2, 3, 90)]
	[InlineData (false, 13, 0, -1, 180)]
	public void TrackLocalOrWorld (bool local, float x, float y, float z, float yaw)
	{
		Transform target = new GameObject ("target").transform;
		target.SetParent (Parent (), false);
		target.localPosition = new Vector3 (1, 2, 3);
		target.localRotation = Quaternion.Euler (0, 90, 0);
		TransformTrack t = new GameObject ("tracker").AddComponent<TransformTrack> ();
		t.Reset ();
		t.targetTrackPositionTransform = t.targetTrackRotationTransform = target;
		t.trackPositionUseLocalSpace = t.trackRotationUseLocalSpace = local;
		// In world space the parent's yaw turns (1,2,3) into (3,2,-1), so the target sits at
		// (13,2,-1). The y flag of 0 keeps the tracker's y at 0, and the two 90-degree yaws add to
		// 180.
		t.trackPositionFlag = new Vector3 (1, local ? 1 : 0, 1);
		t.Update ();
		Near (t.transform.position, x, y, z);
		Near (t.transform.eulerAngles, 0, yaw, 0);
	}

	[Fact]
	public void WidgetDatabaseAddRemoveSortLookup ()
	{
		WidgetDatabase db = ScriptableObject.CreateInstance<WidgetDatabase> ();
		WidgetData shop = new WidgetData { Id = WidgetName.ShopPanel };
		db.Add (shop);
		db.Add (new WidgetData { Id = WidgetName.SettingPanel });
		db.Add (new WidgetData { Id = WidgetName.DailyPanel });
		// Sorted A to Z, the order is DailyPanel, SettingPanel, ShopPanel. Removing the shop and
		// then index 0 leaves only SettingPanel.
		db.SortAlphabeticallyAtoZ ();
		Assert.Equal (WidgetName.SettingPanel, db.GameUI (1).Id);
		db.Remove (shop);
		db.RemoveAt (0);
		Assert.Equal (1, db.COUNT);
		Assert.Equal (WidgetName.SettingPanel, db.GetDatabase () [0].Id);
	}
}
