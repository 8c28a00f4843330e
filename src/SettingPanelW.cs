/*
 * Widget subclass whose OnHide plays the hide tween for the SettingButton id and whose OnDestroy
 * calls DestroyWidget.
 */
using UnityEngine;
using UnityEngine.UI;
using milaTor.Widget;
using UnityEngine.Events;
using UnityEngine.EventSystems;


public class SettingPanelW : Widget 
{
    protected override void Awake()
    {
        
    }
    void OnDestroy ()
	{
		DestroyWidget();
	}

    public void OnShow()
    {
        
    }

    public void OnHide()
    {
        UITween.HideTween("SettingButton");
    }
}
