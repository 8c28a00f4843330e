/*
 * Lets the player get in or out of a car by key: while havePeople is set, V starts a fade naming
 * DoRide, which enables the car's VehicleController and posts "RideCar"; C does the same at any
 * time for DoUnRide, which disables it and posts "UnRideCar". Both pass this component under the
 * "RideCar" key.
 */
using System.Collections;
using UnityEngine;

public class GoUpTriger : MonoBehaviour
{
	public GameObject car;
	public bool havePeople;
	void Start ()
	{
		
	}

	void Update ()
	{
		if (havePeople && Input.GetKeyDown (KeyCode.V)) {
			
			FadeEffect.DoFade (1, gameObject, "DoRide");
			DarkTonic.MasterAudio.MasterAudio.PlaySound ("Ride");
		}
		if (Input.GetKeyDown (KeyCode.C)) {
			
			FadeEffect.DoFade (1, gameObject, "DoUnRide");
			DarkTonic.MasterAudio.MasterAudio.PlaySound ("Ride");
		}
	}

	void DoUnRide ()
	{
		Hashtable data = new Hashtable ();
		data.Add ("RideCar", this);

		car.GetComponent<VehicleController> ().isCanUse = false;
		NotificationCenter.DefaultCenter.PostNotification (this, "UnRideCar", data);

	}

	void DoRide ()
	{
		
		car.GetComponent<VehicleController> ().isCanUse = true;
		Hashtable data = new Hashtable ();
		data.Add ("RideCar", this);
		NotificationCenter.DefaultCenter.PostNotification (this, "RideCar", data);
	}

	void OnTriggerEnter (Collider other)
	{
		// Any collider entering sets havePeople, and any collider leaving clears it.
		havePeople = true;
	}

	void OnTriggerExit (Collider other)
	{
		havePeople = false;
	}
}
