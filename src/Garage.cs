/*
 * Runs the garage screen: Awake loads every Car record from game data into cars, instantiates one
 * showcase model per car under busSpace and picks the user's current car, and Start wires
 * notifications, scroller drag ends and tab buttons. nowCar is the shared index the other methods
 * read, and FreashPage redraws lock state, purchase buttons, upgrade level and stat sliders for it
 * after most changes. Paint and wheel picks land in temppaint and tempwheel as previews and are
 * copied into nowpaint and nowwheel only when unlocked. Cash, store billing and reward ads each
 * change the car record and then redraw.
 */
using System.Collections.Generic;
using UnityEngine;
using milaTor.Widget;
using GameDataEditor;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;
using DarkTonic.MasterAudio;
using DG.Tweening;


public class Garage : ZallalinComponent
{
	public static Garage single;
	public List<GDECarData> cars=new List<GDECarData>();
	/// <summary>
	/// Index into both cars and carShows; Awake fills them in the same order, so one index
	/// addresses a car's data and its model.
	/// </summary>
	public int nowCar;
	public List<GameObject> carShows=new List<GameObject>();
	public Transform busSpace;


	public Transform ccamera;
	public GameObject rightButton;
	public GameObject leftButton;

	public Text carNeedMoney;

	public Slider speedLevel;
	public Slider speedMaxLevel;
	public Slider handlLevel;
	public Slider handlMaxLevel;


	public Slider speedLevel2;
	public Slider speedMaxLevel2;
	public Slider handlLevel2;
	public Slider handlMaxLevel2;

	public Image levelFill;
	public Text upDateNeedMoney;
	public Text fullDateNeedMoney;

	/// <summary>
	/// Whether the CarLock tween is shown, so FreashPage only shows or hides it when the state
	/// changes.
	/// </summary>
	bool isnowPageLock;


	public EnhancedUI.EnhancedScroller.EnhancedScroller buyCarScroller;
	public EnhancedUI.EnhancedScroller.EnhancedScroller paintScroller;
	public EnhancedUI.EnhancedScroller.EnhancedScroller wheelScroller;

	public ThreeStateButton paintButton;
	public ThreeStateButton wheelButton;
	public ThreeStateButton upgredeButton;
	public ThreeStateButton buyCarButton;

	public BuyCarControl CarControl;
	public PaintItemControl paintItemControl;
	public WheelItemControl wheelControl;

	public Button cashBuyCarButton;
	public Button realMoneyBuyCarButton;
	public Button claimCarButton;
	public Text CarNeedRealMoneyText;

	public void Awake(){
		single = this;
		List<string> keys = Main.Sington ().GetKeysBySchema ("Car");
		for (int i = 0; i < keys.Count; i++) {
			GDECarData _data;
			GDEDataManager.DataDictionary.TryGetCustom (keys[i],out _data);
			// A preview item that is still locked is reset to the equipped one before the car is
			// listed.
			CheckTempDatas (ref _data);
			cars.Add (_data);
		}
		for (int i = 0; i < cars.Count;i++)
		{
			GameObject _bus = (GameObject)Instantiate (Resources.Load("ShowBus/" + cars [i].toshow));
			_bus.transform.SetParent (busSpace,false);
			carShows.Add (_bus);
			// If no key matches the user's nowcar, nowCar keeps its earlier value, 0 unless set in
			// the inspector.
			if (cars [i].Key == Main.Sington ().GetUserData ().nowcar) {
				nowCar = i;
			}
		}
		// One second later the car scroller jumps to the chosen car and the page is redrawn again;
		// Start has drawn it once by then.
		DOVirtual.DelayedCall (1f,()=>{
			CarControl.JumpTo (nowCar);
			FreashPage ();
		});

	}

		public bool levelIsOpen;
		void Start ()
		{
			FreashPage ();
			UITween.HideTween ("CarLock");
			CarClick ();
			
			NotificationCenter.DefaultCenter.AddObserver (this, "ChangeColor");
			NotificationCenter.DefaultCenter.AddObserver (this, "ChangeWheel");
			NotificationCenter.DefaultCenter.AddObserver (this, "ChangeBoard");

			NotificationCenter.DefaultCenter.AddObserver (this, "FreashPage");

			// Each scroller reports the index it settled on after a drag; for the car scroller
			// that index becomes nowCar.
			buyCarScroller.DragEndEvent+=BuyCarDragEnd;
			paintScroller.DragEndEvent+=PaintDragEnd;
			wheelScroller.DragEndEvent+=WheelDragEnd;

			paintButton._button.onClick.AddListener (PaintClick);
			wheelButton._button.onClick.AddListener (WheelClick);
			upgredeButton._button.onClick.AddListener (UpgardeClick);
			buyCarButton._button.onClick.AddListener (CarClick);

		DOVirtual.DelayedCall (2, () => {
			// Two seconds after entry, the daily panel is pushed only when this is the day's first
			// entry.
			if (DailyBonusCtrl.TodayIsFirstEnterGame ()) {
				WidgetManager.Instance.Push (WidgetName.DailyPanel, true, false, false, false);
			}
		});

		// Needs a FirstPurchaseCheckButton in the scene; once the saved counter reaches 1 the tip
		// is no longer scheduled from here.
		if(PlayerPrefs.GetInt("ShowGarageTip1",0) < 1 && FindObjectOfType<FirstPurchaseCheckButton>().CheckButtonState()){
			Invoke ("ShowGarageTip1",1);
		}
	}

	[ContextMenu("ShowGarageTip1")]
	public void ShowGarageTip1(){
	// The tip is spawned and counted only when no widget is on the stack; otherwise the counter
	// stays and a later visit can schedule it again.
	if (WidgetManager.Instance.nowStackSize == 0) {
		Instantiate (Resources.Load ("Garege_Tip1"));
		PlayerPrefs.SetInt ("ShowGarageTip1", PlayerPrefs.GetInt ("ShowGarageTip1", 0) + 1);
	}
	}


	public int GetNowPaintNumber()
	{
		GDEItemData _data;
		for (int i = 0; i < cars [nowCar].paint_list.Count; i++)
		{
			_data = cars[nowCar].paint_list[i];
			if (_data.Key == cars[nowCar].temppaint.Key) {
				return i;
			}
		}
		return 0;
	}

	public int GetNowWheelNumber()
	{
		GDEItemData _data;
		for (int i = 0; i < cars [nowCar].wheel_list.Count; i++)
		{
			_data = cars[nowCar].wheel_list[i];
			if (_data.Key == cars[nowCar].tempwheel.Key) {
				return i;
			}
		}
		return 0;
	}

	public void BuyCarDragEnd(int i)
	{
		// After a car drag the paint and wheel views are refreshed with true, unlike the false
		// used inside FreashPage.
		nowCar = i;
		FreashPage ();
		paintItemControl.FreshView (true);
		wheelControl.FreshView (true);
	}

	public void PaintDragEnd(int i)
	{
		GDEItemData _dat = cars [nowCar].paint_list [i];
		// The settled item is sought among the active cell views at positions 3 then 2, matched by
		// resource; this needs at least four active views, and when neither matches nothing is
		// clicked and only the page redraws.
		CarItemsView paintData = paintScroller.activeCellViews [3] as CarItemsView;

		if (paintData._data.resouce == _dat.resouce) {
			paintData.type = CarItemsView.ItemType.paint;
			paintData.OnClick ();
		} else {
			paintData = paintScroller.activeCellViews [2] as CarItemsView;
			if (paintData._data.resouce == _dat.resouce) {
				paintData.type = CarItemsView.ItemType.paint;
				paintData.OnClick ();
			}
		}
		FreashPage ();
	}

	public void WheelDragEnd(int i)
	{
		GDEItemData _dat = cars [nowCar].wheel_list [i];

		CarItemsView wheelData = wheelScroller.activeCellViews [3] as CarItemsView;

		// Wheels are matched with == on the item objects, not by resource as paints are.
		if (wheelData._data == _dat) {
			wheelData.type = CarItemsView.ItemType.wheel;

			wheelData.OnClick ();
		} else {
			wheelData = wheelScroller.activeCellViews [2] as CarItemsView;
			if (wheelData._data == _dat) {
				wheelData.type = CarItemsView.ItemType.wheel;
				wheelData.OnClick ();
			}
		}
		FreashPage ();
	}

	public override void BuySucceeded(){
		
		// Both store items come back here and are told apart only by the current car's state: a
		// locked car is unlocked, an unlocked one jumps to level 5. The result applies to whatever
		// car nowCar indexes when the callback runs.
		if (GetNowCar ().isunlcok == false) {
			GetNowCar ().isunlcok = true;
			FreashPage ();
			MasterAudio.PlaySound ("Buy");
		}else{
			cars [nowCar].nowLevel = 5;
			FreashPage ();
			MasterAudio.PlaySound ("upgrade");
		}
	
	}

	public void Play ()
	{
		
		// With both previews unlocked the level panel opens at once; otherwise the previews revert
		// to the equipped items, a surface refresh is posted, and the same opening steps run one
		// second later.
		if (cars [nowCar].temppaint.isunlcok == true && cars [nowCar].tempwheel.isunlcok == true) {			
			Main.Sington ().GetUserData ().nowcar = GetNowCar ().Key;
			UITween.ShowTween ("levelselectedPanel");

			NotificationCenter.DefaultCenter.PostNotification (this, "FreashScene");
			levelIsOpen = true;
		} else {
			
			cars [nowCar].temppaint = cars [nowCar].nowpaint;
			cars [nowCar].tempwheel = cars [nowCar].nowwheel;
			NotificationCenter.DefaultCenter.PostNotification (this, "FreashPartyBusSurface");
			DOVirtual.DelayedCall (1f, () => {
				Main.Sington ().GetUserData ().nowcar = GetNowCar ().Key;
				UITween.ShowTween ("levelselectedPanel");

				NotificationCenter.DefaultCenter.PostNotification (this, "FreashScene");
				levelIsOpen = true;
			});
		}
	}

	void ChangeColor (NotificationCenter.Notification note)
	{
		CarItemsView obj = (CarItemsView)note.sender;
		// The clicked paint always becomes the preview, but becomes the equipped paint only if
		// unlocked.
		GetNowCar ().temppaint = obj._data;
		if (obj._data.isunlcok) {
			GetNowCar ().nowpaint = obj._data;
		}
		NotificationCenter.DefaultCenter.PostNotification (this, "FreashPartyBusSurface_Temp_Color");
		MasterAudio.PlaySound ("Paint");
	}

	void ChangeWheel (NotificationCenter.Notification note)
	{
		CarItemsView obj = (CarItemsView)note.sender;
		GetNowCar ().tempwheel = obj._data;

		// Unlike ChangeColor, the refresh is posted before the equipped wheel is updated.
		NotificationCenter.DefaultCenter.PostNotification (this, "FreashPartyBusSurface_Temp_Wheel");

		if(obj._data.isunlcok){
			GetNowCar ().nowwheel = GetNowCar ().tempwheel;
		}
		MasterAudio.PlaySound ("WheelUpdate");
	}

	public void CheckTempDatas(ref GDECarData carData)
	{
		// Takes the car record by ref and reverts each locked preview to the equipped item.
		if(carData.tempwheel.isunlcok == false){
			carData.tempwheel = carData.nowwheel;
		}
		if(carData.temppaint.isunlcok == false){
			carData.temppaint = carData.nowpaint;
		}
	}

	public GDECarData GetNowCar(){
		return cars[nowCar];
	}

	public void OnBack(){
		// Only an unlocked car is saved as the user's current car before returning to Cover.
		if (cars [nowCar].isunlcok) {
			Main.Sington ().GetUserData ().nowcar = GetNowCar ().Key;
		}
		ChangeScene.StartChange ("Cover", 2);
	}


	public void OnGiftCarClaim(){
		WidgetManager.Instance.Push (WidgetName.FirstPuechasePanel, true, false, false, false);
	}

	public void FreashPage(){

		CarControl.freshData ();
		paintItemControl.FreshView (false);
		wheelControl.FreshView (false);

		// Hides every showcase model, then shows only the current car's.
		for (int i = 0; i < carShows.Count; i++) {
			carShows [i].gameObject.SetActive (false);
		}
		carShows [nowCar].gameObject.SetActive (true);
		if (cars [nowCar].isunlcok) {
			if (isnowPageLock == true) {
				UITween.HideTween ("CarLock");
				isnowPageLock = false;
			}

		} else {
			// A price text of "gift" swaps the two buy buttons for the claim button; the same
			// field is shown as the real-money price below.
			if (cars [nowCar].buycarneedrealmoney == "gift") {
				claimCarButton.gameObject.SetActive (true);
				cashBuyCarButton.gameObject.SetActive (false);
				realMoneyBuyCarButton.gameObject.SetActive (false);

			} else {
				claimCarButton.gameObject.SetActive (false);
				cashBuyCarButton.gameObject.SetActive (true);
				realMoneyBuyCarButton.gameObject.SetActive (true);
			}
			if (!isnowPageLock) {
				UITween.ShowTween ("CarLock");
				isnowPageLock = true;
			}
			// ResetCamera is posted on each redraw while the current car is locked.
			NotificationCenter.DefaultCenter.PostNotification (this, "ResetCamera");
		}
		upDateNeedMoney.text = "" + cars [nowCar].upDateMoney;
		// Level 5 is the cap used throughout: at or above it the upgrade button is hidden.
		if (cars [nowCar].nowLevel >= 5) {
			UITween.HideTween ("UpgradeButton");
		} else {
			UITween.ShowTween ("UpgradeButton");
		}

		// Stats grow linearly with level: speed 60, speedAdd 5 and level 2 give 70 now and 60 + 5
		// * 5 = 85 at the cap, so the sliders read 70 / 120 ≈ 0.58 and 85 / 120 ≈ 0.71; handling
		// is scaled the same way by 60000.
		float tempspeed = cars[nowCar].speed + cars[nowCar].nowLevel * cars[nowCar].speedAdd;
		float tempmaxspeed = cars[nowCar].speed + 5 * cars[nowCar].speedAdd;

		float temphandl = cars[nowCar].handl + cars[nowCar].nowLevel * cars[nowCar].handlAdd;
		float temphandlmax = cars[nowCar].handl + 5 * cars[nowCar].handlAdd;
		speedLevel.value = tempspeed/120.0f;
		speedMaxLevel.value = tempmaxspeed /120.0f;
		handlLevel.value = temphandl /60000.0f;
		handlMaxLevel.value = temphandlmax / 60000.0f;

		speedLevel2.value = tempspeed/120.0f;
		speedMaxLevel2.value = tempmaxspeed /120.0f;
		handlLevel2.value = temphandl /60000.0f;
		handlMaxLevel2.value = temphandlmax / 60000.0f;

		// Level 3 fills 3 / 5 = 0.6 of the bar.
		levelFill.fillAmount = cars[nowCar].nowLevel/5.0f;

		carNeedMoney.text=""+cars [nowCar].money;

		CarNeedRealMoneyText.text = GetNowCar ().buycarneedrealmoney;

		if(cars [nowCar].money == 0) {
			UITween.ShowTween ("OnlyMoney");
		} else {
			UITween.HideTween ("OnlyMoney");
		}
	}

	public void OnRealMoneyBuy(){
		// The current car's store key is billed with this component passed in; BuySucceeded
		// handles the result.
		ZallalinSDK.Instance().BillItem(this, GetNowCar().buycarkeykey);

	}

	public void OnFullUpdate(){
		Debug.Log (GetNowCar ().fullUpdatekey);
		ZallalinSDK.Instance().BillItem(this, GetNowCar().fullUpdatekey);
	}

	public override void OnRewardAdCompleted(){
		// A completed reward ad raises the current car one level without charging cash.
		cars [nowCar].nowLevel++;
		FreashPage ();
		MasterAudio.PlaySound ("upgrade");
		}

	public void OnClickUpdate(){
		UpgradeYes ();
	}

	void UpgradeYes()
	{
		// Cash is checked and deducted before the level rises; short of cash, an info window
		// naming GoShop is shown.
		if (Main.Sington ().GetUserData ().money >= cars [nowCar].upDateMoney) {
			Main.Sington ().GetUserData ().money -= cars [nowCar].upDateMoney;
			cars [nowCar].nowLevel++;
			FreashPage ();
			MasterAudio.PlaySound ("upgrade");
		} else {
			InfoWindowsCtrl.AddInfo(gameObject,"Not enough cash!\nDo you want to buy some?","GoShop",false,"");	
		}
	}

	public void BuyCar(){
		BuyCarYes ();
	}
		
	void BuyCarYes()
	{
		// Same cash flow as UpgradeYes, but it unlocks the car instead of levelling it.
		if (Main.Sington ().GetUserData ().money >= cars [nowCar].money) {
			Main.Sington ().GetUserData ().money -= cars [nowCar].money;
			cars [nowCar].isunlcok = true;
			FreashPage ();
			MasterAudio.PlaySound ("Buy");
		} else {
			InfoWindowsCtrl.AddInfo(gameObject,"Not enough cash!\nDo you want to buy some?","GoShop",false,"");	
		}
	}

	 void GoShop()
	{
		// Opens the shop panel; named as the action of the not-enough-cash window.
		WidgetManager.Instance.Push (WidgetName.ShopPanel, true, false, false, false);
	}

	public void OnLeft ()
	{
		// Clamped at 0 here and at cars.Count - 1 in OnRight, so a press at either end only
		// redraws.
		nowCar--;
		if (nowCar < 0) {
			nowCar = 0;
		}
		FreashPage ();

	}

	public void OnRight ()
	{
		nowCar++;
		if (nowCar == cars.Count) {
			nowCar--;
		}
		FreashPage ();
	}

	/// <summary>
	/// Each tab method shows its banner, hides the others and marks only its button chosen; the
	/// paint and wheel tabs also scroll their list to the preview item.
	/// </summary>
	public void PaintClick(){
		WatchAdToUnlockItem.CloseInfo ();
		UITween.ShowTween ("PaintBanner");
		UITween.HideTween ("WheelBanner");
		UITween.HideTween ("BuyCarBanner");
		UITween.HideTween ("UpgardeBanner");


		paintButton.SetChoosed (true);
		wheelButton.SetChoosed (false);
		upgredeButton.SetChoosed (false);
		buyCarButton.SetChoosed (false);

		paintItemControl.JumpTo (GetNowPaintNumber());

		FreashPage ();
	}
		

	public void WheelClick(){
		WatchAdToUnlockItem.CloseInfo ();
		UITween.HideTween ("PaintBanner");
		UITween.ShowTween ("WheelBanner");
		UITween.HideTween ("BuyCarBanner");
		UITween.HideTween ("UpgardeBanner");

		paintButton.SetChoosed (false);
		wheelButton.SetChoosed (true);
		upgredeButton.SetChoosed (false);
		buyCarButton.SetChoosed (false);

		wheelControl.JumpTo (GetNowWheelNumber());
		FreashPage ();
	}

	public void UpgardeClick(){
		WatchAdToUnlockItem.CloseInfo ();
		UITween.HideTween ("PaintBanner");
		UITween.HideTween ("WheelBanner");
		UITween.HideTween ("BuyCarBanner");
		UITween.ShowTween ("UpgardeBanner");


		paintButton.SetChoosed (false);
		wheelButton.SetChoosed (false);
		upgredeButton.SetChoosed (true);
		buyCarButton.SetChoosed (false);
	}


	public void CarClick(){
		Debug.Log (upgredeButton.choosed);
		UITween.HideTween ("PaintBanner");
		UITween.HideTween ("WheelBanner");
		UITween.ShowTween ("BuyCarBanner");
		UITween.HideTween ("UpgardeBanner");

		paintButton.SetChoosed (false);
		wheelButton.SetChoosed (false);
		upgredeButton.SetChoosed (false);
		buyCarButton.SetChoosed (true);

		FreashPage ();
		 WatchAdToUnlockItem.CloseInfo ();
	}


	public void BoardClick(){
		UITween.HideTween ("PaintBanner");
		UITween.HideTween ("WheelBanner");
		UITween.ShowTween ("BoardBanner");
		// Buttons are found by name in the scene; the chosen one turns white and the others half
		// grey.
		GameObject.Find ("BoardButton").GetComponent<Image> ().color = Color.white; 
		GameObject.Find ("PaintButton").GetComponent<Image> ().color = new Color (0.5f, 0.5f, 0.5f, 1.0f); 
		GameObject.Find ("WheelButton").GetComponent<Image> ().color = new Color (0.5f, 0.5f, 0.5f, 1.0f); 
	}


	public void firstPurchaseReward(){
		// Unlocks the first two cars in list order, so at least two Car records must exist.
		cars [0].isunlcok = true;
		cars [1].isunlcok = true;
	}


	void Update ()
	{

	}
}
