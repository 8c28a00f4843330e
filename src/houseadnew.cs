/*
 * Shows a house ad banner fetched over HTTP and opens its link when clicked. Awake makes the Image
 * transparent and starts loadbanner. It may then hide the banner by scaling it to zero if the SDK
 * flag is off, by chance against showChangce, or by the showCount schedule. OnClick acts only once
 * loadbanner has set the 300x250 sprite.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class houseadnew : ZallalinComponent {
	Texture2D bannerimg;
	string bannerurl;
	string bannerid = "YOUR_BANNER_ID";
	string banneridIos = "YOUR_BANNER_ID";
	
	[Header("按概率出现:")]
	public float showChangce = 1;
	[Header("数据保存的key:")]
	public string saveKey = "Ad";

	[Header("按次数率出现:")]
	public int[] showCount;


	void Awake(){
		name = "housead";
		GetComponent<Image>().sprite = null;
		GetComponent<Image>().color = new Color(1, 1, 1, 0);
		StartCoroutine(loadbanner());

		if(!ZallalinSDK.Instance().isHouseadOpen){
			transform.localScale = Vector3.zero;
		}

		if (Random.Range (0f, 1f) > showChangce) {
			transform.localScale = Vector3.zero;
			return;
		}

		// The schedule is stored under keys built from bannerid and saveKey. With {2, 3}, two
		// loads are hidden and the third shows, then three are hidden and one shows, and that last
		// entry repeats.
		if(showCount.Length > 0){
			int time, index;
			time = PlayerPrefs.GetInt (bannerid + saveKey + "Timse",0);
			index = PlayerPrefs.GetInt (bannerid + saveKey + "Index", 0);
			if(time >= showCount[index]){
				PlayerPrefs.SetInt(bannerid + saveKey + "Timse", 0);
				if(showCount.Length > (index + 1)){
					PlayerPrefs.SetInt(bannerid + saveKey + "Index", index + 1);
				}
			}else{
				time ++;
				PlayerPrefs.SetInt(bannerid + saveKey + "Timse", time);
				transform.localScale = Vector3.zero;
				return;
			}
		}
	}
	
	public void OnClick(){
		if(GetComponent<Image>().sprite != null){
			StartCoroutine(makeclick());
		}
	}
	
	IEnumerator loadbanner(){
		string serviceUrl = "adserver.example";
		print(" loadhttp://" + serviceUrl + "/md.request.php?s=" + bannerid + "&o=YOUR_DEVICE_ID&rt=android_app&u=Mozilla&o2=null&t=0&connection_type=null&listads=&c.mraid=1&sdk=banner&u_wv=MozillaAndroid");
		WWW www = new WWW("http://" + serviceUrl + "/md.request.php?s=" + bannerid + "&o=YOUR_DEVICE_ID&rt=android_app&u=Mozilla&o2=null&t=0&connection_type=null&listads=&c.mraid=1&sdk=banner&u_wv=MozillaAndroid");
		yield return www;
		// The reply must split on "-vg-" into at least three parts: part 1 is the click link and
		// part 2 is the image URL. Both must use http or https.
		string[] arr = www.text.Split(new string[]{"-vg-"}, System.StringSplitOptions.None);
		if(!string.IsNullOrEmpty(www.error) || arr.Length < 3){
			Debug.LogError("house ad Error:" + www.error);
			yield break;
		}
		bannerurl = arr[1];
		if(!IsWebUrl(bannerurl) || !IsWebUrl(arr[2])){
			GetComponent<Image>().sprite = null;
			Debug.LogError("house ad Error: unexpected link");
			yield break;
		}
		www = new WWW (arr[2]);
		bannerimg = new Texture2D(300, 250, TextureFormat.RGB24, false);
		yield return www;
		if(string.IsNullOrEmpty(www.error)){
			www.LoadImageIntoTexture(bannerimg);
			GetComponent<Image>().color = Color.white;
			Sprite adsprite = Sprite.Create(bannerimg, new Rect(0, 0, 300, 250), new Vector2(0.5f, 0.5f));
			GetComponent<Image>().sprite = adsprite;
		} else {
			GetComponent<Image>().sprite = null;
			Debug.LogError("house ad Error:" + www.error);
		}
	}

	/// <summary>
	/// Uses only the SDK flag to set the scale, so it can show a banner that Awake hid by chance or
	/// count.
	/// </summary>
	public override void FreashData(){
		if(!ZallalinSDK.Instance().isHouseadOpen){
			transform.localScale = Vector3.zero;
		}else{
			transform.localScale = Vector3.one;
		}
	}
	
	IEnumerator makeclick(){
		
		if(!IsWebUrl(bannerurl)){
			yield break;
		}
		// Opens the reply only if it is an absolute http or https URL.
		WWW www = new WWW(bannerurl + "&givelink=1");
		yield return www;
		
		if(IsWebUrl(www.text)){
			Application.OpenURL(www.text);
		}
	}

	private static bool IsWebUrl(string url){
		System.Uri uri;
		return System.Uri.TryCreate(url, System.UriKind.Absolute, out uri)
			&& (uri.Scheme == System.Uri.UriSchemeHttp || uri.Scheme == System.Uri.UriSchemeHttps);
	}
}
