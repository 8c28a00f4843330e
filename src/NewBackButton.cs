/*
 * Back button with a three-step priority: pop the top widget, else hide the level selection panel,
 * else invoke the serialized back event.
 */
using UnityEngine;
using UnityEngine.UI;
using milaTor.Widget;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class NewBackButton : MonoBehaviour
{
    [System.Serializable]
    public class backEvent : UnityEvent { };
    public backEvent _backEvent = new backEvent();
    public void OnBackClick()
    {
        // Only one branch runs per click, so the level panel closes only after every widget is
        // popped.
        if (WidgetManager.Instance.nowStackSize > 0)
        {
            WidgetManager.Instance.Pop(true);
        }
        else if (Garage.single.levelIsOpen)
        {
            UITween.HideTween("levelselectedPanel");
            // Clearing the flag lets the next click reach _backEvent.
            Garage.single.levelIsOpen = false;
        }
        else
        {
            if(_backEvent != null)
            {
                _backEvent.Invoke();
            }
        }
    }

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(OnBackClick);
    }
    // Update is called once per frame
    void Update()
    {

    }
}
