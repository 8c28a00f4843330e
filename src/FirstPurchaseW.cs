/*
 * Widget subclass with an empty Awake override and an OnDestroy that calls the base DestroyWidget.
 */
using UnityEngine;
using UnityEngine.UI;
using milaTor.Widget;
using UnityEngine.Events;
using UnityEngine.EventSystems;


public class FirstPurchaseW : Widget 
{
    protected override void Awake()
    {
        
    }
    // Use this for initialization
    void Start ()
	{

		
	}
		
	void OnDestroy ()
	{ 
		DestroyWidget();
	}
}
