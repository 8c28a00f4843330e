/*
 * Represents one day slot in the daily bonus window. DailyBonusCtrl switches it between unclaimed,
 * claimed-with-ad-pending and fully collected looks. ShowAnimate marks it as today, so GetALLHas
 * keeps the today marker in place of the day image. PlayGetCoins handles a claim: it updates the
 * controller's flags, pays the coins and spawns a copy of the money text for the animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class DayItem : ZallalinComponent {
	public Text day;
	public Image dayImage;
	public Image image;
	public Image toDay;
	public Text money;
	public Image moneyTextbg;
	public Image hasImage;
	public int coins;
	public bool hideMoney = false;
	public Animator showAnimator;
	public AudioClip sound;
	AudioSource getCoinsAudio;
	public string moneyHeadStr = "+ ";
	public Sprite notGetBgSprite;
	public Sprite hasGetBgSprite;
	public Color todayColor = Color.white;
	public Color todayMoneyColor = Color.white;

	public DailyBonusCtrl dailyManage;

	private GameObject copyMoneyText;

	private bool isToDay = false;
	/// <summary>
	/// Creates its own AudioSource for the coin sound, and shows "+ ???" instead of the amount when
	/// hideMoney is set.
	/// </summary>
	void Awake () {
		getCoinsAudio = gameObject.AddComponent<AudioSource>();
		getCoinsAudio.clip = sound;
		getCoinsAudio.loop = false;
		getCoinsAudio.playOnAwake = false;
		showAnimator = GetComponent<Animator> ();
		money.text = moneyHeadStr + coins;
		if (hideMoney) {
			money.text = "+ ???";
		}
	}

	public void NotHas(){
		image.sprite = notGetBgSprite;
		image.SetNativeSize ();
		hasImage.enabled = false;
	}

	public void NotADHas(){
		dayImage.enabled = false;
		image.sprite = hasGetBgSprite;
		image.SetNativeSize ();
		hasImage.enabled = false;
	}

	public void GetALLHas(){	
		if (isToDay) {
			toDay.enabled = true;
			dayImage.enabled = false;
		} else {
			dayImage.enabled = true;	
		}

		image.sprite = notGetBgSprite;
		image.SetNativeSize ();
		// Hides the floating copy of the money text if PlayGetCoins made one.
		if(copyMoneyText){
			copyMoneyText.SetActive(false);
		}
		money.text = string.Empty;

		hasImage.enabled = true;
	}

	public void ShowAnimate(){
		toDay.enabled = true;
		dayImage.enabled = false;
		isToDay = true;
		Debug.Log ("显示今天" + gameObject.name + "状态:" + toDay.enabled);
		toDay.enabled = true;
	}

	/// <summary>
	/// CanWatchAD runs first so the saved flags record the claim before the coins are added. The
	/// money text copy is placed under the same parent at the same anchored position.
	/// </summary>
	public void PlayGetCoins(){
		dailyManage.CanWatchAD ();
		day.color = todayColor;
		money.color = todayMoneyColor;
		Main.Sington().GetUserData().money += coins;
		money.text = moneyHeadStr + coins;
		copyMoneyText = GameObject.Instantiate(money.gameObject);
		copyMoneyText.transform.parent = money.transform.parent;
		copyMoneyText.GetComponent<RectTransform>().anchoredPosition = money.GetComponent<RectTransform>().anchoredPosition;

		copyMoneyText.transform.localScale = Vector3.one;

		hasImage.enabled = true;
		showAnimator.SetTrigger("GetCoins");
		PlaySound ();
		NotADHas ();
		dailyManage.FreashInfo();
	}
	[ContextMenu("SetToHasGet")]
	public void SetToHasGet(){
		GetALLHas ();
	}
	[ContextMenu("SetToNoGet")]
	public void SetToNoGet(){
		NotHas ();
	}

	public void PlaySound(){
		getCoinsAudio.Play ();
	}
}
