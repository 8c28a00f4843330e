// Plain stand-in for the ads and billing SDK: billing answers unpaid, a reward ad counts as watched.
using UnityEngine;
using UnityEngine.EventSystems;

public class ZallalinComponent : MonoBehaviour {
	public virtual void BuySucceeded () {}
	public virtual void OnRewardAdCompleted () {}
	public virtual void FreashData () {}
}

public class ZallalinSDK {
	static ZallalinSDK instance;
	bool houseadOpen = true;
	internal bool paysForTests;

	public static ZallalinSDK Instance () { return instance ??= new ZallalinSDK (); }

	public bool isHouseadOpen {
		get { return houseadOpen; }
		set {
			houseadOpen = value;
			foreach (ZallalinComponent c in Object.FindObjectsOfType<ZallalinComponent> (true)) c.FreashData ();
		}
	}

	public void BillItem (ZallalinComponent c, string key)
	{
		Debug.Log ("Billing " + key + (paysForTests ? ": paid" : ": unpaid"));
		if (paysForTests) c.BuySucceeded ();
	}

	public void WatchRewardAd (RewardWatchAdButton b)
	{
		Debug.Log ("Reward ad: counts as watched");
		b.finishWatchAdAction?.Invoke ();
		if (b.rewardTarget) b.rewardTarget.OnRewardAdCompleted ();
	}
}

public class RewardWatchAdButton : MonoBehaviour, IPointerClickHandler {
	public System.Action finishWatchAdAction;
	public System.Action<RewardWatchAdButton> availableActionButton;
	public ZallalinComponent rewardTarget;

	public void OnPointerClick (PointerEventData e)
	{
		if (availableActionButton != null) availableActionButton (this);
		else ZallalinSDK.Instance ().WatchRewardAd (this);
	}
}
