/*
 * Shop widget that hides the CoinAdder tween while the shop is showing and shows it again when the
 * shop hides.
 */
using UnityEngine;
using UnityEngine.UI;
using milaTor.Widget;
using UnityEngine.Events;
using UnityEngine.EventSystems;


public class ShopW : Widget 
{
    protected override void Awake()
    {
        // The listeners are registered in Awake so they are in place before Start. The override
        // does not call the base Awake.
        OnShow.AddListener(OnShopShow);
        OnHide.AddListener(OnShopHide);
    }
    // Use this for initialization
    public void Start ()
	{	
	}
		
	void OnDestroy ()
	{ 

		DestroyWidget();
	}

    public void OnShopShow()
    {
        UITween.HideTween("CoinAdder");
    }

    public void OnShopHide()
    {
        UITween.ShowTween("CoinAdder");

    }

}
