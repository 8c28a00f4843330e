/*
 * Builds every scene in code. Register pairs each scene name with a builder that creates
 * GameObjects, attaches game components and wires button listeners to their handlers. The helpers
 * share one pattern: G makes an object under an optional parent, with a RectTransform unless ui is
 * false, and the others add a component to it. UI objects therefore nest by passing their owner as
 * the parent. BuildGarage also registers cell and widget objects under Resources paths and fills
 * the WidgetDatabase before creating the WidgetManager that reads it. Level lays out the 3D
 * objects.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using milaTor.Widget;
using EnhancedUI.EnhancedScroller;

public static class Scenes
{
	/// <summary>
	/// Returns the transform of a GameObject or Component; any other object gives null.
	/// </summary>
	static Transform Tr (Object o) => o is GameObject g ? g.transform : (o as Component)?.transform;
	/// <summary>
	/// SetParent keeps local values instead of the world position. With no parent, the object stays
	/// at the root.
	/// </summary>
	static GameObject G (string n, Object p = null, bool ui = true)
	{
		GameObject g = ui ? new GameObject (n, typeof(RectTransform)) : new GameObject (n);
		if (p) g.transform.SetParent (Tr (p), false);
		return g;
	}
	static T A<T> (this GameObject g) where T : Component => g.AddComponent<T> ();
	static T C<T> (string n, Object p = null) where T : Component => G (n, p).AddComponent<T> ();
	static Button B (string n, Object p, UnityAction a)
	{
		Button b = C<Button> (n, p);
		if (a != null) b.onClick.AddListener (a);
		return b;
	}
	/// <summary>
	/// Adds a UITween whose id is the given string, either to g or to a new object named after the
	/// id. Show lists it as "tween ID".
	/// </summary>
	static GameObject Tw (string id, Object p = null, GameObject g = null)
	{
		g = g ?? G (id, p);
		g.A<UITween> ().id = id;
		return g;
	}
	static Text Tx (string n, Object p, string s = "")
	{
		Text t = C<Text> (n, p);
		t.text = s;
		return t;
	}
	static Toggle Tg (string n, Object p, UnityAction<bool> a)
	{
		Toggle t = C<Toggle> (n, p);
		t.onValueChanged.AddListener (a);
		return t;
	}
	static AudioClip Clip (string n) => new AudioClip { name = n };
	static Vector3 V (float x, float y, float z) => new Vector3 (x, y, z);
	/// <summary>
	/// Adds a CloseButton under p whose MainBackButton points back at that same Button.
	/// </summary>
	static GameObject Close (Object p)
	{
		Button b = B ("CloseButton", p, null);
		b.gameObject.A<MainBackButton> ().backButton = b;
		return b.gameObject;
	}
	/// <summary>
	/// Names the GameObject after the enum value and sets Id. BuildGarage later uses Id in the
	/// "Widgets/" path, e.g. "Widgets/ShopPanel".
	/// </summary>
	static T W<T> (WidgetName id) where T : Widget
	{
		T w = G (id.ToString ()).A<T> ();
		w.Id = id;
		return w;
	}

	public static void Register ()
	{
		SceneManager.Register ("Cover", () => {
			Cover c = G ("Cover").A<Cover> ();
			// The Cover object itself also serves as the "Cover" tween target.
			Tw ("Cover", null, c.gameObject);
			GameObject s = Tw ("Setting");
			c.music = Tg ("MusicToggle", s, c.OnMusic);
			c.sound = Tg ("SoundToggle", s, c.OnSound);
			CtrlChoose cc = C<CtrlChoose> ("CtrlChoose", s);
			// One Yes marker for each control scheme, matching the three Choose buttons below.
			cc.yess = new[] { G ("Yes1", cc), G ("Yes2", cc), G ("Yes3", cc) };
			B ("Ctrl1Button", cc, cc.Choose1);
			B ("Ctrl2Button", cc, cc.Choose2);
			B ("Ctrl3Button", cc, cc.Choose3);
			B ("CloseButton", s, c.OnCloseSetting);
			B ("SettingButton", c, c.OnSetting);
			B ("HelpButton", c, c.OnHelp);
			// The play button also gets a ButtonSound with a "click" clip.
			B ("PlayButton", c, c.OnPlayer).gameObject.A<ButtonSound> ().click = Clip ("click");
			ExitGame e = C<ExitGame> ("ExitDialog");
			B ("YesButton", e, e.Yes);
			B ("NoButton", e, e.No);
			B ("MoreGamesButton", e, e.ShowMoreGame);
			GameObject h = G ("Banner", c);
			h.A<Image> ();
			houseadnew ad = h.A<houseadnew> ();
			ad.showCount = new int[0];
			h.A<Button> ().onClick.AddListener (ad.OnClick);
			SettingPanel w = C<SettingPanel> ("SettingWindow");
			Tw ("SettingWindow", null, w.gameObject);
			// The window's open and close events pass "SettingWindow", the same id its UITween was
			// given.
			w.openWinEvent.AddListener (() => w.onShow ("SettingWindow"));
			w.closeWinEvent.AddListener (() => w.onHide ("SettingWindow"));
			B ("OpenWindowButton", null, w.OpenWindow);
			w.closeButton = B ("CloseWindowButton", w, w.CloseWindow).gameObject;
		});
		SceneManager.Register ("Help", () => {
			HelpCtrl h = C<HelpCtrl> ("Help");
			Tw ("Help", null, h.gameObject);
			B ("BackButton", h, h.OnBack);
			B ("PlayButton", h, h.OnPlay);
		});
		// This scene holds only the Loading component, whose Start loads the stored target.
		SceneManager.Register ("Loading", () => C<Loading> ("Loading"));
		SceneManager.Register ("Garage", BuildGarage);
		SceneManager.Register ("Level", Level);
	}

	static void BuildGarage ()
	{
		// The cell templates are live scene objects. They are registered under Resources paths and
		// also handed directly to the scroller controls as the views to clone.
		GameObject ic = G ("ItemCell");
		CarItemsView iv = ic.A<CarItemsView> ();
		ic.A<Button> ().onClick.AddListener (iv.OnClick);
		GameObject cc = G ("CarCell");
		EnhancedScrollerCellView cv = cc.A<EnhancedScrollerCellView> ();
		Resources.Register ("Cells/Item", ic);
		Resources.Register ("Cells/Car", cc);

		DailyPanelW d = W<DailyPanelW> (WidgetName.DailyPanel);
		DailyBonusCtrl dc = d.gameObject.A<DailyBonusCtrl> ();
		// Five days with rewards from 100 to 500: Day3 gets addCoins[2], which is 300. Only the
		// fifth day hides its money, and each day adds a placeholder OneDayItem.
		dc.addCoins = new[] { 100, 200, 300, 400, 500 };
		dc.list = new DayItem[5];
		dc.dayList = new List<OneDayItem> ();
		for (int i = 0; i < 5; i++) {
			DayItem di = C<DayItem> ("Day" + (i + 1), d);
			di.gameObject.A<Animator> ();
			di.day = Tx ("Day", di, "DAY " + (i + 1));
			di.money = Tx ("Money", di);
			di.dayImage = C<Image> ("DayImage", di);
			di.image = C<Image> ("Image", di);
			di.toDay = C<Image> ("Today", di);
			di.moneyTextbg = C<Image> ("MoneyBg", di);
			di.hasImage = C<Image> ("Has", di);
			di.coins = dc.addCoins [i];
			di.hideMoney = i == 4;
			di.sound = Clip ("coins");
			di.dailyManage = dc;
			dc.list [i] = di;
			dc.dayList.Add (new OneDayItem ());
		}
		dc.hasButton = B ("ClaimDailyButton", d, dc.ClaimDaily).gameObject;
		dc.ADhasButton = G ("DoubleButton", d);
		dc.WatchADsReward = dc.ADhasButton.A<RewardWatchAdButton> ();
		dc.closeButton = Close (d);
		SettingPanelW sw = W<SettingPanelW> (WidgetName.SettingPanel);
		((Widget)sw).OnHide.AddListener (sw.OnHide);
		// The daily panel already has its close button, so only the other three widgets get one in
		// the loop.
		Widget[] ws = { d, W<ShopW> (WidgetName.ShopPanel), W<FirstPurchaseW> (WidgetName.FirstPuechasePanel), sw };
		WidgetDatabase db = ScriptableObject.CreateInstance<WidgetDatabase> ();
		foreach (Widget w in ws) {
			if (w != d) Close (w);
			Resources.Register ("Widgets/" + w.Id, w.gameObject);
			// Each widget is registered at "Widgets/" plus its Id and listed in the database with
			// that path. Only the shop and setting panels are marked to pool on load.
			db.Add (new WidgetData { Id = w.Id, perfabPath = "Widgets/" + w.Id, PoolOnLoad = w is ShopW || w is SettingPanelW });
		}
		C<WidgetManager> ("WidgetManager").database = db;

		Garage g = C<Garage> ("Garage");
		g.busSpace = G ("BusSpace", null, false).transform;
		g.ccamera = G ("Camera", null, false).transform;
		// The banners are tween targets named by their ids. The three created in the loop get
		// nothing else here.
		GameObject bb = Tw ("BuyCarBanner"), pb = Tw ("PaintBanner"), wb = Tw ("WheelBanner"), ub = Tw ("UpgardeBanner");
		foreach (string id in new[] { "BoardBanner", "levelselectedPanel", "CoinAdder" }) Tw (id);
		GameObject lk = Tw ("CarLock", bb);
		Tw ("OnlyMoney", lk);
		g.carNeedMoney = Tx ("CarNeedMoney", lk);
		g.CarNeedRealMoneyText = Tx ("CarNeedRealMoney", lk);
		g.cashBuyCarButton = B ("CashBuyButton", lk, g.BuyCar);
		g.realMoneyBuyCarButton = B ("RealMoneyBuyButton", lk, g.OnRealMoneyBuy);
		g.claimCarButton = B ("ClaimButton", lk, g.OnGiftCarClaim);
		g.leftButton = B ("LeftButton", bb, g.OnLeft).gameObject;
		g.rightButton = B ("RightButton", bb, g.OnRight).gameObject;
		// Speed and handling sliders, current and maximum, exist twice: once on the buy-car banner
		// and once on the upgrade banner.
		g.speedLevel = C<Slider> ("SpeedLevel", bb);
		g.speedMaxLevel = C<Slider> ("SpeedMaxLevel", bb);
		g.handlLevel = C<Slider> ("HandlLevel", bb);
		g.handlMaxLevel = C<Slider> ("HandlMaxLevel", bb);
		g.speedLevel2 = C<Slider> ("SpeedLevel2", ub);
		g.speedMaxLevel2 = C<Slider> ("SpeedMaxLevel2", ub);
		g.handlLevel2 = C<Slider> ("HandlLevel2", ub);
		g.handlMaxLevel2 = C<Slider> ("HandlMaxLevel2", ub);
		g.levelFill = C<Image> ("LevelFill", ub);
		Button u = B ("UpgradeButton", ub, g.OnClickUpdate);
		Tw ("UpgradeButton", null, u.gameObject);
		g.upDateNeedMoney = Tx ("UpgradeMoney", u);
		g.fullDateNeedMoney = Tx ("FullUpgradeMoney", B ("FullUpgradeButton", ub, g.OnFullUpdate));
		C<RewardWatchAdButton> ("UpgradeAdButton", ub).rewardTarget = g;

		// Each scroller's control sits on the scroller's own object. Cars clone the CarCell view,
		// while paint and wheel share the ItemCell view.
		g.buyCarScroller = C<EnhancedScroller> ("CarScroller", bb);
		g.CarControl = g.buyCarScroller.gameObject.A<BuyCarControl> ();
		g.CarControl.scroller = g.buyCarScroller;
		g.CarControl.cellViewPrefab = cv;
		g.paintScroller = C<EnhancedScroller> ("PaintScroller", pb);
		g.paintItemControl = g.paintScroller.gameObject.A<PaintItemControl> ();
		g.paintItemControl.scroller = g.paintScroller;
		g.paintItemControl.cellViewPrefab = iv;
		g.wheelScroller = C<EnhancedScroller> ("WheelScroller", wb);
		g.wheelControl = g.wheelScroller.gameObject.A<WheelItemControl> ();
		g.wheelControl.scroller = g.wheelScroller;
		g.wheelControl.cellViewPrefab = iv;

		// The tab order is paint, wheel, upgrade, car, and the assignments below depend on that
		// index order.
		ThreeStateButton[] tabs = new ThreeStateButton[4];
		string[] tn = { "PaintButton", "WheelButton", "UpgradeTabButton", "CarButton" };
		for (int i = 0; i < 4; i++) {
			Button b = B (tn [i], null, null);
			b.gameObject.A<Image> ();
			tabs [i] = b.gameObject.A<ThreeStateButton> ();
			tabs [i]._button = b;
		}
		g.paintButton = tabs [0];
		g.wheelButton = tabs [1];
		g.upgredeButton = tabs [2];
		g.buyCarButton = tabs [3];
		B ("BoardButton", null, g.BoardClick).gameObject.A<Image> ();
		B ("PlayButton", null, g.Play);
		// The back button reaches Garage.OnBack through NewBackButton's event instead of through
		// onClick.
		B ("BackButton", null, null).gameObject.A<NewBackButton> ()._backEvent.AddListener (g.OnBack);
		Button mb = B ("MainBackButton", null, null);
		mb.gameObject.A<MainBackButton> ().backButton = mb;
		Button fb = B ("FirstPurchaseButton", null, null);
		fb.onClick.AddListener (fb.gameObject.A<FirstPurchaseCheckButton> ().OnClick);
		// Each pop button carries the widget it opens.
		C<NewPopButton> ("ShopButton").thisPopType = WidgetName.ShopPanel;
		C<NewPopButton> ("SettingsPopButton").thisPopType = WidgetName.SettingPanel;
		Tw ("SettingButton");
	}

	static void Level ()
	{
		// Three waypoints at (0,0,3), (2,0,5) and (4,0,7); both dancers share them.
		Transform[] ps = new Transform[3];
		for (int i = 0; i < 3; i++) {
			ps [i] = G ("P" + (i + 1), null, false).transform;
			ps [i].position = V (2 * i, 0, 3 + 2 * i);
		}
		for (int i = 0; i < 2; i++) {
			GameObject d = G ("Dancer" + (i + 1), null, false);
			// The dancers start at x = -1 and x = 0, each with the single dance "stand".
			d.transform.position = V (i - 1, 0, 0);
			d.A<Animator> ();
			DancePeople dp = d.A<DancePeople> ();
			dp.danceArray = new[] { "stand" };
			dp.walkPoints = ps;
		}
		GameObject car = G ("Car", null, false);
		car.A<VehicleController> ();
		GoUpTriger gt = G ("RideTrigger", null, false).A<GoUpTriger> ();
		// The ride trigger holds the car. The trigger and the player each get a Collider.
		gt.car = car;
		gt.gameObject.A<Collider> ();
		G ("Player", null, false).A<Collider> ();
		GameObject door = G ("ColorDoor", null, false);
		door.A<Renderer> ();
		door.A<ColorDoor> ();
		Transform tt = G ("TrackTarget", null, false).transform;
		TransformTrack tr = G ("Tracker", null, false).A<TransformTrack> ();
		// The tracker follows TrackTarget in both position and rotation and moves its own
		// transform.
		tr.targetTrackPositionTransform = tr.targetTrackRotationTransform = tt;
		tr.currentPositionTransform = tr.currentRotationTransform = tr.transform;
		G ("Adjuster", null, false).A<TransformAdjust> ().adjustValue = V (0, 0, 1);
		TransformAdjustRandom ar = G ("RandomAdjuster", null, false).A<TransformAdjustRandom> ();
		ar.targetProperties = TransformProperties.Rotaition;
		ar.randomEndValue = V (0, 90, 0);
		C<ButtonSound> ("SoundButton").click = Clip ("click");
		Tw ("LevelPanel");
		// Show and hide buttons for the "LevelPanel" tween; the hide button acts on pointer down.
		C<UITBtnTrigger> ("ShowButton").ids = new[] { "LevelPanel" };
		UITBtnTrigger ht = C<UITBtnTrigger> ("HideButton");
		ht.ids = new[] { "LevelPanel" };
		ht.useShow = false;
		ht.type = UITBtnTrigger.UITweenButtonEventType.OnDown;
	}
}
