/*
 * Toggle button for one widget type. On pointer up it pushes thisPopType, or pops it when it is
 * already on top.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using milaTor.Widget;

public class NewPopButton : MonoBehaviour , IPointerUpHandler
{
	public WidgetName thisPopType = WidgetName.ShopPanel;
    // Use this for initialization
    void Start ()
    {
		
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void OnPointerUp(PointerEventData eventData) {
		if(WidgetManager.Instance.nowStackSize > 0)
		{

			// A different widget on top leads to a push, so thisPopType stacks above it rather
			// than replacing it.
			if(WidgetManager.Instance.GetTopWidget().Id != thisPopType)
				WidgetManager.Instance.Push(thisPopType,true,false,false,false);
			else
            	WidgetManager.Instance.Pop(true);
		}
		else
		{
            WidgetManager.Instance.Push(thisPopType,true,false,false,false);
		}	
		
    }

}
