/*
 * Runs a daily sign-in reward window and keeps its streak, claim and ad-bonus flags in
 * PlayerPrefs. On Start it advances the DayNumber streak and registers itself as the DailyBonus
 * window. FreashData then advances a separate "DailyBouns" index, draws earlier DayItem entries as
 * collected and picks today's item. CheckState reads the DailyTodayGet and DailyCanWatchADGet
 * flags to choose the visible button and set redPointstate. A claim goes through
 * DayItem.PlayGetCoins, which calls CanWatchAD, and a finished rewarded ad calls WatchReward.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class DailyBonusCtrl : GameWindowInterface {
	[HideInInspector]
	public string NowDay = "NowDay";
	[HideInInspector]
    public string DayNumber = "DayNumber";
	[HideInInspector]
	public string HasGotReward = "HasGotReward";
	[HideInInspector]
	public string HasGotADsReward = "HasGotADsReward";
	/// <summary>
	/// Chooses what follows the final streak day: restart returns to day 0, and continueLastDay
	/// repeats the final day while the streak holds.
	/// </summary>
	public enum loopType{continueLastDay, restart};
	public loopType dayLoop = loopType.restart;
	public int days = 5;
	public DayItem[] list;
	public Sprite[] dayItemIcons;
	public int[] addCoins;

    public GameObject closeButton;

    public DayItem nowDay;
    public GameObject hasButton;
	public GameObject ADhasButton;
    /// <summary>
    /// 0 means unclaimed, 1 means claimed with the ad bonus pending, and 2 means everything is
    /// collected; CheckState sets it.
    /// </summary>
    public static int redPointstate = 0;
    public static string DailyTodayGet = "DailyTodayGet";
	public static string DailyCanWatchADGet = "DailyCanWatchADGet";
	public bool isTest = false;
	public RewardWatchAdButton WatchADsReward;

	public string dayHead = "DAY ";

	public List<OneDayItem> dayList;

	void Start () {
        CheckIsNewDay();
		if(!isActivate){
			GameWindowInterface.RegiseWindow(GameWindow.DailyBonus, this);
		}
		FreashData ();
	}

	/// <summary>
	/// Editor helper that fills each child DayItem with its label, coins and icon, so addCoins and
	/// dayItemIcons need an entry per child; the last item gets hideMoney, so DayItem.Awake shows
	/// "+ ???".
	/// </summary>
	[ContextMenu("FreshDayText")]
	public void FreshDayText(){
		list = gameObject.GetComponentsInChildren<DayItem>();
		for (int i = 0; i < list.Length; i++) {
			list[i].day.text = dayHead + (i + 1);
			list[i].coins = addCoins[i];
			list[i].money.text = list[i].moneyHeadStr + list[i].coins;
			if(i == (list.Length -1)){
				list[i].hideMoney = true;
			}
			list[i].image.sprite = dayItemIcons[i];
			list[i].image.SetNativeSize();
		}
	}
    
    /// <summary>
    /// On a new day it clears both reward flags and moves DayNumber. With 5 dayList entries and
    /// DayNumber 4, restart gives -1 and then 0. continueLastDay gives 3, then 4 if the stored day
    /// was yesterday, otherwise 0. It reads NowDay but never writes it.
    /// </summary>
    public void CheckIsNewDay(){
        int lastDay = PlayerPrefs.GetInt(NowDay, 0);
        if(DateTime.Now.DayOfYear != lastDay){
            PlayerPrefs.SetInt(HasGotReward, 0);
            PlayerPrefs.SetInt(HasGotADsReward, 0);
            int lastDayNumber = PlayerPrefs.GetInt(DayNumber, -1);
            if(lastDayNumber == (dayList.Count - 1)){
				if(dayLoop == loopType.restart){
                    lastDayNumber = -1;
                    PlayerPrefs.SetInt(DayNumber, lastDayNumber);
                }

				if(dayLoop == loopType.continueLastDay){
					lastDayNumber = dayList.Count -2;
                    PlayerPrefs.SetInt(DayNumber, lastDayNumber);
				}

            }



            if(lastDayNumber == -1){
                lastDayNumber = 0;
                PlayerPrefs.SetInt(DayNumber, lastDayNumber);
            }else{
                // Comparing DayOfYear lets 1 January follow 31 December; any gap longer than one
                // day resets the streak to 0.
                if(DateTime.Now.AddDays(-1).DayOfYear == lastDay){
                    lastDayNumber ++;
                    PlayerPrefs.SetInt(DayNumber, lastDayNumber);
                }else{
                    lastDayNumber = 0;
                    PlayerPrefs.SetInt(DayNumber, lastDayNumber);
                }
            }
        }
    }
	/// <summary>
	/// Works as a toggle: calling it while the window is open closes it.
	/// </summary>
	public override void OpenWindow(){
		if(isActivate){CloseWindow();return;}
		isActivate = true;
		transform.localPosition = Vector3.zero;
		FreashData();
	}

	public override void CloseWindow(){
		// Hides the window by moving it far off-screen, so the object stays active.
		transform.localPosition = new Vector3(0, -10000, 0);
		isActivate = false;
	}

	#region FreashData

	/// <summary>
	/// Returns true only for the first call on each day of the year, because it records that day.
	/// </summary>
	public static bool TodayIsFirstEnterGame(){
		int time = PlayerPrefs.GetInt(
			"IsFirstEnter_TodayData", 0
			);
		if(System.DateTime.Now.DayOfYear !=
		   time){
			PlayerPrefs.SetInt("IsFirstEnter_TodayData", 
			                   System.DateTime.Now.DayOfYear);
			return true;
		}else{
			return false;
		}
		
	}

	/// <summary>
	/// With days = 5, a stored index of 4 on a consecutive day wraps to -1 and then 0. Any gap of
	/// more than one day resets the index to 0.
	/// </summary>
	private void FreashData(){
		Debug.Log("刷新日期");
		int index = PlayerPrefs.GetInt("DailyBouns", -1);
		int lastDay = PlayerPrefs.GetInt("NowDay", 0);

		int nowDay = 0;
		// In test mode every call counts as the next consecutive day, so the index advances on
		// each refresh.
		if(!isTest){
			nowDay = System.DateTime.Now.DayOfYear;
		}else{
			nowDay = lastDay + 1;
		}
		if(nowDay != lastDay){
			if(index == days - 1){
				index = -1;
				PlayerPrefs.SetInt("DailyBouns", -1);
			}
			if(nowDay - lastDay == 1 || System.DateTime.Now.AddDays(-1).DayOfYear == lastDay){
				PlayerPrefs.SetInt("NowDay", nowDay);
				index ++;
				PlayerPrefs.SetInt("DailyBouns", index);
			}else{
				index = 0;
				PlayerPrefs.SetInt("DailyBouns", index);
				PlayerPrefs.SetInt("NowDay", nowDay);
			}
			// On a new day, items before today show as collected, today is highlighted and both
			// claim flags are cleared.
			for(int i=0; i<list.Length; i++){
				if(i < index){
					list[i].SetToHasGet();
				}
			}
			this.nowDay = list[index];
			this.nowDay.ShowAnimate();
			FreashDailyData();
		}else{
			// On the same day the earlier items are redrawn and the saved flags are left
			// unchanged.
			this.nowDay = list[index];
			for(int i=0; i<list.Length; i++){
				if(i <= index){
					if(i == index){
						list[i].ShowAnimate();
					}else{
						list[i].GetALLHas();
					}

				}
			}
		}
		WatchButtonFun();
		CheckState();

	
	}

	void ShowCloseButton(){
		closeButton.SetActive(true);
	}

	public void FreashDailyData(){
		PlayerPrefs.SetInt(DailyTodayGet, 0);
		PlayerPrefs.SetInt(DailyCanWatchADGet, 0);
		CheckState();
	}

	public void CanWatchAD(){
		PlayerPrefs.SetInt(DailyTodayGet, 1);
		PlayerPrefs.SetInt(DailyCanWatchADGet, 1);
		CheckState();
	}
	public void NoCanWathcAD(){
		PlayerPrefs.SetInt(DailyCanWatchADGet, 0);
		CheckState();
	}

	public static bool isCanWatchADBool(){
		return PlayerPrefs.GetInt(DailyCanWatchADGet, 0) == 1;
	}

	/// <summary>
	/// Reads the same DailyTodayGet flag as isGetRewardBool.
	/// </summary>
	public static bool isGot(){
		return PlayerPrefs.GetInt(DailyTodayGet, 0) == 1;
	}

	public static bool isGetRewardBool(){
		return PlayerPrefs.GetInt(DailyTodayGet, 0) == 1;
	}

	/// <summary>
	/// Claimed without an ad pending gives state 2 and hides both buttons. Claimed with an ad
	/// pending shows only the ad button. Unclaimed shows the claim button.
	/// </summary>
	public void CheckState(){
		Debug.Log("检测签到状态");
		if(isGetRewardBool()){
			if(!isCanWatchADBool()){
				Debug.Log(nowDay.name + "全部签到");
				nowDay.GetALLHas();
				hasButton.SetActive(false);
				ADhasButton.SetActive(false);
				redPointstate = 2;
			}else{
				Debug.Log(nowDay.name + "可看广告");
				nowDay.NotADHas();
				hasButton.SetActive(false);
				ADhasButton.SetActive(true);
				redPointstate = 1;
			}
		}else{
			Debug.Log(nowDay.name+ "尚未签到");
			nowDay.NotHas();
			hasButton.SetActive(true);
			ADhasButton.SetActive(false);
			redPointstate = 0;
		}
	}

	public void FreashInfo(){
		FreashMoneyReward();
	}
	#endregion
	#region BtnFun
	public void ClaimDaily(){	
		nowDay.PlayGetCoins();
	}

	void OnClickWatchVideo(RewardWatchAdButton target = null){
		Debug.Log ("点击看广告");
		ZallalinSDK.Instance().WatchRewardAd(target);
	}

	/// <summary>
	/// A click asks the SDK for a rewarded ad, and a finished ad calls WatchReward.
	/// </summary>
	public void WatchButtonFun(){
		if(WatchADsReward != null){
			WatchADsReward.finishWatchAdAction = WatchReward;
			WatchADsReward.availableActionButton = OnClickWatchVideo;
		}

	}

	private void FreashMoneyReward(){
	}
	/// <summary>
	/// Pays today's coins again as the ad bonus, then clears the ad flag, so the item shows as
	/// fully collected.
	/// </summary>
	public void WatchReward(){
		Main.Sington ().GetUserData ().money += nowDay.coins;
		nowDay.GetALLHas();
		nowDay.showAnimator.SetTrigger("GetCoins");
		PlaySound ();
		NoCanWathcAD ();
		FreashInfo ();
	}
	private void PlaySound(){
		DarkTonic.MasterAudio.MasterAudio.PlaySound ("Buy");
	}
	#endregion
	/// <summary>
	/// Returns true when the stored "NowDay" equals today's day of year; FreashData writes that
	/// key.
	/// </summary>
	public static bool IsGot(){
		int lastDay = PlayerPrefs.GetInt("NowDay", 0);
		if(System.DateTime.Now.DayOfYear != lastDay){
			return false;
		}
		return true;
	}
}
