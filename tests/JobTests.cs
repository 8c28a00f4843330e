/*
 * Drives the title screen, the garage and the level scene through Play's text commands. Each test
 * loads a scene, then clicks, drags, presses keys, waits or calls methods, and checks object
 * state, saved prefs or console text. Run returns everything printed since the test began, so a
 * Contains check also sees lines from earlier Run calls. Prefs are cleared only when a test
 * starts, so reloading a scene within a test shows what was saved.
 */
using System;
using DarkTonic.MasterAudio;
using milaTor.Widget;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleTests : Play
{
	[Fact]
	public void SoundAndMusicTogglesAreSavedAndComeBack ()
	{
		// Clicking each toggle once drops both volumes to 0. Reloading the Cover scene then checks
		// that the off state is read back from the saved prefs.
		Run ("scene Cover", "click SoundToggle", "click MusicToggle");
		Assert.Equal (0, PersistentAudioSettings.MixerVolume);
		Assert.Equal (0, PersistentAudioSettings.MusicVolume);
		Run ("scene Cover");
		Assert.False (Get<Cover> ().sound.isOn);
		Assert.False (Get<Cover> ().music.isOn);
	}

	[Fact]
	public void SettingButtonShowsAndHidesAndCloseResetsIt ()
	{
		Run ("scene Cover", "click SettingButton");
		Assert.True (Shown ("Setting"));
		Run ("click SettingButton");
		Assert.False (Shown ("Setting"));
		// CloseButton is expected to reset the toggle, so the following SettingButton click shows
		// the panel again instead of hiding it.
		Run ("click SettingButton", "click CloseButton", "click SettingButton");
		Assert.True (Shown ("Setting"));
	}

	[Fact]
	public void HelpAndBack ()
	{
		Run ("scene Cover", "click HelpButton", "wait 2.1");
		Assert.NotNull (Get<HelpCtrl> ());
		Assert.True (Shown ("Help"));
		Assert.Contains ("Scene 'SceneSelect'", Run ("click PlayButton", "wait 2.1"));
		Run ("click BackButton", "wait 2.1");
		Assert.NotNull (Get<Cover> ());
	}

	[Fact]
	public void PlayGoesToGarageThroughLoading ()
	{
		string o = Run ("scene Cover", "click PlayButton", "wait 0.1");
		Assert.Contains ("AudioSource on PlayButton plays click", o);
		// Loading must be printed before Garage, so the garage is reached through the loading
		// scene.
		Assert.True (o.IndexOf ("Scene loaded: Loading") < o.IndexOf ("Scene loaded: Garage"));
		Assert.NotNull (Get<Garage> ());
	}

	[Fact]
	public void ControlChoiceIsKeptWithOneMarker ()
	{
		Run ("scene Cover", "click Ctrl3Button", "scene Cover");
		Assert.Equal (2, Get<CtrlChoose> ().nowChoose);
		Assert.Equal (new[] { false, false, true }, Array.ConvertAll (Get<CtrlChoose> ().yess, g => g.activeSelf));
	}

	[Fact]
	public void ExitDialog ()
	{
		Assert.Contains ("Application.Quit", Run ("scene Cover", "click YesButton"));
		Run ("click NoButton");
		Assert.Null (Obj ("ExitDialog"));
		Assert.Contains ("more-games page opens", Run ("scene Cover", "click MoreGamesButton"));
	}

	[Fact]
	public void SettingWindowRunsItsEvents ()
	{
		Run ("scene Cover", "click OpenWindowButton");
		Assert.True (Get<SettingPanel> ().isActivate);
		Assert.True (Shown ("SettingWindow"));
		Run ("click CloseWindowButton");
		Assert.False (Shown ("SettingWindow"));
	}

	[Fact]
	public void HouseAdLoadsItsImageAndOpensTheLanding ()
	{
		Run ("scene Cover", "wait 0.1");
		// The width of 300 comes from the header of the image that the ad server returns through
		// the proxy set in Play. The WWW stub reads only the size.
		Assert.Equal (300, Obj ("housead").GetComponent<Image> ().sprite.texture.width);
		Assert.Contains ("Application.OpenURL: http://adserver.example/landing.html", Run ("click housead", "wait 0.1"));
		string proxy = Environment.GetEnvironmentVariable ("http_proxy");
		// Pointing the proxy elsewhere makes the image download fail. The test then expects a
		// logged house ad error and no sprite.
		Environment.SetEnvironmentVariable ("http_proxy", "http://127.0.0.1:9");
		string o = Run ("scene Cover", "wait 0.1");
		// The old proxy is restored before the asserts, so a failing check cannot leave later
		// tests without the ad server.
		Environment.SetEnvironmentVariable ("http_proxy", proxy);
		Assert.Contains ("house ad Error:", o);
		Assert.Null (Obj ("housead").GetComponent<Image> ().sprite);
	}
}

public class GarageTests : Play
{
	[Fact]
	public void BrowseFollowsTheCar ()
	{
		Garage ();
		Garage g = global::Garage.single;
		// Car 1 is locked, with a cash price of 2000 and a real-money price. Its speed bars are
		// compared as fractions of 120, to four places.
		Run ("click RightButton");
		Assert.True (Shown ("CarLock"));
		Assert.Equal ("2000", g.carNeedMoney.text);
		Assert.Equal ("$0.99", g.CarNeedRealMoneyText.text);
		Assert.True (g.realMoneyBuyCarButton.gameObject.activeSelf);
		Assert.Equal (66 / 120f, g.speedLevel.value, 4);
		Assert.Equal (91 / 120f, g.speedMaxLevel.value, 4);
		// Two more right clicks stop at index 2, and later three left clicks stop at 0, so
		// browsing is expected to halt at both ends.
		Run ("click RightButton", "click RightButton");
		Assert.Equal (2, g.nowCar);
		Assert.True (g.claimCarButton.gameObject.activeSelf);
		Assert.False (g.cashBuyCarButton.gameObject.activeSelf);
		Assert.True (Shown ("OnlyMoney"));
		Run ("click LeftButton", "click LeftButton", "click LeftButton");
		Assert.Equal (0, g.nowCar);
		Assert.False (Shown ("CarLock"));
		Run ("drag CarScroller 50");
		Assert.Equal (2, g.nowCar);
		Run ("drag CarScroller -50");
		Assert.Equal (0, g.nowCar);
	}

	[Fact]
	public void BuyWithCashElseOfferTheShop ()
	{
		Garage ();
		// Money of 500 is what remains after the 2000 price of car 1. The reload then checks that
		// the unlock was saved.
		Assert.Contains ("MasterAudio plays Buy", Run ("click RightButton", "click CashBuyButton"));
		Assert.Equal (500, User.money);
		Run ("scene Garage");
		Assert.True (Car (1).isunlcok);
		Assert.Contains ("Not enough cash", Run ("click RightButton", "click UpgradeButton"));
		Run ("call InfoWindow.Yes");
		Assert.Equal (WidgetName.ShopPanel, Top.Id);
	}

	[Fact]
	public void UpgradeByCashAndAdFullAndRealMoneyUnpaid ()
	{
		Garage ();
		// One ad upgrade and four cash upgrades bring car 0 to level 5, where the upgrade button
		// hides and the level bar is full.
		Run ("click UpgradeAdButton", "click UpgradeButton", "click UpgradeButton", "click UpgradeButton", "click UpgradeButton");
		Assert.Equal (5, Car (0).nowLevel);
		Assert.Equal (500, User.money);
		Assert.False (Shown ("UpgradeButton"));
		Assert.Equal (1, global::Garage.single.levelFill.fillAmount);
		// The billing stub pays only when paysForTests is set, and Play resets it to false, so
		// neither purchase may change car 1.
		Assert.Contains ("Billing car1_full: unpaid", Run ("click RightButton", "click FullUpgradeButton"));
		Assert.Contains ("Billing car1: unpaid", Run ("click RealMoneyBuyButton"));
		Assert.Equal (0, Car (1).nowLevel);
		Assert.False (Car (1).isunlcok);
	}

	[Fact]
	public void PaintAndWheelPreviewKeepAndRevert ()
	{
		Garage ();
		Run ("click PaintButton", "click Paint 2");
		Assert.Equal ("paint2", Car (0).temppaint.Key);
		Assert.Equal ("paint0", Car (0).nowpaint.Key);
		Run ("drag PaintScroller -50");
		Assert.Equal ("paint1", Car (0).nowpaint.Key);
		Run ("click WheelButton", "drag WheelScroller -50");
		Assert.Equal ("wheel1", Car (0).tempwheel.Key);
		Assert.Equal ("wheel0", Car (0).nowwheel.Key);
		// Leaving for the level puts the wheel preview back to the owned wheel0. The level panel
		// is expected open after the 1.1 second wait.
		Run ("click PlayButton");
		Assert.Equal ("wheel0", Car (0).tempwheel.Key);
		Run ("wait 1.1");
		Assert.True (global::Garage.single.levelIsOpen);
	}

	[Fact]
	public void TabsShowTheirBannerAndMarkTheirButton ()
	{
		Garage ();
		Garage g = global::Garage.single;
		Run ("click WheelButton");
		Assert.True (Shown ("WheelBanner") && !Shown ("PaintBanner") && g.wheelButton.choosed && !g.buyCarButton.choosed);
		Run ("click UpgradeTabButton");
		Assert.True (Shown ("UpgardeBanner") && !Shown ("WheelBanner") && g.upgredeButton.choosed);
		Run ("click PaintButton");
		Assert.True (Shown ("PaintBanner") && g.paintButton.choosed);
		Run ("click CarButton");
		Assert.True (Shown ("BuyCarBanner") && !Shown ("PaintBanner") && g.buyCarButton.choosed);
		Run ("click BoardButton");
		Assert.True (Shown ("BoardBanner"));
		Assert.Equal (Color.white, Obj ("BoardButton").GetComponent<Image> ().color);
		Assert.Equal (0.5f, Obj ("PaintButton").GetComponent<Image> ().color.r);
	}

	[Fact]
	public void PlayKeepsTheCarAndBackPopsFirst ()
	{
		Garage ();
		Run ("click RightButton", "click CashBuyButton", "click PlayButton");
		Assert.True (Shown ("levelselectedPanel"));
		// Back first pops the shop off the widget stack, then hides level select, and only the
		// third Back leaves for the Cover scene.
		Run ("click ShopButton", "click BackButton");
		Assert.Equal (0, WidgetManager.Instance.nowStackSize);
		Run ("click BackButton");
		Assert.False (Shown ("levelselectedPanel"));
		Run ("click BackButton", "wait 2.1");
		Assert.NotNull (Get<Cover> ());
		Assert.Equal ("car1", User.nowcar);
	}

	[Fact]
	public void GiftClaimAndFirstPurchase ()
	{
		Garage ();
		// Claiming the gift car opens the first-purchase offer. Unpaid billing must leave car 1
		// locked; paid billing unlocks it and removes the button.
		Run ("click RightButton", "click RightButton", "click ClaimButton");
		Assert.Equal (WidgetName.FirstPuechasePanel, Top.Id);
		Assert.Contains ("Billing firstpurchase: unpaid", Run ("click FirstPurchaseButton"));
		Assert.False (Car (1).isunlcok);
		ZallalinSDK.Instance ().paysForTests = true;
		Run ("click FirstPurchaseButton");
		Assert.True (Car (1).isunlcok);
		Assert.Null (Obj ("FirstPurchaseButton"));
	}

	[Fact]
	public void TipOnceAndDailyPanelOnFirstVisitOfTheDay ()
	{
		// Fresh prefs make this the first garage visit of the day, so the tip appears and the
		// daily panel is on top. A second visit shows neither.
		Run ("scene Garage", "wait 2.1");
		Assert.NotNull (Obj ("Garege_Tip1"));
		Assert.Equal (WidgetName.DailyPanel, Top.Id);
		Run ("scene Garage", "wait 2.1");
		Assert.Null (Obj ("Garege_Tip1"));
		Assert.Equal (0, WidgetManager.Instance.nowStackSize);
	}

	[Fact]
	public void DailyClaimThenAdDoubles ()
	{
		Run ("scene Garage", "wait 2.1");
		// Double adds 100, taking 2600 to 2700, since the SDK stub counts the reward ad as watched
		// at once; redPointstate goes from 1 to 2.
		Run ("click ClaimDailyButton");
		Assert.Equal (2600, User.money);
		Assert.Equal (1, DailyBonusCtrl.redPointstate);
		Assert.True (Obj ("DoubleButton").activeSelf);
		Run ("click DoubleButton");
		Assert.Equal (2700, User.money);
		Assert.Null (Obj ("DoubleButton"));
		Assert.Equal (2, DailyBonusCtrl.redPointstate);
	}

	[Fact]
	public void PanelStack ()
	{
		Garage ();
		Run ("click ShopButton");
		Assert.False (Shown ("CoinAdder"));
		Run ("click ShopButton");
		Assert.Equal (0, WidgetManager.Instance.nowStackSize);
		Assert.True (Shown ("CoinAdder"));
		UITween.ShowTween ("SettingButton");
		// Opening settings, then the shop, then settings again leaves two entries with settings on
		// top, so a panel already on the stack is expected to move up rather than be added twice.
		Run ("click SettingsPopButton", "click ShopButton", "click SettingsPopButton");
		Assert.Equal (WidgetName.SettingPanel, Top.Id);
		Assert.Equal (2, WidgetManager.Instance.nowStackSize);
		Run ("click MainBackButton");
		Assert.Equal (WidgetName.ShopPanel, Top.Id);
		Assert.False (Shown ("SettingButton"));
	}
}

public class LevelTests : Play
{
	[Fact]
	public void BoardAndLeaveTheCar ()
	{
		Run ("scene Level", "key V", "wait 1.1");
		Assert.False (Get<VehicleController> ().isCanUse);
		Assert.Contains ("MasterAudio plays Ride", Run ("call RideTrigger.OnTriggerEnter Player", "key V", "wait 1.1"));
		Assert.True (Get<VehicleController> ().isCanUse);
		Run ("key C", "wait 1.1");
		Assert.False (Get<VehicleController> ().isCanUse);
	}

	[Fact]
	public void DancerWalksThePathAndVanishes ()
	{
		// Within 15 seconds Dancer1 walks from P1 to P3, cross-fading to UphillWalk, and is
		// destroyed at the end while Dancer2 stays.
		string o = Run ("scene Level", "call Dancer1.WalkToTarget P1,P2,P3", "wait 15");
		Assert.Contains ("Animator on Dancer1: cross-fade to UphillWalk", o);
		Assert.Null (Obj ("Dancer1"));
		Assert.NotNull (Obj ("Dancer2"));
	}

	[Fact]
	public void ColorDoorCycles ()
	{
		Run ("scene Level", "wait 0.3");
		// The material is fetched once. The Renderer stub copies the shared material on first
		// access and returns that same object afterwards, so m follows the later changes.
		Material m = Get<ColorDoor> ().GetComponent<Renderer> ().material;
		// At 0.3 s red is 0.5; at 0.6 s green is 0.5 and red is 0; at 1.5 s green is 0.5 again.
		Assert.Equal (0.5f, m.color.r, 3);
		Run ("wait 0.3");
		Assert.Equal (0.5f, m.color.g, 3);
		Assert.Equal (0, m.color.r, 3);
		Run ("wait 0.9");
		Assert.Equal (0.5f, m.color.g, 3);
	}

	[Fact]
	public void TrackFollowsPerAxisFlags ()
	{
		// The flag 1,0,1 lets x and z follow the target while y stays 0. Rotation follows on every
		// axis.
		Run ("scene Level", "set TrackTarget.position 4,5,6", "set TrackTarget.eulerAngles 0,90,0", "set Tracker.trackPositionFlag 1,0,1", "wait 0.02");
		Near (Obj ("Tracker").transform.position, 4, 0, 6);
		Near (Obj ("Tracker").transform.eulerAngles, 0, 90, 0);
	}

	[Fact]
	public void AdjustAndRandomAdjust ()
	{
		Run ("scene Level", "set Adjuster.eulerAngles 0,90,0", "call Adjuster.Adjust");
		Near (Obj ("Adjuster").transform.position, 1, 0, 0);
		float y = Obj ("RandomAdjuster").transform.eulerAngles.y;
		Assert.InRange (y, 0, 90);
	}

	[Fact]
	public void ButtonSoundAndTweenTriggers ()
	{
		Assert.Contains ("AudioSource on SoundButton plays click", Run ("scene Level", "click SoundButton"));
		Run ("click ShowButton");
		Assert.True (Shown ("LevelPanel"));
		Run ("click HideButton");
		Assert.False (Shown ("LevelPanel"));
	}
}
